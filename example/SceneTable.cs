// The start's scene table: what the Unity scenes hold at their roots, in build order, with the placeholder
// array lengths and inactive panels that the code relies on, and the components that list-item prefabs carry.
using System;
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program.Main calls Register before starting the frame loop, so every scene builder and field
/// rule below is in place before the first scene loads.
/// </summary>
public static class SceneTable
{
    public static void Register()
    {
        UnityPlayer.AddScene("Splash", () =>
        {
            // One root object carries both the ShareSDK and GameApplication components.
            UnityPlayer.Root("GameApplication", typeof(ShareSDK), typeof(GameApplication));
            UnityPlayer.Root("AD", typeof(AD));
        });
        UnityPlayer.AddScene("Login", () =>
        {
            UnityPlayer.Root("UILoginPanel", typeof(UILoginPanel));
            // Hidden adds the root and deactivates it at once, so Commands.Find can still reach
            // the panel as an inactive component, while show lists none of its texts.
            Hidden("UserAgreementPanel", typeof(UserAgreementPanel));
        });
        UnityPlayer.AddScene("Home", () =>
        {
            UnityPlayer.Root("Canvas");
            UnityPlayer.Root("UIHomePanel", typeof(UIHomePanel));
            UnityPlayer.Root("UIGameAreaPanel", typeof(UIGameAreaPanel));
            Hidden("UIAboutUsPanel", typeof(UIAboutUsPanel));
            Hidden("UINewStrategy", typeof(UINewStrategy));
            // GameObject.Find sees only active objects, so this lookup works because UIHomePanel
            // was added with Root rather than Hidden.
            AwardIds(GameObject.Find("UIHomePanel").GetComponent<UIHomePanel>().menuPanel.invitePanel.items);
        });
        UnityPlayer.AddScene("RoomList", () =>
        {
            UnityPlayer.Root("UIRoomListPanel", typeof(UIRoomListPanel));
            // the call-up panel goes under the root "Canvas"
            UnityPlayer.Root("Canvas");
        });
        UnityPlayer.AddScene("Room", () =>
        {
            // Canvas/RoomPanel, where UIGiftItem finds UIGiveGiftPanel by path and UIGiftCountItem finds ObjectPool
            GameObject room = UnityPlayer.Root("RoomPanel", typeof(UIRoomBattlePanel));
            // Parenting RoomPanel under the root Canvas produces the Canvas/RoomPanel path named
            // in the comment above.
            room.transform.SetParent(UnityPlayer.Root("Canvas").transform);
            UIRoomBattlePanel panel = room.GetComponent<UIRoomBattlePanel>();
            // The renames give these objects the names that the item scripts look up by path.
            panel.giveGiftPanel.name = "UIGiveGiftPanel";
            panel.giftCountPanel.objectPool.name = "ObjectPool";
            // the gift notices write into the room's side panel
            UnityEngine.Object.Destroy(panel.giftCountPanel.sidePanel.gameObject);
            // Destroy takes effect at the end of the frame; the field is pointed at the room's
            // side panel straight away so later gift notices never touch the destroyed one.
            panel.giftCountPanel.sidePanel = panel.sidePanel;
            // each night progress marker holds a spinning image
            UICommonNodePanel nodes = panel.actionPanel.commonNodePanel;
            // There are four markers (wolf, seer, guard, witch), and each gets its own icon child.
            foreach (GameObject marker in new[] { nodes.wolfAction, nodes.seerAction, nodes.guardAction, nodes.witchAction })
            {
                // The new object gets both components and becomes a child of the marker.
                new GameObject("icon", typeof(Image), typeof(UIRotateAnimation)).transform.SetParent(marker.transform);
            }
        });
        // These scenes hold a single root with its panel component.
        UnityPlayer.AddScene("NewStrategy", () => UnityPlayer.Root("UINewStrategyPanel", typeof(UINewStrategyPanel)));
        UnityPlayer.AddScene("Store", () => UnityPlayer.Root("UIStorePanel", typeof(UIStorePanel)));
        UnityPlayer.AddScene("Ranking", () =>
        {
            UnityPlayer.Root("Canvas");
            UnityPlayer.Root("UIRankingPanel", typeof(UIRankingPanel));
        });
        UnityPlayer.AddScene("Achievement", () => UnityPlayer.Root("UIAchievementPanel", typeof(UIAchievementPanel)));
        UnityPlayer.AddScene("MainScene", () => UnityPlayer.Root("MainScene", typeof(MainScene)));

        // Each listed field of the named component type is passed to UnityPlayer.Inactive one by
        // one, per type, so seerRolePanel and settingPanel are registered separately for each
        // class that declares them.
        Inactive(typeof(AD), "tipPanel");
        Inactive(typeof(UILoginPanel), "completionPanel", "sendTimeTitle");
        Inactive(typeof(UIHomePanel), "exitGamePanel", "creatFaceRoomPanel", "findFaceRoomPanel");
        Inactive(typeof(UIMenuPanel), "settingPanel", "invitePanel", "cdkPanel", "maskPanel");
        Inactive(typeof(UIInvitePanel), "inputCodePanel");
        Inactive(typeof(UIRoomListPanel), "creatRoomPanel", "findRoomPanel", "uiInputPasswordPanel");
        Inactive(typeof(UIRoomBattlePanel), "myRolePanel", "exitRoomHintPanel", "seerRolePanel", "deadPanel",
            "voteResultPanel", "replayPanel", "micOrderPanel", "giveGiftPanel");
        Inactive(typeof(UIActionPanel), "commonNodePanel", "commonActionPanel", "seerRolePanel", "confirmPayPanel");
        Inactive(typeof(UIRoomOperateTopPanel), "treePanel", "settingPanel", "subTimesPanel");
        Inactive(typeof(UIStorePanel), "buyPanel");

        // Placeholder lengths: three ranking slots for the top three, and three entries for each
        // fan list.
        UnityPlayer.Length(typeof(UIRankingInfoPanel), "rankTopThree", 3);
        Inactive(typeof(UIUserInfoPanel), "preformance");
        Inactive(typeof(UIAbilityPanel), "giftInfoPanel");
        UnityPlayer.Length(typeof(UIAbilityPanel), "fansUserHerd", 3);
        UnityPlayer.Length(typeof(UIAbilityPanel), "userFansName", 3);
        UnityPlayer.Length(typeof(UIAbilityPanel), "integral", 3);
        // Six invite code texts and eight invite reward rows; the eight rows match the ids 1001 to
        // 1008 that AwardIds sets.
        UnityPlayer.Length(typeof(UIInvitePanel), "inviteCodeTexts", 6);
        UnityPlayer.Length(typeof(UIInvitePanel), "items", 8);
        // Four placeholders per seat for wolf-kill numbers.
        UnityPlayer.Length(typeof(UISeatItem), "wereWolfKillNo", 4);

        // Each prefab path is registered with the components that prefab carries.
        UnityPlayer.Prefab("Prefab/RoomList/UICallUpPanel", typeof(UICallUpPanel));
        UnityPlayer.Prefab("Prefab/RoomList/roomItem", typeof(UIRoomItem));
        UnityPlayer.Prefab("Prefab/UI/rankingItem", typeof(RankingItem));
        UnityPlayer.Prefab("Prefab/UI/RecordItem", typeof(UIRecordItem));
        UnityPlayer.Prefab("Prefab/UI/GiftItem", typeof(UIUserGiftInfoItem));
        UnityPlayer.Prefab("Prefab/Room/seatItem", typeof(UISeatItem));
        UnityPlayer.Prefab("Prefab/Room/treeItem", typeof(UITreeItem));
        UnityPlayer.Prefab("Prefab/Room/UIChatItem", typeof(UIChatItem));
        // The gift item prefab carries two components, a Toggle and UIGiftItem.
        UnityPlayer.Prefab("Prefab/Room/giftItem", typeof(Toggle), typeof(UIGiftItem));
        UnityPlayer.Prefab("Prefab/Room/giftCountItem", typeof(UIGiftCountItem));
        UnityPlayer.Prefab("Prefab/Room/playerHeadItem", typeof(PlayerHeadItem));
        UnityPlayer.Prefab("Prefab/Room/Message/chatMessageItem", typeof(UIChatMessageItem));
    }

    private static void Hidden(string name, Type component)
    {
        UnityPlayer.Root(name, component).SetActive(false);
    }

    /// <summary>The invite reward rows, as set in the inspector: ids 1001 to 1008 in order.</summary>
    private static void AwardIds(System.Collections.Generic.List<UIAwardItem> items)
    {
        // i = 0 gives "1001" and i = 7 gives "1008"; a shorter list gets only the first ids, and
        // an empty list gets none.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].id = (1001 + i).ToString();
        }
    }

    /// <summary>
    /// Expands a list of field names into one UnityPlayer.Inactive call each, in the order given.
    /// </summary>
    private static void Inactive(Type type, params string[] fields)
    {
        foreach (string field in fields)
        {
            UnityPlayer.Inactive(type, field);
        }
    }
}
