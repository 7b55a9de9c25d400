extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MELVANIA.Net;
using server::GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game once, as the start does (same scene table), against an in-process server stand-in on a
    /// free loopback port, and waits until the boot has reached the Login scene.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public const short RESPONSE = (short)ProtocolType.SERVER_RESPONE;
        public const short PUSH = (short)ProtocolType.SERVER_PUSH;

        public readonly Server Server = new Server(0, 0);

        public GameFixture()
        {
            string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
            Server.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Server.HttpPort);
            GameConstant.Server.IP = "127.0.0.1";
            GameConstant.Server.PORT = Server.Port;

            SceneTable.Register();
            Thread player = new Thread(() =>
            {
                UnityPlayer.Start();
                UnityPlayer.Run();
            });
            player.IsBackground = true;
            player.Start();
            Assert.True(Until(() => Commands.Show().StartsWith("scene Login"), 20000), "the boot did not reach Login");
        }

        /// <summary>The body of a frame that the game sent, to be read field by field.</summary>
        public static ByteBuffer Body(Frame frame)
        {
            ByteBuffer body = ByteBuffer.Allocate(frame.Body.Length);
            body.WriteBytes(frame.Body);
            return body;
        }

        /// <summary>My player (p1, short id 100123) as 1000, 1001 and 2002 carry it; 2002 has no amount paid.</summary>
        public static object[] Me(int cmd, string name = "狼王", int level = 3, int coins = 50, double paid = 6.0)
        {
            List<object> fields = new List<object> { "p1", "100123", name, (short)1, 10L, 20L, 30L, level, coins, "" };
            if (cmd != CMD.RECEIVE_PLAYER_UPDATE)
            {
                fields.Add(paid);
            }
            fields.Add(1);
            return fields.ToArray();
        }

        /// <summary>The login reply (1000) that takes me to Home: code and status 1, a new token, no guide done.</summary>
        public static object[] LoggedIn(double paid = 6.0)
        {
            return new object[] { 1, 1, "tok-2", 0 }.Concat(Me(CMD.LOGIN, paid: paid)).Concat(new object[] { 2 }).ToArray();
        }

        /// <summary>
        /// Logs in with a saved token from the Login scene (job L3) and waits for the Home scene. The frames that the
        /// game sent before are forgotten, so that each test reads its own.
        /// </summary>
        public void LogInToHome(double paid = 6.0)
        {
            Act("load Login");
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Login", 5000));
            Server.ClearFrames();
            UnityPlayer.Call(() => PlayerPrefs.SetString("login_token_key", "tok-1"));
            Act("call UILoginPanel.StartLogin");
            Assert.NotNull(Server.WaitFor(CMD.LOGIN, 5000));
            Reply(CMD.LOGIN, LoggedIn(paid));
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
        }

        /// <summary>Logs in and joins the new players' area (job H2); the server pushes the room list (2100) given first.</summary>
        public void JoinArea(params object[] roomList)
        {
            LogInToHome();
            Act("call UIGameAreaPanel.NewAreaClick");
            Assert.Equal((int)ServiceAreaType.MENG_XIN, Body(Server.WaitFor(CMD.JOIN_SERVICE_AREA, 5000)).ReadInt());
            if (roomList.Length > 0)
            {
                Push(CMD.RECEIVE_ROOM_LIST, roomList);
            }
            Reply(CMD.JOIN_SERVICE_AREA, 1);
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "RoomList", 5000));
        }

        /// <summary>
        /// A room (type 12人预女猎守局) as 1200, 1208 and 2110 carry it, in area s1: its players as id and name pairs, each
        /// seat's player id ("" for none) with 2110's role, the day and night, and my seat (0: watching).
        /// </summary>
        public static object[] Room(int cmd, int no, string name, int status, short pattern, string[] players, string[] seats, int mySeat)
        {
            List<object> fields = new List<object> { no, (short)0, name, "s1", 1, players.Length / 2, 0, 0, status,
                (int)RoomType.ROOM_TYPE_12_1, pattern, players.Length / 2 };
            for (int i = 0; i < players.Length; i += 2)
            {
                fields.AddRange(new object[] { players[i], players[i + 1], (short)1, "" });
            }
            fields.Add(seats.Length);
            for (int i = 0; i < seats.Length; i++)
            {
                fields.AddRange(new object[] { i + 1, seats[i] == "" ? 0 : 1, (short)0, seats[i] });
                if (cmd == CMD.RECEIVE_OFFLINE_ROOM)
                {
                    fields.Add(0);
                }
            }
            fields.AddRange(new object[] { 0, 0, mySeat });
            return fields.ToArray();
        }

        /// <summary>
        /// The success reply to cmd with that room (1200, 1208), or for the joins (1201, 1204-1206), whose replies carry
        /// none, the room's push (2110) and then success; then waits for the Room scene, loaded.
        /// </summary>
        public void AcceptRoom(int cmd, object[] room)
        {
            if (cmd == CMD.CREATE_ROOM || cmd == CMD.JOIN_CALL_UP_ROOM)
            {
                Reply(cmd, new object[] { 1 }.Concat(room).ToArray());
            }
            else
            {
                Push(CMD.RECEIVE_OFFLINE_ROOM, room);
                Reply(cmd, 1);
            }
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Room"
                && !UnityPlayer.Roots.Any(r => r.name.Contains("UILoadingScene")), 5000));
            Assert.Equal(room[0], UnityPlayer.Call(() => GameDataManager.GetInstance().CurrentRoom.No));
        }

        /// <summary>Joins the area and creates a room (job R6) that the 1200 reply fills in.</summary>
        public void CreateRoom(object[] room)
        {
            JoinArea();
            Act("call UIRoomListPanel.ClickCreateRoom");
            Act("call UIRoomListPanel.EnsureCreateRoom");
            Assert.NotNull(Server.WaitFor(CMD.CREATE_ROOM, 5000));
            AcceptRoom(CMD.CREATE_ROOM, room);
        }

        /// <summary>A push (type 3) from the server.</summary>
        public void Push(int cmd, params object[] fields)
        {
            Server.Send(PUSH, cmd, fields);
        }

        /// <summary>A reply (type 2) from the server.</summary>
        public void Reply(int cmd, params object[] fields)
        {
            Server.Send(RESPONSE, cmd, fields);
        }

        /// <summary>Waits until the screen shows each of the texts.</summary>
        public void Shows(params string[] texts)
        {
            foreach (string text in texts)
            {
                Assert.True(Until(() => Commands.Show().Contains(text), 3000), text + " not in\n" + Act("show"));
            }
        }

        /// <summary>Waits until a toast shows the text.</summary>
        public void Toast(string text)
        {
            Shows("UIToast(Clone)/Text: " + text);
        }

        /// <summary>The component that `call Type.Method` acts on.</summary>
        public static T Find<T>() where T : MonoBehaviour
        {
            return UnityPlayer.Call(() => (T)Commands.Find(typeof(T).Name));
        }

        /// <summary>Whether the object is there and active in the scene.</summary>
        public static bool Active(Func<GameObject> find)
        {
            return UnityPlayer.Call(() =>
            {
                GameObject found = find();
                return found != null && found.activeInHierarchy;
            });
        }

        /// <summary>One typed command of the start, run between frames.</summary>
        public string Act(string command)
        {
            string printed = UnityPlayer.Call(() => Commands.Run(command));
            // A scene load takes effect at the start of the next frame: wait for it, so that the scene seen is the one asked for.
            if (command.StartsWith("load "))
            {
                int frame = UnityPlayer.Call(() => Time.frameCount);
                Until(() => Time.frameCount > frame, 2000);
            }
            return printed;
        }

        /// <summary>Checks the condition between frames until it holds or the time is up.</summary>
        public bool Until(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (UnityPlayer.Call(condition))
                {
                    return true;
                }
                Thread.Sleep(50);
            }
            return false;
        }

        public void Dispose()
        {
            UnityPlayer.Post(Application.Quit);
            Server.Stop();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
