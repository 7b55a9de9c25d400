using UnityEngine;

/// <summary>
/// 添加好友面板, 由 UIFriendPanel 显示.
/// </summary>
public class UINewFriendPanel : MonoBehaviour
{
}
