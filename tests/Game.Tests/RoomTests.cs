/*
 * Drives the running game through the shared GameFixture to check the Room scene in a room of
 * several players. Each test starts with EnterRoom, which fakes the create-room reply. It then
 * presses buttons by name through game.Act and waits for the request the client sends to the fake
 * server. Next it answers with Reply, or sends unasked messages with Push. Finally it checks
 * screen text, sprites, the active scene, saved settings or the voice engine state, polling with
 * Until because the game updates on its own schedule. Texts turns the "show" dump into values, and
 * OpenGiftPanel and SetCoins build the state some tests need first.
 */
using System.Linq;
using gcloud_voice;
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Room scene before and around the game (jobs B1-B5, B15-B17, B21), in a room of several players.</summary>
    [Collection("Game")]
    public class RoomTests
    {
        /// <summary>
        /// The fixture injected by xUnit; it carries the fake server (game.Server) and the calls
        /// that drive the game and watch its screen.
        /// </summary>
        private readonly GameFixture game;

        public RoomTests(GameFixture game)
        {
            this.game = game;
        }

        private static string Sprite(Image image)
        {
            // Gives "" when no override sprite is set, so a comparison with a sprite name fails
            // instead of throwing.
            return image.overrideSprite == null ? "" : image.overrideSprite.name;
        }

        private static UISeatItem SeatItem(int no)
        {
            // Seat numbers start at 1, so seat 1 is element 0 of the seat items in child order;
            // this assumes the children are laid out in seat order.
            return GameFixture.Find<UISeatPanel>().GetComponentsInChildren<UISeatItem>()[no - 1];
        }

        /// <summary>The texts of the shown lines whose path contains key, in screen order.</summary>
        private string[] Texts(string key)
        {
            // For a line "…/seatItem(Clone)/nameText: 狼王" and key "seatItem(Clone)/nameText", the
            // value starts key.Length + 2 past the match, skipping ": ", and gives "狼王"; only the
            // first match in a line counts.
            return game.Act("show").Split('\n').Where(l => l.Contains(key + ": ")).Select(l => l.Substring(l.IndexOf(key + ": ") + key.Length + 2)).ToArray();
        }

        /// <summary>
        /// Logs in, joins the new-player area and creates a room; the 1200 reply (JOBS.md Example B) seats me (p1) at 1,
        /// 小红 (p2) at 2 and 小明 (p3) at 3, with 观众 (p4) watching. The room's status and pattern are given.
        /// </summary>
        private void EnterRoom(int status = 0, short pattern = 0, int mySeat = 1)
        {
            // One slot per seat, holding the id of the player sitting there or "" for an empty
            // seat.
            string[] seats = new string[12];
            for (int no = 1; no <= 12; no++)
            {
                seats[no - 1] = mySeat == no ? "p1" : no == 2 ? "p2" : no == 3 ? "p3" : "";
            }
            // The player list is id and nickname pairs; p4 appears in no seat, which makes 观众 the
            // room's spectator.
            game.CreateRoom(GameFixture.Room(CMD.CREATE_ROOM, 12, "房间", status, pattern,
                new[] { "p1", "狼王", "p2", "小红", "p3", "小明", "p4", "观众" }, seats, mySeat));
        }

        [Fact]
        public void EnteringTheRoomShowsSeatsTitleSpectatorsAndJoinsVoice()
        {
            EnterRoom();

            Assert.Equal(new[] { "012" }, Texts("operatePanel/titleText"));
            // The seat panel lists 12 name texts: the three seated nicknames, then 9 empty seats
            // shown as "空位".
            Assert.Equal(new[] { "狼王", "小红", "小明" }.Concat(Enumerable.Repeat("空位", 9)), Texts("seatItem(Clone)/nameText"));
            // Until polls the condition for up to 3000 ms; joining voice is asynchronous, so a
            // direct check could run too early.
            Assert.True(game.Until(() => GCloudVoice.GetEngine().GetSpeakerState() == 1, 3000), "voice joined, speaker on");
        }

        [Fact]
        public void ReadyAndCancelReadySwitchTheReadyButton()
        {
            EnterRoom();

            game.Act("call UIRoomBattlePanel.ReadyClick");
            // Ready and cancel-ready use the same command with an empty body; only the server's
            // answer decides the state.
            Assert.Empty(game.Server.WaitFor(CMD.READY_STATUS, 5000).Body);
            // The short at the end of the reply sets the button: 1 turns it into "cancelReady",
            // and the 0 sent further down turns it back to "ready".
            game.Reply(CMD.READY_STATUS, 1, (short)1);
            Assert.True(game.Until(() => Sprite(GameFixture.Find<UIActionPanel>().readyButtonGo.GetComponent<Image>()) == "cancelReady", 3000));

            game.Act("call UIRoomBattlePanel.ReadyClick");
            Assert.NotNull(game.Server.WaitFor(CMD.READY_STATUS, 5000));
            game.Reply(CMD.READY_STATUS, 1, (short)0);
            Assert.True(game.Until(() => Sprite(GameFixture.Find<UIActionPanel>().readyButtonGo.GetComponent<Image>()) == "ready", 3000));
        }

        [Fact]
        public void StandUpAndSeatAndPlayerPushesUpdateSeatsAndSpectators()
        {
            EnterRoom();

            // Standing up sends an empty SEAT_SIT_STATUS; the seat itself only empties when the
            // seat update push arrives on the next lines.
            game.Act("call UIRoomBattlePanel.SitSetUpBtnClick");
            Assert.Empty(game.Server.WaitFor(CMD.SEAT_SIT_STATUS, 5000).Body);
            game.Reply(CMD.SEAT_SIT_STATUS, 1);
            // Pushes in order: seat 1 empties, p5 (新人) joins, p3 (小明) leaves and p5 sits on seat
            // 4. Expected result: seats 空位, 小红, 空位, 新人, and spectators 狼王 (me, now standing) and
            // 观众, while 小明 is in neither list.
            game.Push(CMD.RECEIVE_SEAT_UPDATE, 1, 0, (short)0, "");
            game.Push(CMD.RECEIVE_JOIN_ROOM, "p5", "新人", (short)0, "");
            game.Push(CMD.RECEIVE_EXIT_ROOM, "p3", "小明", (short)1, "");
            game.Push(CMD.RECEIVE_SEAT_UPDATE, 4, 1, (short)1, "p5");
            // Opens the spectator list, which the tree items checked below come from.
            game.Act("call UIRoomBattlePanel.WatchBtnClick");

            Assert.True(game.Until(() => SeatItem(4).nameText.text == "新人", 3000));
            Assert.Equal(new[] { "空位", "小红", "空位", "新人" }, Texts("seatItem(Clone)/nameText").Take(4));
            Assert.Equal(new[] { "狼王", "观众" }, Texts("treeItem(Clone)/playerNickName"));
            // Hides the list so its tree items do not stay on screen.
            game.Act("call TreePanel.Hide");
        }

        [Fact]
        public void LeavingWarnsWhileTheGameRunsAndGoesBack()
        {
            EnterRoom();
            game.Act("call UIRoomBattlePanel.ReadyClick");
            Assert.NotNull(game.Server.WaitFor(CMD.READY_STATUS, 5000));
            game.Reply(CMD.READY_STATUS, 1, (short)1);
            // The room status push starts the game. The client answers with a HOLD_DOWN_SPEAK
            // request, and waiting for it makes sure the running state is in place before Back is
            // pressed.
            game.Push(CMD.RECEIVE_ROOM_STATUS, 2, 0);
            Assert.NotNull(game.Server.WaitFor(CMD.HOLD_DOWN_SPEAK, 5000));

            game.Act("call UIRoomOperatePanel.BackBtnClick");
            string screen = game.Act("show");
            Assert.Contains("exitRoomHintPanel/hintTitle: 警告", screen);
            Assert.Contains("游戏中途退出将受到惩罚", screen);
            // While the game runs, Back only shows the warning: no EXIT_ROOM goes out within 300
            // ms until Yes is pressed.
            Assert.Null(game.Server.WaitFor(CMD.EXIT_ROOM, 300));
            game.Act("call UIExitRoomHintPanel.YesClick");
            Assert.Empty(game.Server.WaitFor(CMD.EXIT_ROOM, 5000).Body);
            game.Reply(CMD.EXIT_ROOM, 1);
            // A successful exit returns to the RoomList scene and turns the voice speaker off.
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "RoomList", 5000));
            Assert.Equal(0, GCloudVoice.GetEngine().GetSpeakerState());

            // A room created with pattern 1 and no running game: Back sends EXIT_ROOM with no
            // confirmation step, and the client goes to Home instead of RoomList.
            EnterRoom(pattern: 1);
            game.Act("call UIRoomOperatePanel.BackBtnClick");
            Assert.NotNull(game.Server.WaitFor(CMD.EXIT_ROOM, 5000));
            game.Reply(CMD.EXIT_ROOM, 1);
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
        }

        /// <summary>The server's player update (2002): I now have that many coins.</summary>
        private void SetCoins(int coins)
        {
            // Coins are kept as the current player's DiamondCount; waiting for the new value makes
            // sure the next click checks against it.
            game.Push(CMD.RECEIVE_PLAYER_UPDATE, GameFixture.Me(CMD.RECEIVE_PLAYER_UPDATE, coins: coins));
            Assert.True(game.Until(() => GameDataManager.GetInstance().CurrentPlayer.DiamondCount == coins, 3000));
        }

        [Fact]
        public void PublishingACallUpSends1508AndToastsSuccess()
        {
            EnterRoom();

            game.Act("call UIActionPanel.CallUpClick");
            // CallUpClick only opens the pay confirmation; the request goes out on Ensure.
            game.Act("call UIConfirmPayPanel.EnsureClick");
            Assert.Empty(game.Server.WaitFor(CMD.CALL_UP, 5000).Body);
            game.Reply(CMD.CALL_UP, 1);

            game.Toast("使用召集令成功");
            // After a successful reply the confirmation panel is closed.
            Assert.False(UnityPlayer.Call(() => GameFixture.Find<UIActionPanel>().confirmPayPanel.gameObject.activeSelf));
        }

        [Fact]
        public void CallUpChecks()
        {
            EnterRoom();
            game.Act("call UIActionPanel.CallUpClick");

            // refused by the server: its message, and the panel stays open
            game.Act("call UIConfirmPayPanel.EnsureClick");
            Assert.NotNull(game.Server.WaitFor(CMD.CALL_UP, 5000));
            // An error reply (code -1) carries a message, which the client shows as the toast.
            game.Reply(CMD.CALL_UP, -1, "召集令冷却中");
            game.Toast("召集令冷却中");
            // The panel stays open after the refusal, so the coin check below reuses it without
            // clicking CallUp again.
            Assert.True(UnityPlayer.Call(() => GameFixture.Find<UIActionPanel>().confirmPayPanel.gameObject.activeSelf));

            // fewer than 50 coins: a toast and no request
            SetCoins(49);
            game.Act("call UIConfirmPayPanel.EnsureClick");
            game.Toast("网杀币不足");
            // Waiting 500 ms for CALL_UP and getting null shows no request was sent.
            Assert.Null(game.Server.WaitFor(CMD.CALL_UP, 500));
            game.Act("call UIConfirmPayPanel.CancelClick");
        }

        /// <summary>Opens the gift panel on 小红's seat and answers its store list (1504) with two gifts and a non-gift.</summary>
        private void OpenGiftPanel()
        {
            // Clicking another player's seat opens the gift panel for that player and asks the
            // server for the store list.
            UnityPlayer.Call(() => SeatItem(2).ItemClick());
            Assert.Empty(game.Server.WaitFor(CMD.OPEN_STORE, 5000).Body);
            // The reply has a count of 3 and then one record per item, each starting with an id,
            // an icon key and a name.
            game.Reply(CMD.OPEN_STORE, 1, 3, "11", "120105", "爱心", 2, 1, 1, 2, 2, "12", "120204", "祝福", 2, 1, 1, 10, 10,
                "13", "100001", "预言镜", 1, 1, 1, 20, 20);
            // Only two items are listed: 预言镜 is the record left out, so the panel's content has
            // two children.
            Assert.True(game.Until(() => GameFixture.Find<UIGiveGiftPanel>().content.childCount == 2, 3000));
        }

        [Fact]
        public void GivingAGiftSends1502AndTheBroadcastAnimatesSeatToSeat()
        {
            EnterRoom();

            OpenGiftPanel();
            Assert.Equal(new[] { "小红" }, Texts("UIGiveGiftPanel/playerName"));
            Assert.Equal(new[] { "爱心", "祝福" }, Texts("giftItem(Clone)/giftName"));
            // Selects the gift item; the request below carries id 11, so the selected item is 爱心.
            game.Act("call UIGiftItem.OnValueChange True");
            game.Act("set UIGiveGiftPanel.giftNum 3");
            game.Act("call UIGiveGiftPanel.GiveClick");

            // The give request body, in order: receiver id (p2), item id (11, the first record)
            // and count (3).
            ByteBuffer give = GameFixture.Body(game.Server.WaitFor(CMD.DO_GIVE_PROP, 5000));
            Assert.Equal("p2", give.ReadString());
            Assert.Equal(11, give.ReadInt());
            Assert.Equal(3, give.ReadInt());
            game.Reply(CMD.DO_GIVE_PROP, 1);
            // The broadcast names giver and receiver by id; the client turns p1 and p2 into 狼王 and
            // 小红 for the notice and the side panel tip.
            game.Push(CMD.RECEIVE_GIVE_GIFT, "p1", "p2", "120105", 3);
            // a second gift while the first icon is still on its way gets an icon of its own
            game.Push(CMD.RECEIVE_GIVE_GIFT, "p2", "p1", "120105", 1);

            Assert.True(game.Until(() => game.Act("show").Contains("giftCountItem(Clone)/gift: 送了[爱心]"), 3000));
            string screen = game.Act("show");
            Assert.Contains("giftCountItem(Clone)/count: x3", screen);
            Assert.Contains("sidePanel/content/messageItem(Clone)/tipItem(Clone): 狼王送给小红爱心x3", screen);
            // the icon flies from seat 1 to seat 2, then the frames of gift_120105_ play there
            Vector3 seat2 = UnityPlayer.Call(() => SeatItem(2).transform.localPosition);
            Assert.True(game.Until(() =>
            {
                UGUISpriteAnimation anim = GameFixture.Find<UISeatPanel>().GetComponentInChildren<UGUISpriteAnimation>();
                // An animation counts as arrived once it sits at seat 2's local position and plays
                // frames named gift_120105_…, built from the icon key in the broadcast.
                return anim != null && anim.IsPlaying && anim.transform.localPosition == seat2
                    && anim.GetComponent<Image>().sprite.name.StartsWith("gift_120105_");
            }, 3000));
            Assert.Equal(2, UnityPlayer.Call(() => GameFixture.Find<UISeatPanel>().GetComponentsInChildren<UGUISpriteAnimation>().Length));
            game.Act("call UIGiveGiftPanel.CloseClick");

            // past four notices the oldest goes to the pool; one reused from it two seconds later keeps its three seconds
            for (int n = 4; n <= 8; n++) game.Push(CMD.RECEIVE_GIVE_GIFT, "p1", "p2", "120105", n);
            System.Threading.Thread.Sleep(2000);
            game.Push(CMD.RECEIVE_GIVE_GIFT, "p1", "p2", "120105", 9);
            game.Shows("giftCountItem(Clone)/count: x9");
            // The x9 notice was reused from the pool 2 s after the others. If it kept that used-up
            // time it would vanish about 1 s later; with a fresh 3 s it is still shown at 1.5 s.
            System.Threading.Thread.Sleep(1500);
            Assert.Contains("giftCountItem(Clone)/count: x9", game.Act("show"));
        }

        [Fact]
        public void GiftChecks()
        {
            EnterRoom();
            OpenGiftPanel();
            // A valid count is set first, so the first click fails only because no gift is picked.
            game.Act("set UIGiveGiftPanel.giftNum 1");

            // no gift picked
            game.Act("call UIGiveGiftPanel.GiveClick");
            game.Toast("请选择你要送的礼物");

            // a count that is not a number does nothing
            game.Act("call UIGiftItem.OnValueChange True");
            // "x" is not a number, so Give neither shows a toast nor sends a request.
            game.Act("set UIGiveGiftPanel.giftNum x");
            game.Act("call UIGiveGiftPanel.GiveClick");

            // too few coins for 30 x 2: the pay panel and a toast
            game.Act("set UIGiveGiftPanel.giftNum 30");
            game.Act("call UIGiveGiftPanel.GiveClick");
            // Thirty gifts cost more coins than the player has, so the client opens the pay panel
            // instead of sending the request.
            game.Toast("网杀币不足，请充值");
            Assert.True(UnityPlayer.Call(() => GameFixture.Find<UIPayPanel>().isActiveAndEnabled));
            game.Act("call UIPayPanel.CloseClick");
            // Checked after the pay panel is closed, so a request sent from any of the clicks
            // above would show up here.
            Assert.Null(game.Server.WaitFor(CMD.DO_GIVE_PROP, 500));
            game.Act("call UIGiveGiftPanel.CloseClick");

            // a spectator may not give
            EnterRoom(mySeat: 0);
            OpenGiftPanel();
            game.Act("call UIGiftItem.OnValueChange True");
            game.Act("set UIGiveGiftPanel.giftNum 1");
            game.Act("call UIGiveGiftPanel.GiveClick");
            game.Toast("观战玩家暂不支持赠送礼物");
            Assert.Null(game.Server.WaitFor(CMD.DO_GIVE_PROP, 500));
            game.Act("call UIGiveGiftPanel.CloseClick");
        }

        [Fact]
        public void MicManagementSendsSortCompeteBanAndFollowsTheMicPushes()
        {
            EnterRoom();

            // Sort, compete and ban each send their command with an empty body and wait for a
            // reply.
            game.Act("call UIRoomOperatePanel.MicSortBtnClick");
            Assert.Empty(game.Server.WaitFor(CMD.RECEIVE_SORT_MIC, 5000).Body);
            game.Reply(CMD.RECEIVE_SORT_MIC, 1);
            // After a successful sort reply the sort button stops being clickable.
            Assert.True(game.Until(() => !GameFixture.Find<UIRoomOperatePanel>().sortMicBtn.interactable, 3000));
            game.Act("call UIRoomOperatePanel.MicCompeteBtnClick");
            Assert.Empty(game.Server.WaitFor(CMD.RECEIVE_MIC_COMPETE, 5000).Body);
            game.Reply(CMD.RECEIVE_MIC_COMPETE, 1);
            game.Act("call UIRoomOperatePanel.MicBanBtnClick");
            Assert.Empty(game.Server.WaitFor(CMD.RECEIVE_MIC_BAN, 5000).Body);
            game.Reply(CMD.RECEIVE_MIC_BAN, 1);

            // the mic order: 小红 (seat 2) speaks for 60 s, then me
            game.Act("call UIRoomOperatePanel.MicOrderNumerBtnClick");
            // The order in this push is 小红 then me, and the seat of the current speaker (seat 2)
            // lights its speak box.
            game.Push(CMD.RECEIVE_MIC_ORDERNUMER, 2, "p2", 60, "p1", 60, 1, "p2", 60, 0);
            Assert.True(game.Until(() => SeatItem(2).speakSeatBoxImage.activeSelf, 3000));
            Assert.Equal(new[] { "2", "1" }, Texts("micOrderHeads/playerHeadItem(Clone)/playerNo"));
            Assert.NotEmpty(Texts("topPanel/totalCountdown"));
            // Here the push ends in 0 and no room-wide mute notice appears; the push in MicChecks
            // ends in 1 and shows "全场禁麦".
            Assert.DoesNotContain("全场禁麦", game.Act("show"));
            game.Act("call UIMicOrder.CloseClick");

            // the server opens, then closes my mic and speaker
            game.Push(CMD.RECEIVE_MIC_STATUS, 1);
            Assert.True(game.Until(() => GCloudVoice.GetEngine().GetMicState() == 1 && GCloudVoice.GetEngine().GetSpeakerState() == 1, 3000));
            game.Push(CMD.RECEIVE_MIC_STATUS, 0);
            Assert.True(game.Until(() => GCloudVoice.GetEngine().GetMicState() == 0 && GCloudVoice.GetEngine().GetSpeakerState() == 0, 3000));
        }

        [Fact]
        public void MicChecks()
        {
            EnterRoom();

            // the whole room muted
            game.Push(CMD.RECEIVE_MIC_ORDERNUMER, 1, "p2", 60, 1, "p2", 60, 1);
            game.Toast("全场禁麦");

            // while I hold the mic I may not stand up
            game.Push(CMD.RECEIVE_MIC_ORDERNUMER, 1, "p1", 60, 1, "p1", 60, 0);
            Assert.True(game.Until(() => SeatItem(1).speakSeatBoxImage.activeSelf, 3000));
            game.Act("call UIRoomBattlePanel.SitSetUpBtnClick");
            game.Toast("当前正在发言，请结束发言后操作");
            // No SEAT_SIT_STATUS goes out within 300 ms, so the refusal happens in the client.
            Assert.Null(game.Server.WaitFor(CMD.SEAT_SIT_STATUS, 300));

            // competing for the mic needs 30 coins
            SetCoins(29);
            game.Act("call UIRoomOperatePanel.MicCompeteBtnClick");
            game.Toast("网杀币不足，请充值");
            Assert.True(UnityPlayer.Call(() => GameFixture.Find<UIPayPanel>().isActiveAndEnabled));
            game.Act("call UIPayPanel.CloseClick");
            Assert.Null(game.Server.WaitFor(CMD.RECEIVE_MIC_COMPETE, 300));
        }

        [Fact]
        public void HoldingToTalkSends1315AndThePushMarksTheSeat()
        {
            EnterRoom();

            game.Act("call UIRoomOperatePanel.MicBtnDown");
            // Pressing sends HOLD_DOWN_SPEAK with the short 1 and opens the local mic at once,
            // before the server answers.
            Assert.Equal(1, GameFixture.Body(game.Server.WaitFor(CMD.HOLD_DOWN_SPEAK, 5000)).ReadShort());
            Assert.Equal(1, UnityPlayer.Call(() => GCloudVoice.GetEngine().GetMicState()));
            // The seat's hold-to-talk flag and speak box change only with the server's push, not
            // on the button press.
            game.Push(CMD.RECEIVE_HOLD_MIC_STATUS, 1, (short)1);
            Assert.True(game.Until(() => SeatItem(1).SeatData.IsHoldDownSpeak && SeatItem(1).speakSeatBoxImage.activeSelf, 3000));

            game.Act("call UIRoomOperatePanel.MicBtnUp");
            // Releasing sends 0 and closes the mic right away; the push that follows clears the
            // speak box.
            Assert.Equal(0, GameFixture.Body(game.Server.WaitFor(CMD.HOLD_DOWN_SPEAK, 5000)).ReadShort());
            Assert.Equal(0, UnityPlayer.Call(() => GCloudVoice.GetEngine().GetMicState()));
            game.Push(CMD.RECEIVE_HOLD_MIC_STATUS, 1, (short)0);
            Assert.True(game.Until(() => !SeatItem(1).speakSeatBoxImage.activeSelf, 3000));
        }

        [Fact]
        public void RoomChatSends1350AndTheBroadcastShowsInTheSidePanelAndABubble()
        {
            EnterRoom();

            game.Act("call UISidePanel.SendClick");
            // Sending with an empty input sends nothing.
            Assert.Null(game.Server.WaitFor(CMD.SEND_MESSSAGE, 300));
            game.Act("set UISidePanel.input 大家好");
            game.Act("call UISidePanel.SendClick");
            // The chat body: an int 2, my id, then the text.
            ByteBuffer chat = GameFixture.Body(game.Server.WaitFor(CMD.SEND_MESSSAGE, 5000));
            Assert.Equal(2, chat.ReadInt());
            Assert.Equal("p1", chat.ReadString());
            Assert.Equal("大家好", chat.ReadString());
            game.Reply(CMD.SEND_MESSSAGE, 1);
            // A successful reply clears the input field.
            Assert.True(game.Until(() => GameFixture.Find<UISidePanel>().input.text == "", 3000));

            game.Push(CMD.RECEIVE_CHAT_MESSAGE, 2, 1, "p2", "小红", (short)0, "", 1765700000000L, "我是好人");
            Assert.True(game.Until(() => game.Act("show").Contains("chatMessageItem(Clone)/contentText: 我是好人"), 3000));
            string screen = game.Act("show");
            Assert.Contains("chatMessageItem(Clone)/nameText: 小红", screen);
            Assert.Contains("seatPanel/UIChatItem(Clone)/content: 我是好人", screen);
            Vector3 seat2 = UnityPlayer.Call(() => SeatItem(2).transform.localPosition);
            // The chat bubble is placed at the sender's seat, found from p2 in the push.
            Assert.Equal(seat2, UnityPlayer.Call(() => GameFixture.Find<UIChatItem>().transform.localPosition));

            // a long message wraps at a fixed width
            game.Push(CMD.RECEIVE_CHAT_MESSAGE, 2, 1, "p2", "小红", (short)0, "", 1765700000000L, "我是预言家昨晚查验了五号是狼人");
            // The long message's text box has a width of 364, set by the client rather than by the
            // text length.
            Assert.True(game.Until(() => GameFixture.Find<UISidePanel>().content.GetComponentsInChildren<UIChatMessageItem>()
                .Any(i => i.contentText.text.StartsWith("我是预言家") && i.contentText.GetComponent<RectTransform>().sizeDelta.x == 364), 3000));
        }

        [Fact]
        public void SpectatorListSettingsAndRules()
        {
            EnterRoom();

            game.Act("call UIRoomOperatePanel.WatcherBtnClick");
            Assert.Contains("treePanel/content/treeItem(Clone)/playerNickName: 观众", game.Act("show"));
            game.Act("call TreePanel.Hide");
            // After Hide no tree item is left in the dump.
            Assert.DoesNotContain("treeItem(Clone)", game.Act("show"));

            game.Act("call UIRoomOperatePanel.SettingBtnClick");
            Assert.True(game.Until(() => GameFixture.Find<UIRoomSettingPanel>().isActiveAndEnabled, 3000));
            // The current value is read first, so the check works whichever state earlier runs
            // left in PlayerPrefs.
            int sound = UnityPlayer.Call(() => PlayerPrefs.GetInt("login_audio_key"));
            game.Act("call UIRoomSettingPanel.AudioOn");
            // AudioOn flips the stored value between 0 and 1; from 0 the handle shows
            // "slideBtnOn", from 1 "slideBtnOff".
            Assert.Equal(1 - sound, UnityPlayer.Call(() => PlayerPrefs.GetInt("login_audio_key")));
            Assert.Equal(sound == 0 ? "slideBtnOn" : "slideBtnOff", UnityPlayer.Call(() => Sprite(GameFixture.Find<UIRoomSettingPanel>().audioHandle)));
            // The second toggle puts the sound setting back as it was.
            game.Act("call UIRoomSettingPanel.AudioOn");
            int music = UnityPlayer.Call(() => PlayerPrefs.GetInt("login_BGM_key"));
            game.Act("call UIRoomSettingPanel.MusicOn");
            Assert.Equal(1 - music, UnityPlayer.Call(() => PlayerPrefs.GetInt("login_BGM_key")));
            AudioSource bgm = UnityPlayer.Call(() => AudioController.Instance.GetComponents<AudioSource>()[0]);
            // Turning music on (from 0) plays the NightBGM clip on the first AudioSource of the
            // AudioController.
            Assert.Equal(music == 0, UnityPlayer.Call(() => bgm.isPlaying && bgm.clip.name == "NightBGM"));
            game.Act("call UIRoomSettingPanel.MusicOn");
            Assert.Equal(music, UnityPlayer.Call(() => PlayerPrefs.GetInt("login_BGM_key")));

            game.Act("call UIRoomSettingPanel.CloseGameRulePanel");
            Assert.False(UnityPlayer.Call(() => GameFixture.Find<UIRoomSettingPanel>().gameRulePanel.activeSelf));
            // Closing the settings hides the setting panel held by the top panel.
            game.Act("call UIRoomSettingPanel.CloseClicl");
            Assert.False(UnityPlayer.Call(() => GameFixture.Find<UIRoomOperateTopPanel>().settingPanel.gameObject.activeSelf));

            game.Act("call UIRoomOperateTopPanel.InvateFriendPanelShow");
            // Inviting friends does nothing but show the "敬请期待" toast.
            game.Toast("敬请期待");
        }
    }
}
