using UnityEngine;

/// <summary>
/// 好友聊天面板, UIFriendPanel 的一部分.
/// </summary>
public class UIChatPanel : MonoBehaviour
{
}
