/*
 * Drives the running game screen by screen through the shared GameFixture and checks what it shows
 * and what it sends back. Each test enters a room through EnterRoom, which goes through login,
 * area join and room creation. It then plays server frames in with Push and Reply, and reads the
 * frames the game sent with Server.WaitFor. It checks the screen through Shows, Until and Active,
 * which run on the player thread. The constructor and Dispose bracket every test with a log hook,
 * so any Error or Exception the game logs fails the test even when its asserts pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELVANIA.Net;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game (jobs B6-B14, B18-B20) pushed to a room of 12 seats, then the rules it rests on.</summary>
    [Collection("Game")]
    public class BattleTests : IDisposable
    {
        // 1 seer, 2-5 wolves, 6 witch, 7 hunter, 8 guard, 9-12 villagers
        private static readonly int[] Roles = { 6, 7, 7, 7, 7, 9, 5, 4, 2, 2, 2, 2 };

        private readonly GameFixture game;
        /// <summary>
        /// Texts of Error and Exception logs seen during this test; Dispose asserts the list is
        /// empty.
        /// </summary>
        private readonly List<string> errors = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so the log handler is attached once per test,
        /// while the GameFixture is shared by every test of the Game collection.
        /// </summary>
        public BattleTests(GameFixture game)
        {
            this.game = game;
            Application.logMessageReceived += OnLog;
        }

        public void Dispose()
        {
            // Unhooked before the assert, so a failing test does not leave its handler attached
            // for the tests after it.
            Application.logMessageReceived -= OnLog;
            Assert.Empty(errors);
        }

        private void OnLog(string text, string trace, LogType type)
        {
            if (type == LogType.Error || type == LogType.Exception) errors.Add(text);
        }

        /// <summary>Creates a room whose 1200 reply seats me (p1) at mySeat (0: watching) and q1..q12 elsewhere.</summary>
        private void EnterRoom(int mySeat)
        {
            // Players are a flat list of id and name pairs: p1 and then q1 to q12, 26 entries,
            // which Room halves to a count of 13.
            var players = new List<string> { "p1", "狼王" };
            for (int no = 1; no <= 12; no++) players.AddRange(new[] { "q" + no, "玩家" + no });
            // For mySeat 2 this gives q1, p1, q3 … q12. With mySeat 0 no seat matches, so p1 is in
            // the room's players but seated nowhere.
            string[] seats = Enumerable.Range(1, 12).Select(no => no == mySeat ? "p1" : "q" + no).ToArray();
            // CreateRoom logs in first, and the login clears the frames the server recorded, so
            // each test's WaitFor sees only frames sent after its own login.
            game.CreateRoom(GameFixture.Room(CMD.CREATE_ROOM, 9, "狼人杀", 0, 0, players.ToArray(), seats, mySeat));
        }

        /// <summary>The game starts (2200), the roles come (2321, not shown) and the first night falls (2311).</summary>
        private void Play(int mySeat)
        {
            EnterRoom(mySeat);
            // The HOLD_DOWN_SPEAK frame confirms that the game handled the start before the roles
            // are pushed.
            game.Push(CMD.RECEIVE_ROOM_STATUS, (int)BattleStatus.ING, 0);
            Assert.NotNull(game.Server.WaitFor(CMD.HOLD_DOWN_SPEAK, 3000));
            var roles = new List<object> { 0, 12 };
            // Each seat takes five fields: its number, its role from Roles, ALIVE and two zeros.
            // Seat 2, for example, gets 2, 7, ALIVE, 0, 0, after the leading 0 and the count 12.
            for (int no = 1; no <= 12; no++) roles.AddRange(new object[] { no, Roles[no - 1], (int)RoleStatus.ALIVE, 0, 0 });
            game.Push(CMD.RECEIVE_ROLE_MESSEGE_CHANGE, roles.ToArray());
            Time(1, 1);
        }

        private void Time(int day, int night)
        {
            // Tests only go from night 1 to night 0 within day 1, so the wait checks Night, the
            // field that changes, and not Day.
            game.Push(CMD.RECEIVE_BATTLE_TIME_CHANGE, day, night, 30);
            Assert.True(game.Until(() => GameDataManager.GetInstance().CurrentRoom.CurrentTime.Night == night, 3000));
        }

        /// <summary>The 1401 the game sent: "type,seat".</summary>
        private string Action()
        {
            ByteBuffer body = GameFixture.Body(game.Server.WaitFor(CMD.DO_BATTLE_ACTION, 3000));
            // Reads the action type as a short, then the seat as an int, in that order. A SELECT
            // on seat 5 gives "SELECT,5", and actions without a target carry seat 0, as in
            // "RAN,0".
            return (BattleActionType)body.ReadShort() + "," + body.ReadInt();
        }

        /// <summary>The seats showing an action button.</summary>
        private string Targets()
        {
            // A seat counts only if its data allows an action and its button has an override
            // sprite. The result looks like "4:EXILE_VOTE 5:EXILE_VOTE", and an empty string means
            // no seat offers an action.
            return UnityPlayer.Call(() => string.Join(" ", Seats().Where(s => s.SeatData.CanAction && s.doActionButton.overrideSprite != null)
                .Select(s => s.SeatData.No + ":" + s.SeatData.ActionType)));
        }

        /// <summary>
        /// Not wrapped in UnityPlayer.Call, so callers use it inside Call or Until. The array is
        /// zero-based: Seats()[4] is seat 5, while the call command UISeatItem[5] takes the seat
        /// number itself.
        /// </summary>
        private static UISeatItem[] Seats() => UnityPlayer.Roots.SelectMany(r => r.GetComponentsInChildren<UISeatItem>()).ToArray();

        private static UIRoomBattlePanel Room() => GameFixture.Find<UIRoomBattlePanel>();

        [Fact]
        public void RobIdentityOfferIsPricedFromTheItemTableAndSendsTheChosenRole()
        {
            EnterRoom(1);
            // Offers two roles, SEER first and then WITCH. The click is expected to send SEER, and
            // the mask panel then covers the offer.
            game.Push(CMD.RECEIVE_BATTLE_IDENTITY_ROB, 2, (int)RoleType.SEER, (int)RoleType.WITCH);
            game.Shows("identityName: 女巫");
            game.Shows("identityName: 预言家");
            game.Shows("identityPrice: 30");

            game.Act("call IdentityItem.ItemClick");

            Assert.Equal((int)RoleType.SEER, GameFixture.Body(game.Server.WaitFor(CMD.DO_IDENTITY_ROB, 3000)).ReadInt());
            Assert.True(GameFixture.Active(() => Room().robIdentityPanel.robRoleMaskPanel));
        }

        [Fact]
        public void MyRoleCardShowsTheRoleWithItsSkillAndAim()
        {
            EnterRoom(1);
            // Same layout as the role push in Play, but with count 1 and only seat 1, which is my
            // seat from EnterRoom(1), as GUARD.
            game.Push(CMD.RECEIVE_ROLE_MESSEGE_CHANGE, 1, 1, 1, (int)RoleType.GUARD, (int)RoleStatus.ALIVE, 0, 0);
            game.Shows("myRolePanel/skill: 每晚可守护一名玩家");
            game.Shows("roleHeadText: 守卫");

            game.Act("call UIMyRolePanel.KnowClick");
            Assert.False(GameFixture.Active(() => Room().myRolePanel.gameObject));
            game.Act("call UIRoomBattlePanel.ShowMyRoleClick");
            Assert.True(GameFixture.Active(() => Room().myRolePanel.gameObject));
        }

        [Fact]
        public void SeerChecksASeatAndSeesItsCamp()
        {
            // Seat 1 is the seer by Roles.
            Play(1);
            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.SELECT, (int)ActionStatus.START);
            game.Shows("descText: 预言家发动技能\n点击头像查验身份");

            game.Act("call UISeatItem[5].ItemClick");
            Assert.Equal("SELECT,5", Action());
            // The reply 1, 5, SELECT makes the game mark seat 5 as acted on (Seats()[4]) before
            // the result push brings seat 5's camp as BAD.
            game.Reply(CMD.DO_BATTLE_ACTION, 1, 5, (short)BattleActionType.SELECT);
            Assert.True(game.Until(() => Seats()[4].SeatData.IsAction, 3000));
            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.SELECT, 2, 5, (int)BattleCamp.BAD);

            game.Shows("seerRolePanel/roleText: 狼人");
            game.Shows("descText: 查验动作结束\n查验的是5号玩家 : 狼人");
        }

        [Fact]
        public void ElectionRunAndSpeakingDirection()
        {
            Play(1);
            Time(1, 0);
            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.RAN, (int)ActionStatus.START);
            game.Shows("descText: 是否参加警长竞选");
            game.Act("call UICommonActionPanel.LeftClick");
            Assert.Equal("RAN,0", Action());

            // Two seat lists: 1, 2, 3 and then 1, 2. The asserts expect the hand on seats 1 and 2,
            // which are in both lists, and not on seat 3, which is only in the first.
            game.Push(CMD.RECEIVE_BATTLE_EXILE_RAN_LIST, 3, 1, 2, 3, 2, 1, 2);
            Assert.True(game.Until(() => Seats()[1].exileRanImage.gameObject.activeSelf, 3000), "seat 2's hand is up");
            Assert.True(GameFixture.Active(() => Seats()[0].exileRanImage.gameObject));
            Assert.False(GameFixture.Active(() => Seats()[2].exileRanImage.gameObject));

            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.MIC_DIRECTION, (int)ActionStatus.START);
            game.Shows("descText: 警长选择发言顺序");
            game.Act("call UICommonActionPanel.RightClick");
            Assert.Equal("MIC_DIRECTION,1", Action());
        }

        [Fact]
        public void ExileVoteOffersTheCandidates()
        {
            Play(1);
            Time(1, 0);
            game.Push(CMD.RECEIVE_BATTLE_VOTE, (short)BattleActionType.EXILE_VOTE, (int)ActionStatus.START, 3, 1, 2, 3, 2, 4, 5);
            game.Shows("descText: 开始放逐投票");
            Assert.Equal("4:EXILE_VOTE 5:EXILE_VOTE", Targets());

            game.Act("call UISeatItem[4].ItemClick");
            Assert.Equal("EXILE_VOTE,4", Action());
        }

        /// <summary>Rows "target&lt;voters", then "0&lt;" abstainers.</summary>
        private string VoteRows()
        {
            return UnityPlayer.Call(() =>
            {
                UIVoteResultPanel panel = Room().voteResultPanel;
                // Each vote item gives its target number, then "<" and its voters; the give-up
                // group follows as "0<". For example, target 5 with voters 1 and 3 gives "5<1,3".
                var rows = panel.content.GetComponentsInChildren<UIVoteItem>().Select(item => item.headItem.playerNo.text + "<" +
                    string.Join(",", item.gridTrans.GetComponentsInChildren<PlayerHeadItem>().Select(h => h.playerNo.text)));
                return string.Join(" ", rows) + " 0<" + string.Join(",", panel.giveUpGroup.GetComponentsInChildren<PlayerHeadItem>().Select(h => h.playerNo.text));
            });
        }

        [Fact]
        public void SpeakingTurnOffersRetreatAndEndOfSpeech()
        {
            Play(1);
            Time(1, 0);
            // Seat 1, mine, is the speaker, so the action panel offers retreat on LeftClick
            // (UN_RAN) and end of speech on RightClick (DO_STOP_SPEAK with 0).
            game.Push(CMD.RECEIVE_SPEAK_INFO, 3, 1, 2, 3, 1, 60, 0, (int)SpeakType.DEFAULT);
            game.Shows("speakNoText: 1");

            game.Act("call UICommonActionPanel.LeftClick");
            Assert.Equal("UN_RAN,0", Action());
            game.Act("call UICommonActionPanel.RightClick");
            Assert.Equal(0, GameFixture.Body(game.Server.WaitFor(CMD.DO_STOP_SPEAK, 3000)).ReadInt());

            // A push of 0, 0 ends the turn, and the test waits for the action panel to hide.
            game.Push(CMD.RECEIVE_SPEAK_INFO, 0, 0);
            Assert.True(game.Until(() => !Room().actionPanel.commonActionPanel.gameObject.activeSelf, 3000));
        }

        [Fact]
        public void LivingWolfBlowsUpByDay()
        {
            // Seat 2 is a wolf by Roles. The blow-up button must stay hidden in the first night
            // and show once Time(1, 0) brings the day.
            Play(2);
            Assert.False(GameFixture.Active(() => Room().operatePanel.wolfBlewBtn));
            Time(1, 0);
            Assert.True(GameFixture.Active(() => Room().operatePanel.wolfBlewBtn));

            game.Act("call UIRoomBattlePanel.WolfBlewBtnClick");

            Assert.Equal("SUICIDE,2", Action());
        }

        [Fact]
        public void DelayCardIsSentAndItsSuccessToasted()
        {
            EnterRoom(1);
            // Login gave 50 coins, the default in Me, so the delay card is sent. Compare the last
            // test, where 10 coins send nothing.
            game.Act("call UIRoomBattlePanel.CardDelayBtnClick");
            Assert.NotNull(game.Server.WaitFor(CMD.USE_TIME_CARD, 3000));
            game.Reply(CMD.USE_TIME_CARD, 1);
            game.Toast("加时成功");
        }

        [Fact]
        public void ShowCardIsSent()
        {
            EnterRoom(1);
            game.Act("call UIRoomBattlePanel.CardShowBtnClick");
            Assert.Empty(game.Server.WaitFor(CMD.USE_SHOW_CARD, 3000).Body);
        }

        [Fact]
        public void LogAndPhasePushesReachTheScreen()
        {
            Play(9);
            game.Push(CMD.RECEIVE_BATTLE_NODE, (short)BattleNodeType.KILL);
            Assert.True(game.Until(() => Room().actionPanel.commonNodePanel.gameObject.activeSelf, 3000), "night node panel");
            // Only the text piece after the first # and seat 5, rendered as its own seat number
            // item, are checked.
            game.Push(CMD.RECEIVE_BATTLE_LOG, 1, 2, 0L, "#号玩家投给了#", 2, 1, 5);
            game.Shows("messageItem(Clone)/tipItem(Clone): 号玩家投给了");
            game.Shows("messageItem(Clone)/seatNoItem(Clone)/Child0: 5");

            Time(1, 0);
            Assert.EndsWith("dayBg", UnityPlayer.Call(() => Room().operatePanel.backgroundImg.overrideSprite.name));
            game.Push(CMD.RECEIVE_COUNTDOWN_TIME, 99);
            // Shows matches with Contains, so "totalCountdown: 9" is met by 99 or by any text that
            // starts with a 9.
            game.Shows("totalCountdown: 9");
        }

        [Fact]
        public void GameResultShowsThePanelAndSharesAScreenshot()
        {
            Play(1);
            game.Push(CMD.RECEIVE_BATTLE_RESULT, 5, 0L, 600L, (short)BattleResult.GOOD_GUYS_WIN, "狼王", "", (int)RoleType.SEER, 3);
            game.Shows("gameResultPanel/roomType: 12人预女猎守局");
            game.Shows("gameResultPanel/gameTime: 10分钟");

            string shared = null;
            // The share is seen only through the log: a message ending in .png is taken as the
            // screenshot path. The handler is removed before the asserts, so it does not outlive
            // the test.
            Application.LogCallback share = (text, trace, type) => { if (text.EndsWith(".png")) shared = text; };
            Application.logMessageReceived += share;
            game.Act("call UIGameResultPanel.ShareClick");
            bool done = game.Until(() => shared != null, 3000);
            Application.logMessageReceived -= share;

            Assert.True(done, "shared after the screenshot");
            Assert.True(File.Exists(shared));
        }

        [Fact]
        public void ReplayListsRolesAndLog()
        {
            EnterRoom(1);
            game.Push(CMD.RECEIVE_REPLAY_MESSAGE, 2, 1, (int)RoleType.SEER, (int)RoleStatus.ALIVE, 2, (int)RoleType.WEREWOLF, (int)RoleStatus.EXILE_DIE,
                1, 2, 2, 0L, "#被放逐", 1, 2);
            game.Shows("replayTip(Clone): ①预言家(存活)");
            game.Shows("replayTip(Clone): ②狼人(放逐)");
            game.Shows("replaySeatNo(Clone): ②");
            game.Shows("replayTip(Clone): 被放逐");
        }

        [Fact]
        public void EachSkillTargetsTheLivingSeatsAndTheGuardNotTheSameSeatTwice()
        {
            Play(8);
            // Seat 6 dies, so every target list drops it: 12 seats less seat 6 leaves 11.
            game.Push(CMD.RECEIVE_SEAT_UPDATE, 6, (int)SeatStatus.DIE, (short)1, "q6");
            // The trailing 3 is the seat the guard may not pick again. With seat 6 dead, that
            // leaves the ten seats listed.
            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.GUARD, (int)ActionStatus.START, 3);
            game.Shows("descText: 守卫发动技能");
            Assert.Equal("1:GUARD 2:GUARD 4:GUARD 5:GUARD 7:GUARD 8:GUARD 9:GUARD 10:GUARD 11:GUARD 12:GUARD", Targets());

            foreach (BattleActionType skill in new[] { BattleActionType.KILL, BattleActionType.SELECT, BattleActionType.SHOOT })
            {
                game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)skill, (int)ActionStatus.START);
                // Waits for the new skill's name on seat 1, because the previous skill's buttons
                // may still be showing. The Targets() message shows what was seen if the wait
                // fails.
                Assert.True(game.Until(() => Targets().StartsWith("1:" + skill), 3000), Targets());
                Assert.DoesNotContain("6:", Targets());
                Assert.Equal(11, Targets().Split(' ').Length);
            }

            // The witch: save the attacked seat, or refuse and poison a seat; with no one attacked, poison at once.
            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.RESUCE, (int)ActionStatus.START, 8, 1);
            game.Shows("descText: 昨晚被袭击的是8\n是否使用解药");
            // While the save is offered, no seat shows a button. LeftClick saves seat 8, and
            // RightClick refuses and turns to poison over the 11 living seats.
            Assert.Equal("", Targets());
            game.Act("call UICommonActionPanel.LeftClick");
            Assert.Equal("RESUCE,8", Action());
            game.Act("call UICommonActionPanel.RightClick");
            game.Shows("descText: 点击头像使用毒药");
            Assert.Equal(11, Targets().Split(' ').Count(t => t.EndsWith(":POISON")));
            game.Act("call UISeatItem[5].ItemClick");
            Assert.Equal("POISON,5", Action());
            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.RESUCE, (int)ActionStatus.START, 0, 0);
            game.Shows("descText: 已使用");

            // The wolves see whom each of them marks.
            game.Push(CMD.RECEIVE_WOLF_KILL_ACTION, 2, (short)1, 0L, 2, 8, (short)1, 0L, 3, 8);
            Assert.True(game.Until(() => Seats()[7].wereWolfKillNo.Count(i => i.gameObject.activeSelf) == 2, 3000));

            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.KILL, (int)ActionStatus.START);
            Assert.True(game.Until(() => Targets().StartsWith("1:KILL"), 3000));
            game.Act("call UISeatItem[4].ItemClick");
            Assert.Equal("KILL,4", Action());
            // A reply code of -1 with a message makes the game toast that message.
            game.Reply(CMD.DO_BATTLE_ACTION, -1, "不能袭击");
            game.Toast("不能袭击");
        }

        [Fact]
        public void DeadListTexts()
        {
            Play(1);
            foreach (object[] c in new[]
            {
                new object[] { "昨夜是平安夜", 0, 1, 0 },
                new object[] { "昨夜死亡的是:【<color=#FF0000FF>3号，7号</color>】", 2, 3, 7, 1, 0 },
                new object[] { "被放逐的是:【<color=#FF0000FF>4号</color>】", 1, 4, 0, (int)RoleStatus.EXILE_DIE },
                new object[] { "被猎人枪杀的是:【<color=#FF0000FF>9号</color>】", 1, 9, 0, (int)RoleStatus.TOGETHER_DIE },
                new object[] { "自爆的是:【<color=#FF0000FF>2号</color>】", 1, 2, 0, (int)RoleStatus.SUICIDE },
                new object[] { "平安日", 0, 0, (int)RoleStatus.EXILE_DIE },
            })
            {
                // Each case is the expected text followed by the push fields, and Skip(1) drops
                // the text.
                game.Push(CMD.RECEIVE_BATTLE_DEAD_LIST, c.Skip(1).ToArray());
                // The trailing newline makes the tip match up to its line end, so a longer tip
                // with the same start fails.
                game.Shows("deadPanel/tip: " + c[0] + "\n");
            }
            // a result two seconds after the last one still shows its own three seconds
            System.Threading.Thread.Sleep(2000);
            game.Push(CMD.RECEIVE_BATTLE_DEAD_LIST, 0, 1, 0);
            game.Shows("deadPanel/tip: 昨夜是平安夜\n");
            // At this point it is 1.5 s after this push, inside its three seconds, but 3.5 s (2000
            // + 1500 ms) after the case before. The panel must still be shown.
            System.Threading.Thread.Sleep(1500);
            Assert.True(GameFixture.Active(() => Room().deadPanel.gameObject));
        }

        [Fact]
        public void VoteTalliesAndOnlyVotersGetCandidates()
        {
            Play(1);
            Time(1, 0);
            game.Push(CMD.RECEIVE_BATTLE_VOTE, (short)BattleActionType.POLICE_VOTE, (int)ActionStatus.START, 2, 2, 3, 2, 4, 5);
            game.Shows("descText: 开始警长投票");
            Assert.Equal("", Targets());

            // Five voter and target pairs: 1→5, 2→4, 3→5, 6→0, 7→0. Target 0 marks an abstainer,
            // which gives "5<1,3 4<2 0<6,7".
            game.Push(CMD.RECEIVE_VOTE_RESULT, (short)BattleActionType.POLICE_VOTE, 5, 1, 5, 2, 4, 3, 5, 6, 0, 7, 0);

            Assert.True(game.Until(() => VoteRows() == "5<1,3 4<2 0<6,7", 3000), VoteRows());
        }

        [Fact]
        public void BadgeGoesOnlyToTheElectedSeatAndCanBeTornOrHandedOn()
        {
            Play(1);
            Time(1, 0);
            // Lists the seats whose badge image is active, joined by commas; "" means none.
            Func<string> badges = () => string.Join(",", Seats().Where(s => s.exileRanImage.gameObject.activeSelf).Select(s => s.SeatData.No));
            game.Push(CMD.RECEIVE_RAN_RESULT, 7);
            Assert.True(game.Until(() => badges() == "7", 3000), badges());

            game.Push(CMD.RECEIVE_BATTLE_ACTION, (short)BattleActionType.TRANSFER_POLICE, (int)ActionStatus.START);
            game.Shows("descText: 请移交警徽");
            // Picking seat 9 hands the badge on, while LeftClick sends seat 0 instead.
            game.Act("call UISeatItem[9].ItemClick");
            Assert.Equal("TRANSFER_POLICE,9", Action());
            game.Act("call UICommonActionPanel.LeftClick");
            Assert.Equal("TRANSFER_POLICE,0", Action());

            // A result of -1 is expected to clear the badge from every seat.
            game.Push(CMD.RECEIVE_RAN_RESULT, -1);
            Assert.True(game.Until(() => badges() == "", 3000), badges());
        }

        [Fact]
        public void ChecksThatSendNothingButToast()
        {
            // Seat 0 means watching, so asking for my role only toasts.
            EnterRoom(0);
            game.Act("call UIRoomBattlePanel.ShowMyRoleClick");
            game.Toast("观战中，暂无身份");

            // 10 coins: too few for a role (30) or a delay card (29) without one in the bag
            game.Push(CMD.RECEIVE_PLAYER_UPDATE, GameFixture.Me(CMD.RECEIVE_PLAYER_UPDATE, coins: 10));
            // Waits for the update to land, so the offer below is judged against 10 coins.
            Assert.True(game.Until(() => GameDataManager.GetInstance().CurrentPlayer.DiamondCount == 10, 3000));
            game.Push(CMD.RECEIVE_BATTLE_IDENTITY_ROB, 1, (int)RoleType.WITCH);
            game.Shows("identityName: 女巫");
            game.Act("call IdentityItem.ItemClick");
            game.Toast("网杀币不足，请充值");
            game.Act("call UIRoomBattlePanel.CardDelayBtnClick");
            // Each wait lasts 300 ms, and a null means the frame was never sent.
            Assert.Null(game.Server.WaitFor(CMD.DO_IDENTITY_ROB, 300));
            Assert.Null(game.Server.WaitFor(CMD.USE_TIME_CARD, 300));
            game.Act("call UIPayPanel.CloseClick");
        }
    }
}
