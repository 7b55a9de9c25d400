/*
 * Serializable fan record pairing the sending player with an integral string.
 */
using System;

[Serializable]
public class UserFans {
    public FromPlayer fromPlayer;
    public string integral;

}
