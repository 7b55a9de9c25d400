/*
 * Exercises the Login scene. Each test replaces PlayerPrefs with a chosen set of keys and reloads
 * the scene through OpenLogin, then drives the login panel by text commands. It checks the
 * VERIFICATION, LOGIN and COMPLETION request bodies field by field, in the order they were
 * written. A reply built with GameFixture.LoggedIn moves the game to Home, and saved keys are then
 * read back through Pref. Work on PlayerPrefs and scene objects goes through UnityPlayer.Call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Login scene's jobs (L1 to L7) and the login replies' other branches.</summary>
    [Collection("Game")]
    public class LoginTests
    {
        private readonly GameFixture game;

        public LoginTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>A fresh Login scene after the saved settings are replaced by these (key, value) pairs.</summary>
        private UILoginPanel OpenLogin(params object[] prefs)
        {
            // The prefs array alternates key and value. An int value is saved with SetInt and any
            // other value is cast to string, so every value must be an int or a string. An odd
            // count of items makes prefs[i + 1] run past the end.
            int frame = UnityPlayer.Call(() =>
            {
                // DeleteAll comes first, so keys left by an earlier test cannot change which login
                // view the scene opens on.
                PlayerPrefs.DeleteAll();
                for (int i = 0; i < prefs.Length; i += 2)
                {
                    if (prefs[i + 1] is int)
                    {
                        PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
                    }
                    else
                    {
                        PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
                    }
                }
                // The frame count is taken in the same call that starts the load. Waiting for a
                // later frame gives the load a frame to take effect before the panel is looked up.
                Commands.Run("load Login");
                return Time.frameCount;
            });
            game.Server.ClearFrames();
            Assert.True(game.Until(() => Time.frameCount > frame, 5000));
            return GameFixture.Find<UILoginPanel>();
        }

        private void ReplyLoggedIn(int cmd)
        {
            // The test relies on the switch to Home having happened before it checks the saved
            // keys.
            game.Reply(cmd, GameFixture.LoggedIn());
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
        }

        private static string Pref(string key)
        {
            // Returns null when the key is absent. Otherwise it calls GetString with the int
            // value's text as the default. An int key stored as 2 therefore reads back as "2",
            // because Unity returns the default when the stored type differs, and a string key
            // reads back as itself.
            return UnityPlayer.Call(() => PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, PlayerPrefs.GetInt(key).ToString()) : null);
        }

        [Fact]
        public void L1_SmsCodeRequestSendsThePhoneAndStartsTheResendCountdown()
        {
            OpenLogin();
            game.Act("set UILoginPanel.mobileField 13812345678");
            game.Act("call UILoginPanel.SendVerificationClick");

            Assert.Equal("13812345678", GameFixture.Body(game.Server.WaitFor(CMD.VERIFICATION, 5000)).ReadString());
            game.Reply(CMD.VERIFICATION, 1);
            // The countdown is matched only up to its opening bracket because the remaining
            // seconds change on each tick.
            Assert.True(game.Until(() => Commands.Show().Contains("UILoginPanel/timeText: 重新发送("), 5000));
        }

        [Fact]
        public void L2_PhoneLoginSendsTheMobileTypeAndSavesTheLogin()
        {
            OpenLogin();
            game.Act("set UILoginPanel.mobileField 13812345678");
            game.Act("set UILoginPanel.verificationFiele 4321");
            game.Act("call UILoginPanel.EnterBtnClick");

            // A phone login's body is read in order: the type, the phone, the code, the device id,
            // then a trailing int 1. The buffer is read sequentially, so the reads must follow the
            // order of the writes.
            ByteBuffer login = GameFixture.Body(game.Server.WaitFor(CMD.LOGIN, 5000));
            Assert.Equal((int)LoginType.MOBILE, login.ReadInt());
            Assert.Equal("13812345678", login.ReadString());
            Assert.Equal("4321", login.ReadString());
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, login.ReadString());
            Assert.Equal(1, login.ReadInt());
            ReplyLoggedIn(CMD.LOGIN);
            // The saved token and name come from the LoggedIn reply body.
            Assert.Equal("tok-2", Pref("login_token_key"));
            Assert.Equal("狼王", Pref("login_name_key"));
            Assert.Contains("menuPanel/nickName: 狼王", game.Act("show"));
        }

        [Fact]
        public void L3_StartSendsTheSavedToken()
        {
            // With a saved login type, token and name, the scene opens on the enter-game view
            // showing the saved name instead of the phone form.
            UILoginPanel panel = OpenLogin("login_type_key", (int)LoginType.MOBILE, "login_token_key", "tok-3", "login_name_key", "狼王");
            Assert.True(UnityPlayer.Call(() => panel.gameEnter.activeSelf));
            Assert.Contains("UILoginPanel/nickNameText: 狼王", game.Act("show"));

            game.Act("call UILoginPanel.StartLogin");

            ByteBuffer login = GameFixture.Body(game.Server.WaitFor(CMD.LOGIN, 5000));
            // The saved type is MOBILE, yet StartLogin sends TOKEN followed by the saved token.
            Assert.Equal((int)LoginType.TOKEN, login.ReadInt());
            Assert.Equal("tok-3", login.ReadString());
            ReplyLoggedIn(CMD.LOGIN);
        }

        [Fact]
        public void L4_WeChatSignInSendsTheOpenId()
        {
            OpenLogin();
            // The sign-in result comes through the SHARESDK_USER variable as JSON. It is cleared
            // in finally so it cannot outlast this test even if the act throws.
            Environment.SetEnvironmentVariable("SHARESDK_USER", "{\"openid\":\"wx-1\",\"nickname\":\"阿狼\",\"sex\":1}");
            try
            {
                game.Act("call UILoginPanel.DoWechat");
            }
            finally
            {
                Environment.SetEnvironmentVariable("SHARESDK_USER", null);
            }

            ByteBuffer login = GameFixture.Body(game.Server.WaitFor(CMD.LOGIN, 5000));
            Assert.Equal((int)LoginType.WEIXIN, login.ReadInt());
            Assert.Equal("wx-1", login.ReadString());
            Assert.Equal(SystemInfo.deviceUniqueIdentifier, login.ReadString());
            ReplyLoggedIn(CMD.LOGIN);
        }

        [Fact]
        public void L5_CompletionPopupSendsSexAndNickname()
        {
            // Only a token is saved, which is enough for StartLogin to send a login.
            UILoginPanel panel = OpenLogin("login_token_key", "tok-5");
            game.Act("call UILoginPanel.StartLogin");
            Assert.NotNull(game.Server.WaitFor(CMD.LOGIN, 5000));
            // A reply of (1, 2) opens the completion popup instead of going to Home.
            game.Reply(CMD.LOGIN, 1, 2);
            Assert.True(game.Until(() => panel.completionPanel.gameObject.activeSelf, 5000));

            game.Act("call UICompletionPanel.YesBtnClick");
            // An empty nickname only shows the warning. Nothing reaches the server within the 500
            // ms allowed.
            Assert.Contains("completionPanel/warnText: 请输入昵称...", game.Act("show"));
            Assert.Null(game.Server.WaitFor(CMD.COMPLETION, 500));
            game.Act("set UICompletionPanel.userNickname 阿狼");
            game.Act("set UICompletionPanel.boySexTogger true");
            game.Act("call UICompletionPanel.YesBtnClick");

            ByteBuffer completion = GameFixture.Body(game.Server.WaitFor(CMD.COMPLETION, 5000));
            // The sex is sent first as a short, 1 for the boy toggle, then the nickname.
            Assert.Equal(1, completion.ReadShort());
            Assert.Equal("阿狼", completion.ReadString());
            // Status 0 shows the name-taken warning and leaves the popup filled in, so the same
            // form is sent again without retyping.
            game.Reply(CMD.COMPLETION, 0);
            game.Shows("completionPanel/warnText: emm...昵称已存在，请重新输入");
            game.Act("call UICompletionPanel.YesBtnClick");
            Assert.NotNull(game.Server.WaitFor(CMD.COMPLETION, 5000));
            // The success reply is status 1 followed by the player body that GameFixture.Me builds
            // for COMPLETION.
            game.Reply(CMD.COMPLETION, new object[] { 1 }.Concat(GameFixture.Me(CMD.COMPLETION, "阿狼")).ToArray());
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
            game.Shows("menuPanel/nickName: 阿狼");
        }

        [Fact]
        public void L6_LogoutClearsTheSavedLoginAndShowsTheLoginPanel()
        {
            UILoginPanel panel = OpenLogin("login_type_key", (int)LoginType.WEIXIN, "login_token_key", "tok-6");
            Assert.True(UnityPlayer.Call(() => panel.gameEnter.activeSelf));

            game.Act("call UILoginPanel.Logout");

            // Logout must swap the views and remove both keys outright, since Pref returns null
            // only for absent keys.
            Assert.True(UnityPlayer.Call(() => panel.gameLogin.activeSelf && !panel.gameEnter.activeSelf));
            Assert.Null(Pref("login_token_key"));
            Assert.Null(Pref("login_type_key"));
        }

        [Fact]
        public void L7_AgreementGreysTheStartButtonAndItsPanelOpensAndCloses()
        {
            UILoginPanel panel = OpenLogin();
            game.Act("call UILoginPanel.ChoiceProtocol");
            // ChoiceProtocol toggles: the first call greys the start button and the second call
            // undoes it.
            Assert.True(UnityPlayer.Call(() => panel.startGameGray.activeSelf));
            game.Act("call UILoginPanel.ChoiceProtocol");
            Assert.False(UnityPlayer.Call(() => panel.startGameGray.activeSelf));

            game.Act("call UserAgreementPanel.OpenClick");
            Assert.True(UnityPlayer.Call(() => GameObject.Find("UserAgreementPanel") != null));
            game.Act("call UserAgreementPanel.CloseClick");
            // GameObject.Find only finds active objects, so this holds whether CloseClick destroys
            // the panel or only deactivates it.
            Assert.True(UnityPlayer.Call(() => GameObject.Find("UserAgreementPanel") == null));
        }

        [Fact]
        public void BadInputAndFailedSignInToastAndSendNothing()
        {
            // A token is saved so that the failed QQ sign-in can be shown to clear it.
            OpenLogin("login_token_key", "tok-x");
            game.Act("set UILoginPanel.mobileField 12345");
            game.Act("call UILoginPanel.SendVerificationClick");
            // Three checks run in order: a too-short phone, a valid phone without a code, and an
            // empty phone. Each gives its own toast.
            game.Toast("请输入正确的手机号");

            game.Act("set UILoginPanel.mobileField 13812345678");
            game.Act("call UILoginPanel.EnterBtnClick");
            game.Toast("请输入验证码！");
            game.Act("set UILoginPanel.mobileField");
            game.Act("call UILoginPanel.EnterBtnClick");
            game.Toast("请输入手机号");

            game.Act("call UILoginPanel.DoQQ");
            game.Toast("登录失败");
            Assert.Null(Pref("login_token_key"));

            Assert.Null(game.Server.WaitFor(CMD.VERIFICATION, 500));
            Assert.Null(game.Server.WaitFor(CMD.LOGIN, 500));
        }

        [Fact]
        public void ExpiredLoginAndServerError()
        {
            List<string> errors = new List<string>();
            Application.LogCallback onLog = (message, stack, type) =>
            {
                if (type == LogType.Error || type == LogType.Exception)
                {
                    errors.Add(message);
                }
            };
            // Errors and exceptions that Unity logs are collected for the length of the test. The
            // handler is removed in finally so it does not outlive a failing test.
            UnityPlayer.Call(() => Application.logMessageReceived += onLog);
            try
            {
                UILoginPanel panel = OpenLogin("login_token_key", "tok-7", "login_name_key", "狼王");
                game.Act("call UILoginPanel.StartLogin");
                Assert.NotNull(game.Server.WaitFor(CMD.LOGIN, 5000));
                // Status -1 toasts the message and leaves the panel able to start again, so the
                // second StartLogin below sends another LOGIN.
                game.Reply(CMD.LOGIN, -1, "服务器错误");
                game.Toast("服务器错误");

                game.Act("call UILoginPanel.StartLogin");
                Assert.NotNull(game.Server.WaitFor(CMD.LOGIN, 5000));
                // A reply of (1, 3) toasts the expiry, resets to the login form and removes the
                // saved token.
                game.Reply(CMD.LOGIN, 1, 3);
                game.Toast("登录过期,请重新登录!");
                Assert.True(UnityPlayer.Call(() => panel.gameLogin.activeSelf && !panel.gameEnter.activeSelf));
                Assert.Null(Pref("login_token_key"));
            }
            finally
            {
                UnityPlayer.Call(() => Application.logMessageReceived -= onLog);
            }
            // Checked after the handler is removed: neither failure branch may log an error or
            // exception.
            Assert.Empty(errors);
        }
    }
}
