extern alias server;
using System;
using System.IO;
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
        public readonly Server Server = new Server(0, 0);

        /// <summary>What the screen showed when the boot reached the Login scene.</summary>
        public readonly string BootScreen;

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
            BootScreen = Act("show");
        }

        /// <summary>The body of a frame that the game sent, to be read field by field.</summary>
        public static ByteBuffer Body(Frame frame)
        {
            ByteBuffer body = ByteBuffer.Allocate(frame.Body.Length);
            body.WriteBytes(frame.Body);
            return body;
        }

        /// <summary>Logs in with a saved token from the Login scene (job L3) and waits for the Home scene.</summary>
        public void LogInToHome()
        {
            Act("load Login");
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Login", 5000));
            UnityPlayer.Call(() => PlayerPrefs.SetString("login_token_key", "tok-1"));
            Act("call UILoginPanel.StartLogin");
            Assert.NotNull(Server.WaitFor(CMD.LOGIN, 5000));
            Server.Send((short)ProtocolType.SERVER_RESPONE, CMD.LOGIN, 1, 1, "tok-2", 0, "p1", "100123", "狼王", (short)1,
                10L, 20L, 30L, 3, 50, "", 6.0, 1, 2);
            Assert.True(Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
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
