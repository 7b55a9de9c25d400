/*
 * Tests the room list reached from Home by joining an area. EnterRoomList puts the rows built by
 * Room into the join reply. RoomNumbers reads the list back as room numbers from the text dump of
 * game.Act("show"). Later pushes add, replace, remove or swap out rooms, and each check waits
 * until the shown order matches. Join, quick-join, create and call-up requests are decoded field
 * by field. A successful request is answered with game.AcceptRoom and a room from MyRoom, while a
 * refusal is toasted and keeps the RoomList scene.
 */
using System.Collections.Generic;
using System.Linq;
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The RoomList scene (jobs R1 to R9), reached through an area click on Home.</summary>
    [Collection("Game")]
    public class RoomListTests
    {
        /// <summary>
        /// A single open room 7, used by tests that only need a non-empty list to get onto the
        /// screen.
        /// </summary>
        private static readonly object[] Newbie = Room(7, false, "新手房", 2, 1, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6);

        private readonly GameFixture game;

        public RoomListTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>A room of the list push (2100 and 2101 layout) in area s1.</summary>
        private static object[] Room(int no, bool pwd, string name, int man, int woman, int watch, BattleStatus status, RoomType type)
        {
            // The fields in order are: number, a short 1 or 0 for the password flag, name, area id
            // s1, an int 1, man, woman and watcher counts, status and type as ints, and a trailing
            // short 0. That makes 11 values per room.
            return new object[] { no, (short)(pwd ? 1 : 0), name, "s1", 1, man, woman, watch, (int)status, (int)type, (short)0 };
        }

        /// <summary>The room that the server answers cmd with: me (p1) alone on seat 1.</summary>
        private static object[] MyRoom(int cmd, int no, string name)
        {
            // cmd is passed to GameFixture.Room as the layout to build. Some answers use
            // RECEIVE_OFFLINE_ROOM and others use the request's own command.
            return GameFixture.Room(cmd, no, name, 0, 0, new[] { "p1", "狼王" }, new[] { "p1" }, 1);
        }

        /// <summary>Joins the area, whose room list the server pushes with the reply.</summary>
        private void EnterRoomList(params object[][] rooms)
        {
            // The reply body is the room count followed by every row's fields, flattened in order.
            // Two rooms give 1 + 2 × 11 = 23 values. The wait needs at least one shown number, so
            // calling this with no rooms fails.
            game.JoinArea(new object[] { rooms.Length }.Concat(rooms.SelectMany(r => r)).ToArray());
            Assert.True(game.Until(() => RoomNumbers().Count > 0, 5000));
        }

        /// <summary>The room numbers the list shows, top to bottom.</summary>
        private List<string> RoomNumbers()
        {
            // Keeps the dump lines of list items and takes the text after the first ": ", so a
            // line ending roomNum: 007 gives "007".
            return game.Act("show").Split('\n').Where(l => l.Contains("roomItem(Clone)/roomNum: "))
                .Select(l => l.Substring(l.IndexOf(": ") + 2)).ToList();
        }

        private static bool Active(string path)
        {
            return GameFixture.Active(() => GameObject.Find(path));
        }

        [Fact]
        public void ListShowsThePushedRoomsAndRedrawsOnUpdateAndRemoval()
        {
            EnterRoomList(Room(7, false, "新手房", 2, 1, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6),
                Room(12, false, "老手房", 3, 3, 1, BattleStatus.UN_READY, RoomType.ROOM_TYPE_12_1));
            // Numbers are zero-padded to three digits, and the list is not in push order. Room 12
            // with 7 people comes before room 7 with 3.
            Assert.Equal(new[] { "012", "007" }, RoomNumbers());
            string screen = game.Act("show");
            Assert.Contains("roomItem(Clone)/roomName: 新手房", screen);
            Assert.Contains("roomItem(Clone)/boyNum: 3", screen);

            // A RECEIVE_ROOM_ITEM for an unlisted number adds a row. One for a listed number
            // replaces that row instead of adding a duplicate. The order is recomputed both times:
            // room 9 with 10 people comes first, then room 7 with 12 people takes the top.
            game.Push(CMD.RECEIVE_ROOM_ITEM, Room(9, false, "新来的", 5, 5, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_9));
            Assert.True(game.Until(() => RoomNumbers().SequenceEqual(new[] { "009", "012", "007" }), 3000));
            game.Push(CMD.RECEIVE_ROOM_ITEM, Room(7, false, "新手房", 6, 6, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6));
            Assert.True(game.Until(() => RoomNumbers().SequenceEqual(new[] { "007", "009", "012" }), 3000));
            game.Push(CMD.RECEIVE_ROOM_DESTROY, 9);
            Assert.True(game.Until(() => RoomNumbers().SequenceEqual(new[] { "007", "012" }), 3000));
            // RECEIVE_ROOM_LIST replaces the whole list rather than merging into it, so rooms 7
            // and 12 disappear.
            game.Push(CMD.RECEIVE_ROOM_LIST, new object[] { 1 }.Concat(Room(5, false, "新列表", 1, 0, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6)).ToArray());
            Assert.True(game.Until(() => RoomNumbers().SequenceEqual(new[] { "005" }), 3000));
            game.Push(CMD.RECEIVE_ROOM_DESTROY, 5);
            Assert.True(game.Until(() => RoomNumbers().Count == 0, 3000));
        }

        [Fact]
        public void ListIsSortedByStatusThenPeopleThenNumber()
        {
            EnterRoomList(Room(1, false, "a", 1, 0, 0, BattleStatus.ING, RoomType.ROOM_TYPE_6),
                Room(5, false, "b", 1, 1, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6),
                Room(3, false, "c", 1, 0, 1, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6),
                Room(4, false, "d", 3, 0, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6),
                Room(2, false, "e", 6, 0, 0, BattleStatus.READY, RoomType.ROOM_TYPE_6));

            // Status orders UN_READY before READY before ING. Room 4 with 3 people leads. Rooms 3
            // and 5 tie at 2 people each because watchers count, and the lower number goes first.
            // READY room 2 and running room 1 follow.
            Assert.Equal(new[] { "004", "003", "005", "002", "001" }, RoomNumbers());
        }

        [Fact]
        public void TypeFilterShowsOnlyThatTypeAndWatchShowsRunningGames()
        {
            EnterRoomList(Room(7, false, "六人", 2, 1, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6),
                Room(8, false, "九人", 2, 2, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_9),
                Room(5, false, "开局", 4, 2, 0, BattleStatus.ING, RoomType.ROOM_TYPE_9));

            // Type 3 keeps only the two ROOM_TYPE_9 rooms, including the running one. Type 7 shows
            // only running games. Type 0 shows all rooms, with the running room 5 last.
            game.Act("set UIRoomListPanel.setRoomsType 3");
            game.Act("call UIRoomListPanel.ChoiceType");
            Assert.Equal(new[] { "008", "005" }, RoomNumbers());
            game.Act("set UIRoomListPanel.setRoomsType 7");
            game.Act("call UIRoomListPanel.ChoiceType");
            Assert.Equal(new[] { "005" }, RoomNumbers());
            game.Act("set UIRoomListPanel.setRoomsType 0");
            game.Act("call UIRoomListPanel.ChoiceType");
            Assert.Equal(new[] { "008", "007", "005" }, RoomNumbers());
        }

        [Fact]
        public void LockedRoomFromTheListAsksThePasswordAndJoins()
        {
            EnterRoomList(Room(12, true, "密码房", 6, 6, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_12_1),
                Room(7, false, "新手房", 2, 1, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_6));

            // The locked room 12 sorts first, with 12 people against 3. Clicking an item opens the
            // password panel, and nothing is sent until the password is entered.
            game.Act("click UIRoomListPanel/listview/roomItem(Clone)");
            Assert.True(Active("UIRoomListPanel/uiInputPasswordPanel"));
            game.Act("set UIInputPasswordPanel.passwordInput 1234");
            game.Act("call UIRoomListPanel.EnterPasswordClick");

            // The body is the room number as an int, then the password string.
            ByteBuffer join = GameFixture.Body(game.Server.WaitFor(CMD.JOIN_ROOM, 5000));
            Assert.Equal(12, join.ReadInt());
            Assert.Equal("1234", join.ReadString());
            game.AcceptRoom(CMD.JOIN_ROOM, MyRoom(CMD.RECEIVE_OFFLINE_ROOM, 12, "密码房"));
        }

        [Fact]
        public void FindRoomByNumberJoinsTheListedRoom()
        {
            EnterRoomList(Newbie);

            game.Act("call UIRoomListPanel.FindRoomCkick");
            game.Act("set UIFindRoomPanel.inputRoomNo 7");
            game.Act("call UIFindRoomPanel.EnsureClick");

            ByteBuffer join = GameFixture.Body(game.Server.WaitFor(CMD.JOIN_ROOM, 5000));
            Assert.Equal(7, join.ReadInt());
            // An unlocked room found by number sends an empty password. The find panel is already
            // closed before any reply arrives.
            Assert.Equal("", join.ReadString());
            Assert.False(Active("UIRoomListPanel/findRoomPanel"));
            game.Reply(CMD.JOIN_ROOM, -1, "房间已满");
            game.Toast("房间已满");
            Assert.Equal("RoomList", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void FindRoomChecksTheNumberAgainstTheLoadedList()
        {
            EnterRoomList(Room(12, true, "密码房", 6, 6, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_12_1));
            game.Act("call UIRoomListPanel.FindRoomCkick");

            // Find checks the number against the loaded list, not the server. Room 12 is locked,
            // so the password panel opens. Once 12 is destroyed, the same number toasts a
            // not-found message and sends no JOIN_ROOM.
            game.Act("call UIFindRoomPanel.EnsureClick");
            game.Toast("请输入房间号");
            game.Act("set UIFindRoomPanel.inputRoomNo 12");
            game.Act("call UIFindRoomPanel.EnsureClick");
            Assert.True(Active("UIRoomListPanel/uiInputPasswordPanel"));
            game.Act("call UIInputPasswordPanel.CloseClick");
            Assert.False(Active("UIRoomListPanel/uiInputPasswordPanel"));

            // a number not in the list, here the last room once it is gone, is not found
            game.Push(CMD.RECEIVE_ROOM_DESTROY, 12);
            Assert.True(game.Until(() => RoomNumbers().Count == 0, 3000));
            game.Act("set UIFindRoomPanel.inputRoomNo 12");
            game.Act("call UIFindRoomPanel.EnsureClick");
            game.Toast("未查询到该房间");
            Assert.Null(game.Server.WaitFor(CMD.JOIN_ROOM, 500));
        }

        [Fact]
        public void QuickJoinSendsTheChosenTypeAndEntersTheRoom()
        {
            EnterRoomList(Newbie);

            game.Act("set UIRoomListPanel.setRoomsType 3");
            game.Act("call UIRoomListPanel.QuickJoinRoomClick");

            // Quick join sends the list's current type value as it is, 3 here.
            Assert.Equal(3, GameFixture.Body(game.Server.WaitFor(CMD.QUICK_JOIN_ROOM, 5000)).ReadInt());
            game.AcceptRoom(CMD.QUICK_JOIN_ROOM, MyRoom(CMD.RECEIVE_OFFLINE_ROOM, 8, "九人"));
        }

        [Fact]
        public void QuickJoinFromWatchAsksAnyTypeAndToastsARefusal()
        {
            EnterRoomList(Room(7, false, "新手房", 2, 1, 0, BattleStatus.ING, RoomType.ROOM_TYPE_6));

            game.Act("set UIRoomListPanel.setRoomsType 7");
            game.Act("call UIRoomListPanel.QuickJoinRoomClick");

            // Under the watch filter 7, the request asks for type 0.
            Assert.Equal(0, GameFixture.Body(game.Server.WaitFor(CMD.QUICK_JOIN_ROOM, 5000)).ReadInt());
            game.Reply(CMD.QUICK_JOIN_ROOM, -1, "暂无空闲房间");
            game.Toast("暂无空闲房间");
            Assert.Equal("RoomList", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CreateRoomSendsTheFormAndEntersTheNewRoom()
        {
            EnterRoomList(Newbie);

            game.Act("call UIRoomListPanel.ClickCreateRoom");
            Assert.True(Active("UIRoomListPanel/creatRoomPanel"));
            game.Act("set UICreatRoomPanel.choiceType 1");
            game.Act("call UICreatRoomPanel.ChoiceType");
            game.Act("set UICreatRoomPanel.roomName 我的房");
            game.Act("set UICreatRoomPanel.roomPwd 88");
            game.Act("call UIRoomListPanel.EnsureCreateRoom");

            ByteBuffer create = GameFixture.Body(game.Server.WaitFor(CMD.CREATE_ROOM, 5000));
            // The body is a short password flag, the password, the name, then the type. choiceType
            // 1 maps to ROOM_TYPE_6.
            Assert.Equal(1, create.ReadShort());
            Assert.Equal("88", create.ReadString());
            Assert.Equal("我的房", create.ReadString());
            Assert.Equal((int)RoomType.ROOM_TYPE_6, create.ReadInt());
            // Here the answer room is built in the CREATE_ROOM layout itself.
            game.AcceptRoom(CMD.CREATE_ROOM, MyRoom(CMD.CREATE_ROOM, 21, "我的房"));
        }

        [Fact]
        public void CreateRoomWithBlankFieldsSendsTheTypeNameAndNoPassword()
        {
            EnterRoomList(Newbie);

            game.Act("call UIRoomListPanel.ClickCreateRoom");
            game.Act("set UICreatRoomPanel.choiceType 3");
            game.Act("call UIRoomListPanel.EnsureCreateRoom");

            ByteBuffer create = GameFixture.Body(game.Server.WaitFor(CMD.CREATE_ROOM, 5000));
            // With no password the flag is 0 and no password string is written, so the next string
            // read is the name. The name defaults to the type's label, and choiceType 3 maps to
            // ROOM_TYPE_9.
            Assert.Equal(0, create.ReadShort());
            Assert.Equal("9人欢乐场", create.ReadString());
            Assert.Equal((int)RoomType.ROOM_TYPE_9, create.ReadInt());
            game.Act("call UICreatRoomPanel.CancelClick");
            Assert.False(Active("UIRoomListPanel/creatRoomPanel"));
        }

        [Fact]
        public void BackLeavesTheAreaForHome()
        {
            EnterRoomList(Newbie);

            game.Act("call UIRoomListPanel.BackClick");

            // Going back asks the server to leave the area. A status-1 reply returns to Home, and
            // the stored room list becomes null.
            Assert.NotNull(game.Server.WaitFor(CMD.EXIT_SERVICE_AREA, 5000));
            game.Reply(CMD.EXIT_SERVICE_AREA, 1);
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
            Assert.Null(UnityPlayer.Call(() => GameDataManager.GetInstance().RoomList));
        }

        [Fact]
        public void CallUpShowsACountdownAndJoinsTheRoom()
        {
            EnterRoomList(Newbie);

            // The push is the area id, an int, the room number, the type and the caller's name.
            // Area s1 matches the area joined, so a panel appears with a 30 s countdown.
            game.Push(CMD.RECEIVE_CALL_UP, "s1", 1, 7, (int)RoomType.ROOM_TYPE_6, "小白");
            Assert.True(game.Until(() => game.Act("show").Contains("Canvas/UICallUpPanel(Clone)/subTitle: 30s"), 3000));
            string screen = game.Act("show");
            Assert.Contains("玩家【小白】发布召集令\n快来007号房间一起玩吧", screen);
            Assert.Contains("Canvas/UICallUpPanel(Clone)/roomTypeText: 6人无脑快速局", screen);
            // Waiting for 29s shows that the countdown ticks down rather than staying at its
            // start.
            Assert.True(game.Until(() => game.Act("show").Contains("Canvas/UICallUpPanel(Clone)/subTitle: 29s"), 3000));

            game.Act("call UICallUpPanel.JoinCallUpRoomClick");

            ByteBuffer join = GameFixture.Body(game.Server.WaitFor(CMD.JOIN_CALL_UP_ROOM, 5000));
            // The request sends the push's second field, 1, and then the room number 7.
            Assert.Equal(1, join.ReadInt());
            Assert.Equal(7, join.ReadInt());
            game.AcceptRoom(CMD.JOIN_CALL_UP_ROOM, MyRoom(CMD.JOIN_CALL_UP_ROOM, 7, "新手房"));
        }

        [Fact]
        public void CallUpFromAnotherAreaOrWithoutANameIsIgnored()
        {
            EnterRoomList(Newbie);

            // A call-up for area s2 and one with an empty name are both dropped. Room 9 is pushed
            // after them, and its row appearing marks when the check runs.
            game.Push(CMD.RECEIVE_CALL_UP, "s2", 2, 8, (int)RoomType.ROOM_TYPE_6, "小白");
            game.Push(CMD.RECEIVE_CALL_UP, "s1", 1, 9, (int)RoomType.ROOM_TYPE_6, "");
            game.Push(CMD.RECEIVE_ROOM_ITEM, Room(9, false, "新来的", 5, 5, 0, BattleStatus.UN_READY, RoomType.ROOM_TYPE_9));
            Assert.True(game.Until(() => RoomNumbers().Count == 2, 3000));

            Assert.DoesNotContain("UICallUpPanel", game.Act("show"));
        }

        [Fact]
        public void HelpOpensTheGuide()
        {
            EnterRoomList(Newbie);

            game.Act("call UIRoomListPanel.HelpClick");

            // Help switches to the guide scene rather than opening a panel.
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "NewStrategy", 3000));
        }
    }
}
