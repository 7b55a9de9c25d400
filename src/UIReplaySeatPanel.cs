/*
 * Lays out twelve replay seat items on a 4 by 4 grid and fills them with a match's persons.
 * DicUpdata builds the seat-to-cell map and instantiates one prefab item per seat, placed at its
 * cell and numbered with its seat image. FirstLoadRoomData must come after it, since it reads
 * those items by seat order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIReplaySeatPanel : MonoBehaviour
{
    private const int MAX_SEAT_COUNT = 12;
 

    /// <summary>
    ///  RepPlaySeatItems.
    /// </summary>
    private List<RePlaySeatItem> rePlaySeatItemList = new List<RePlaySeatItem>();
    /// <summary>
    /// Local positions of the created items, in seat order.
    /// </summary>
    private List<Vector3> seatV3=new List<Vector3>();

    public void DicUpdata()
    {
        Dictionary<int, int> seatConvert = BuildSeatConvert();
        BuildSeatItem(seatConvert);
    }


    /// <summary>
    /// 从左往右的转换字典
    /// </summary>
    private static Dictionary<int, int> BuildSeatConvert()
    {
        // Maps seats 1 to 12 onto cells 0 to 15 so that the seats run around the grid's border.
        // Seats 1 to 4 fill the top row, 5 to 7 go down the right column, 8 to 10 run right to
        // left along the bottom, and 11 and 12 go up the left column. The centre cells 5, 6, 9 and
        // 10 stay empty.
        Dictionary<int, int> seatConvert = new Dictionary<int, int>()
        {
            {1,0},
            {2,1},
            {3,2},
            {4,3},
            {5,7},
            {6,11},
            {7,15},
            {8,14},
            {9,13},
            {10,12},
            {11,8},
            {12,4}
        };
        return seatConvert;
    }

    /// <summary>
    /// 添加 东西
    /// </summary>
    private void BuildSeatItem(Dictionary<int, int> seatConvert)
    {
        GameObject seatItemObj = ResourcesUitls.GetInstance().LoadGameObject("Prefab/UI/RePlaySeatItem");
        RectTransform seatRcTransform = seatItemObj.GetComponent<RectTransform>();
        float width = seatRcTransform.rect.width;
        float heigth = seatRcTransform.rect.height;
        Vector2 vecscale = transform.localScale;
        // The cell size is the prefab's own rect size, so neighbouring cells sit one item width or
        // height apart.
        Dictionary<int, SeatVector2> SeatLayout = BuildSeatLayoutCount(4, 16, width, heigth);
        //根据字典就行创建所有的item
        for (int key = 1; key <= MAX_SEAT_COUNT; key++)
        {
            int value = seatConvert[key];
            SeatVector2 seatVector2 = SeatLayout[value];
            GameObject seatItem = GameObject.Instantiate(seatItemObj);
            Transform seatItemform = seatItem.transform;
            seatItemform.SetParent(transform);
            seatItemform.localPosition = new Vector3(seatVector2.X, seatVector2.Y);
            seatV3.Add(seatItemform.localPosition);
            // Each item copies the panel's own local scale.
            seatItemform.localScale = vecscale;
            RePlaySeatItem replaySeatItem = seatItem.GetComponent<RePlaySeatItem>();
            string bg = "Images/Room/Battle/seatNo_" + key;
            UIManager.ChangeImage(replaySeatItem.numImg, bg);
            rePlaySeatItemList.Add(replaySeatItem);
        }
    }

    private Dictionary<int, SeatVector2> BuildSeatLayoutCount(int column, int total, float width, float heigth)
    {
        Dictionary<int, SeatVector2> dic = new Dictionary<int, SeatVector2>();
        for (int i = 0; i < total; i++)
        {
            // Cell i sits in column i % 4 and row i / 4, with rows stepping down along negative Y:
            // cell 7 is column 3, row 1, at (3 × width, −height).
            int columnIndex = i % column;
            int lineIndex = i / column;
            SeatVector2 seatVector = new SeatVector2()
            {
                X = width * columnIndex,
                Y = heigth * -lineIndex,
            };
            dic.Add(i, seatVector);
        }

        return dic;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void FirstLoadRoomData(List<RecordPerson> recordPerson,string accountId)
    {
        for (int index = 1; index <= MAX_SEAT_COUNT; index++)
        {
            bool isUserFalg = false;
            RePlaySeatItem seatItem = rePlaySeatItemList[index - 1];

            // Persons fill seats in list order, and the first seat without a person ends the loop;
            // with 8 persons, seats 9 to 12 are not updated.
            if (recordPerson.Count>=(index ))
            {
                RecordPerson record = recordPerson[index-1];
                // Marks the seat that holds the viewing account.
                if(accountId== record.accountId)
                {
                    isUserFalg = true;
                }
                seatItem.UpdateSeat(record,isUserFalg);
            }
            else
            {
                return;
            }

        }
    }
}
