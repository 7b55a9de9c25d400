/*
 * Serializable public-field record of a player's account id, nickname and skin id.
 */
using System;

[Serializable]
public class FromPlayer {
    public string accountId;
    public string nickName;
    public string choiceSkinId;

}
