/*
 * Serializable gift record with a total count string and an _id.
 */
using System;

[Serializable]
public class UserGift {
    public string totalNum;
    public string _id;

}
