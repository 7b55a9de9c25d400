/*
 * Serializable gift detail record with sender, item, number and creation time. The file also
 * declares the FromPLayer and Item types, with string fields.
 */
using System;

[Serializable]
public class UserGiftInfo {
    public string number;
    public string createTime;
    public FromPlayer fromPlayer;
    public Item item;

}

[Serializable]
public class FromPLayer {
    public string nickName;
    public string choiceSkinId;
}

[Serializable]
public class Item {
    public string name;
    public string id;

}
