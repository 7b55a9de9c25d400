extern alias server;
using System.Linq;
using gcloud_voice;
using MELVANIA.Net;
using server::GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Room scene before and around the game (jobs B1-B5, B15-B17, B21), in a room of several players.</summary>
    [Collection("Game")]
    public class RoomTests
    {
        private readonly GameFixture game;

        public RoomTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Logs in, joins the new-player area and creates a room; the 1200 reply (JOBS.md Example B) seats me (p1) at 1,
        /// 小红 (p2) at 2 and 小明 (p3) at 3, with 观众 (p4) watching. The room's status and pattern are given.
        /// </summary>
        private void EnterRoom(int status = 0, short pattern = 0, int mySeat = 1)
        {
            game.LogInToHome();
            game.Act("call UIGameAreaPanel.NewAreaClick");
            Assert.NotNull(game.Server.WaitFor(CMD.JOIN_SERVICE_AREA, 5000));
            game.Server.Send((short)ProtocolType.SERVER_RESPONE, CMD.JOIN_SERVICE_AREA, 1);
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "RoomList", 5000));
            game.Act("call UIRoomListPanel.ClickCreateRoom");
            game.Act("call UIRoomListPanel.EnsureCreateRoom");
            Assert.NotNull(game.Server.WaitFor(CMD.CREATE_ROOM, 5000));
            var fields = new System.Collections.Generic.List<object> { 1, 12, (short)0, "房间", "s1", 1, 2, 1, 1, status, 5, pattern,
                4, "p1", "狼王", (short)1, "", "p2", "小红", (short)0, "", "p3", "小明", (short)1, "", "p4", "观众", (short)1, "", 12 };
            string[] seated = { "p1", "p2", "p3" };
            for (int no = 1; no <= 12; no++)
            {
                string id = mySeat == no ? "p1" : no > 1 && no <= 3 ? seated[no - 1] : "";
                fields.AddRange(new object[] { no, id == "" ? 0 : 1, (short)0, id });
            }
            fields.AddRange(new object[] { 0, 0, mySeat });
            game.Server.Send((short)ProtocolType.SERVER_RESPONE, CMD.CREATE_ROOM, fields.ToArray());
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Room", 5000));
        }

        [Fact]
        public void EnteringTheRoomShowsSeatsTitleSpectatorsAndJoinsVoice()
        {
            EnterRoom();

            string screen = game.Act("show");
            Assert.Contains("titleText: 012", screen);
            string[] seats = screen.Split('\n').Where(l => l.Contains("seatItem(Clone)/nameText")).ToArray();
            Assert.Equal(12, seats.Length);
            Assert.EndsWith("狼王", seats[0]);
            Assert.EndsWith("小红", seats[1]);
            Assert.EndsWith("空位", seats[11]);
            Assert.True(game.Until(() => GCloudVoice.GetEngine().GetSpeakerState() == 1, 3000), "voice joined, speaker on");
            game.Act("call UIRoomBattlePanel.WatchBtnClick");
            Assert.Contains("treeItem(Clone)/playerNickName: 观众", game.Act("show"));
        }
    }
}
