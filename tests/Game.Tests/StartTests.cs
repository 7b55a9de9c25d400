/*
 * Checks, against the fixture's fake server, that a connected game keeps sending heartbeats and
 * that a dropped connection reconnects and logs in again with its token. It also checks that
 * reloading the splash scene leaves a single GameApplication root and keeps timers running, and
 * that Escape closes the open panel.
 */
using System.Linq;
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The connection's upkeep after the boot (job S1, which the fixture waits for), and the back key.</summary>
    [Collection("Game")]
    public class StartTests
    {
        private readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void ConnectionSendsHeartbeats()
        {
            // Earlier frames are cleared so that only a heartbeat sent after this point can
            // satisfy the ten-second wait.
            game.Server.ClearFrames();
            Assert.NotNull(game.Server.WaitFor(CMD.HEART_BEAT, 10000));
        }

        [Fact]
        public void DroppedConnectionComesBackAndLogsInAgainWithTheToken()
        {
            game.LogInToHome();

            game.Server.Disconnect();

            // The login body is read in field order: the login type, then the token, then a string
            // this test skips, then an int expected to be 2.
            ByteBuffer login = GameFixture.Body(game.Server.WaitFor(CMD.LOGIN, 20000));
            Assert.Equal((int)LoginType.TOKEN, login.ReadInt());
            Assert.Equal("tok-2", login.ReadString());
            login.ReadString();
            Assert.Equal(2, login.ReadInt());
        }

        [Fact]
        public void EscapeClosesTheCurrentPanel()
        {
            // the splash scene loaded again: its copy of the application goes, and the timers stay
            int ticks = 0;
            // A timer keyed StartTests counts ticks. It is stopped by the same key at the end, so
            // it does not keep firing in later tests that share the fixture.
            GameTimer.Execute("StartTests", 10, time => ticks++);
            game.Act("load Splash");
            Assert.Single(UnityPlayer.Call(() => UnityPlayer.Roots.Where(r => r.name == "GameApplication").ToList()));
            game.Act("load Login");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Login", 5000));
            game.Act("call UserAgreementPanel.OpenClick");
            Assert.True(UnityPlayer.Call(() => GameObject.Find("UserAgreementPanel") != null));

            game.Act("key Escape");

            Assert.True(game.Until(() => GameObject.Find("UserAgreementPanel") == null, 2000));
            // Ticks are sampled only after the panel has closed, so the wait passes only if the
            // timer still fires after both scene loads.
            int before = ticks;
            Assert.True(game.Until(() => ticks > before, 3000), "the timer stopped");
            GameTimer.StopTimerByKey("StartTests");
        }
    }
}
