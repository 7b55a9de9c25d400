/*
 * Builds one row of a vote result. headItem shows the seat that received the votes, and gridTrans
 * holds one head per voter, laid out three per row. BuildItem clears the old heads and sizes the
 * grid and this row to the number of rows needed. It then places each new head at the offset
 * BuildHeadLayoutCount computed for its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIVoteItem : MonoBehaviour
{
    public RectTransform gridTrans;
    public PlayerHeadItem headItem;
    private RectTransform thisRectTrans;


    /// <summary>
    /// 表格布局一行数量
    /// </summary>
    private const int COLUMN = 3;

    /// <summary>
    /// 更新表格item
    /// </summary>
    /// <param name="voteList">投票人列表</param>
    /// <param name="seat">被投票的座位</param>
    public void UpdateGridItem(List<Seat> voteList, Seat seat)
    {
        BuildItem(voteList);
        headItem.SetPlayerNo(seat);
    }

    /// <summary>
    /// 构建人数头像布局描点
    /// </summary>
    private void BuildItem(List<Seat> voteList)
    {
        thisRectTrans = GetComponent<RectTransform>();
        for (int i = 0; i < gridTrans.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays fixed while this
            // loop walks it.
            Destroy(gridTrans.GetChild(i).gameObject);
        }
        int total = voteList.Count;
        GameObject playerHeadItem = ResourcesUitls.GetInstance().LoadGameObject("Prefab/Room/playerHeadItem");
        RectTransform playerTrans = playerHeadItem.GetComponent<RectTransform>();
        float width = playerTrans.rect.width;
        float heigth = playerTrans.rect.height;
        // Rows round up, e.g. 7 voters give 3 rows; zero voters give 0 rows and collapse the row
        // height to 0.
        float row = Mathf.Ceil((float)total / COLUMN);
        // 重设占位空间的大小
        gridTrans.sizeDelta = new Vector2(width * COLUMN, heigth * row);
        // Only the height changes; the row keeps its width.
        thisRectTrans.sizeDelta = new Vector2(thisRectTrans.sizeDelta.x, heigth * row);
        Vector2 localScal = transform.localScale;
        // 获取描点集合
        Dictionary<int, HeadVector2> positionDic = BuildHeadLayoutCount(COLUMN, total, width, heigth);
        for (int index = 0; index < total; index++)
        {
            HeadVector2 headPos = positionDic[index];
            GameObject headGo = Instantiate(playerHeadItem);
            Transform headTrans = headGo.transform;
            headTrans.SetParent(gridTrans);
            headTrans.localPosition = new Vector3(headPos.X, headPos.Y);
            // The heads copy this row's scale rather than using 1.
            headTrans.localScale = localScal;
            PlayerHeadItem headItem = headGo.GetComponent<PlayerHeadItem>();
            headItem.SetPlayerNo(voteList[index]);
        }
    }

    /// <summary>
    /// 布局每个头像的位置
    /// </summary>
    /// <param name="column">一行数量</param>
    /// <param name="total">排布的总数</param>
    /// <param name="width">参与每个单元格宽度</param>
    /// <param name="heigth">参与每个单元格高度</param>
    private Dictionary<int, HeadVector2> BuildHeadLayoutCount(int column, int total, float width, float heigth)
    {
        Dictionary<int, HeadVector2> positionDic = new Dictionary<int, HeadVector2>();
        for (int index = 0; index < total; index++)
        {
            // Example with three columns: index 4 is column 1, row 1, placed at (width, -height);
            // rows go downward from the grid's origin.
            int i = index % column; // 获取列数
            int j = index / column; // 获取行数
            HeadVector2 headPos = new HeadVector2();
            headPos.X = width * i;
            headPos.Y = heigth * -j;
            positionDic.Add(index, headPos);
        }
        return positionDic;
    }

}

/// <summary>
/// 表示头像尺寸
/// </summary>
public class HeadVector2
{
    /// <summary>
    /// An x/y offset pair, used here as a head's local position inside gridTrans.
    /// </summary>
    public float X;
    public float Y;
}
