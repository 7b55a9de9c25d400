using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


#region 房间列表


/// <summary>
/// 房间列表.
/// </summary>
public interface IRoomListView : IBaseView{
    /** 强制退出自己的大厅 */
    void ExitArea();
    /** 刷新房间 */
    void ReplaceRoomList(List<Room> rooms);

    /// <summary>
    /// 刷新房间列表
    /// </summary>
    void UpdateRoomList();

    /// <summary>
    /// 切换room场景
    /// </summary>
    void SwitchRoomScene();
	/** 关闭创建房间 */
	void CloseCreatRoom();

    /// <summary>
    /// 呼起界面 
    /// </summary>
    void ShowCallUpPanel(string serviceId, ServiceAreaType serviceLevel, int roomNo,int roomType, string nickName);

}
#endregion
