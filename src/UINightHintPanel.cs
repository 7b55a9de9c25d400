/*
 * Labels the night hint with the role names for the room type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINightHintPanel : MonoBehaviour {
    private static string[] TYPE_NAMES_1 = new string[] { "狼人", "预言家", "女巫", "守卫" };
    private static string[] TYPE_NAMES_2 = new string[] { "狼人", "预言家", "女巫" };
    public List<Text> roleType ;
    public List<Text> action ;

    public void ShowInfo(RoomType roomType) {
        SetGodExecuteName(roomType);
    }

    public void SetGodExecuteName(RoomType roomType) {
        // ROOM_TYPE_12_1 fills every label from the four names, and ROOM_TYPE_12_2 fills all but
        // the last label from the three names. So roleType must have at most four entries, and
        // other room types change nothing.
        if (roomType == RoomType.ROOM_TYPE_12_1) {
            for (int i = 0, max = roleType.Count; i < max; i++) {
                roleType[i].text = TYPE_NAMES_1[i];
            }
        } else if (roomType == RoomType.ROOM_TYPE_12_2) {
            for (int i = 0, max = roleType.Count - 1; i < max; i++) {
                roleType[i].text = TYPE_NAMES_2[i];
            }
        } 

    }
}
