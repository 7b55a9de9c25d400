/*
 * Drives the Home scene through the GameFixture passed to the constructor. Each test logs in or
 * joins an area, then acts on the UI through text commands given to game.Act. It then checks three
 * kinds of result: the requests game.Server received, decoded with GameFixture.Body; the screen
 * dump, toasts and panels; and the active scene. Server answers are injected in two ways:
 * game.Reply answers a request, and game.Push sends unrequested data. The class is in the xUnit
 * "Game" collection, so it does not run in parallel with the other classes in that collection.
 * Some tests put back what they changed before ending: they close reward pop-ups or toggle a
 * setting back.
 */
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Home scene's jobs H1-H4, H6-H9 and H11-H13, and its input checks.</summary>
    [Collection("Game")]
    public class HomeTests
    {
        private readonly GameFixture game;

        public HomeTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Closes the reward pop-ups, one a frame, so later screens don't hold them.</summary>
        private void CloseAcquirePanels()
        {
            // Each call of the predicate clicks Enter on at most one UIAcquirePanel. It returns
            // true only when none was found, so a stack of panels is cleared one per call. With
            // two rewards open, the first call finds A, clicks it and returns false. The second
            // call does the same for B. The third call finds nothing and returns true. The
            // assertion fails if panels are still being found when the 3000 limit passes.
            Assert.True(game.Until(() =>
            {
                UIAcquirePanel panel = Object.FindObjectOfType<UIAcquirePanel>();
                if (panel != null)
                {
                    panel.EnterClick();
                }
                return panel == null;
            }, 3000));
        }

        /// <summary>The face room 1234, with me on its one seat, that the server answers cmd with.</summary>
        private void AnswerWithRoom(int cmd)
        {
            // The room body is always built in the RECEIVE_OFFLINE_ROOM layout. The cmd argument
            // only selects which request AcceptRoom answers, so the same room serves both the
            // create and the join tests.
            game.AcceptRoom(cmd, GameFixture.Room(CMD.RECEIVE_OFFLINE_ROOM, 1234, "面杀房", 0, 1, new[] { "p1", "狼王" }, new[] { "p1" }, 1));
        }

        [Fact]
        public void HomeStartAsksForTheCdkButtonAndPushesUpdateThePlayer()
        {
            game.LogInToHome();
            // The Home panel's own WHETHER_SHOW_CDK request must reach the server before any reply
            // is injected. Otherwise the replies below could arrive ahead of the request they
            // answer.
            Assert.NotNull(game.Server.WaitFor(CMD.WHETHER_SHOW_CDK, 5000));
            UIHomePanel home = GameFixture.Find<UIHomePanel>();

            // A reply of (1, 1) must turn the CDK button on, and (1, 0) must turn it off again.
            // Checking both directions shows that the second value drives activeSelf, not merely
            // that the button starts in one state.
            game.Reply(CMD.WHETHER_SHOW_CDK, 1, 1);
            Assert.True(game.Until(() => home.CDK.activeSelf, 3000));
            game.Reply(CMD.WHETHER_SHOW_CDK, 1, 0);
            Assert.True(game.Until(() => !home.CDK.activeSelf, 3000));

            // The update carries level 6 and 77 diamonds. The level is drawn with an LV prefix, so
            // 6 is shown as LV6.
            game.Push(CMD.RECEIVE_PLAYER_UPDATE, GameFixture.Me(CMD.RECEIVE_PLAYER_UPDATE, "新名字", 6, 77));
            game.Shows("UIHomePanel/diamondCount: 77");
            string screen = game.Act("show");
            Assert.Contains("nickName: 新名字", screen);
            Assert.Contains("level: LV6", screen);

            // The skin push carries the head id as a string. Both the home avatar and the side
            // menu's avatar must switch to a sprite whose name ends with userhead_ followed by
            // that id.
            game.Push(CMD.RECEIVE_PLAYER_SKIN, "140007");
            Assert.True(game.Until(() => home.userHead.overrideSprite.name.EndsWith("userhead_140007")
                && home.menuPanel.userHead.overrideSprite.name.EndsWith("userhead_140007"), 3000));
        }

        [Fact]
        public void AreaClickJoinsTheAreaAndOpensTheRoomList()
        {
            // JoinArea runs from login through the area click to the room list. The static
            // areaType on the area panel must then be MENG_XIN.
            game.JoinArea();

            Assert.Equal(ServiceAreaType.MENG_XIN, UIGameAreaPanel.areaType);
        }

        [Fact]
        public void CreatingAFaceRoomOpensTheRoomOfThePushedRoom()
        {
            game.LogInToHome();
            // The popup is opened first so that choiceType can be set on it before
            // PostCreatFaceRoom reads it.
            game.Act("call UIHomePanel.CreatFaceRoomClick");
            game.Act("set UICreatFaceRommPanel.choiceType 2");

            game.Act("call UIHomePanel.PostCreatFaceRoom");

            // Here the chosen index 2 goes out as the int 3.
            Assert.Equal(3, GameFixture.Body(game.Server.WaitFor(CMD.CREAT_FACEKILL_ROOM, 5000)).ReadInt());
            AnswerWithRoom(CMD.CREAT_FACEKILL_ROOM);
        }

        [Fact]
        public void JoiningAFaceRoomByNumberOpensTheRoom()
        {
            game.LogInToHome();
            game.Act("call UIHomePanel.FindFaceRoomClick");
            game.Act("set UIFindFaceRoomPanel.inputRoomNo 1234");

            game.Act("call UIFindFaceRoomPanel.EnsureClick");

            // The room number typed in is sent as a string, unlike the int sent by the create
            // request above.
            Assert.Equal("1234", GameFixture.Body(game.Server.WaitFor(CMD.JOIN_FACEKILL_ROOM, 5000)).ReadString());
            AnswerWithRoom(CMD.JOIN_FACEKILL_ROOM);
        }

        [Fact]
        public void RedeemingACdkShowsEachRewardByItsName()
        {
            game.LogInToHome();
            game.Act("call UIMenuPanel.CDKClick True");
            game.Act("set UICDKPanel.cdkInput ABC123");

            game.Act("call UICDKPanel.SubmitBtnClick");

            Assert.Equal("ABC123", GameFixture.Body(game.Server.WaitFor(CMD.GET_CDK_AWARD, 5000)).ReadString());
            // The reply is status 1, a count of 2, then an (id, amount) pair for each reward. Each
            // id is shown by its item name followed by x and the amount, giving one acquire panel
            // per reward.
            game.Reply(CMD.GET_CDK_AWARD, 1, 2, "100002", 5, "999999", 100);
            game.Shows("acquireName: 延时卡x5");
            Assert.Contains("acquireName: 网杀币x100", game.Act("show"));
            // A successful redeem empties the input. The refusal test checks the opposite, that a
            // refused code stays in the field.
            Assert.Equal("", GameFixture.Find<UICDKPanel>().cdkInput.text);
            CloseAcquirePanels();
        }

        [Fact]
        public void AFriendsInviteCodeEarnsCoins()
        {
            game.LogInToHome();
            game.Act("call UIMenuPanel.InviteControleClick True");
            // Waiting for the first invite-code text makes sure the invite panel has drawn before
            // its input popup is opened.
            game.Shows("inviteCodeTexts0: 1");
            game.Act("call UIInvitePanel.InputCodeClick");
            game.Act("set UIInputCodePanel.inputCode 654321");

            game.Act("call UIInputCodePanel.EnsureClick");

            Assert.Equal("654321", GameFixture.Body(game.Server.WaitFor(CMD.SEND_INVITE_CODE, 5000)).ReadString());
            // The reply holds only a success status. The 100 coins shown next are therefore not
            // taken from the reply.
            game.Reply(CMD.SEND_INVITE_CODE, 1);
            game.Shows("acquireName: 网杀币x100");
            // The input popup closes on success. On refusal it stays open, as
            // RefusalsShowTheServersMessageAndKeepTheInput checks.
            Assert.False(GameFixture.Find<UIInputCodePanel>().gameObject.activeSelf);
            CloseAcquirePanels();
        }

        [Fact]
        public void InviteProgressFillsTheAwardsAndAClaimShowsTheReward()
        {
            game.LogInToHome();
            // The push starts with 1003, which the wait expects in CanReceivedCode. The wait makes
            // sure the data is stored before the panel is opened and reads it.
            game.Push(CMD.RECEIVE_INVITE_RESULT, 1003, 1, 1001, 9, 5, 0, 0, 0, 0, 1, 2, 3, 4);
            Assert.True(game.Until(() => GameDataManager.GetInstance().CanReceivedCode == 1003, 3000));

            game.Act("call UIMenuPanel.InviteControleClick True");
            game.Shows("items0/scheduleText: 1/1");
            string screen = game.Act("show");
            Assert.Contains("inviteCodeTexts5: 3", screen);
            Assert.Contains("items2/scheduleText: 5/5", screen);
            // Each row's scheduleText is progress over target. Row 7 shows two lines, 5/30 and
            // 4/10, one per goal.
            Assert.Contains("items7/scheduleText: 5/30\n4/10", screen);
            UIInvitePanel invite = GameFixture.Find<UIInvitePanel>();
            // Row 0 is finished, so its shade is on, while row 1's receive button stays enabled.
            Assert.True(invite.items[0].finishiShade.activeSelf);
            Assert.True(UnityPlayer.Call(() => invite.items[1].receive.GetComponent<UnityEngine.UI.Button>().enabled));
            // the claimable code's own reward, 1003, can be claimed
            Assert.Equal("get", UnityPlayer.Call(() => invite.items[2].receive.GetComponent<UnityEngine.UI.Image>().overrideSprite.name));

            // Reloading Home builds a new invite panel. Comparing against the old instance shows
            // that the reload finished before the panel is reopened from stored data.
            game.Act("load Home");
            Assert.True(game.Until(() => GameFixture.Find<UIInvitePanel>() != invite, 3000));
            game.Act("call UIMenuPanel.InviteControleClick True");
            game.Shows("items0/scheduleText: 1/1");

            // This shorter push, starting with -1, reaches the open panel without a reload, and
            // row 1 is redrawn to 3/3.
            game.Push(CMD.RECEIVE_INVITE_RESULT, -1, 0, 3, 8, 5, 5);
            game.Shows("items1/scheduleText: 3/3");

            // The claim sends the reward id as an int. A success reply then raises an acquire
            // pop-up for that reward.
            game.Act("call UIInvitePanel.PostGetInviteAward 1002");
            Assert.Equal(1002, GameFixture.Body(game.Server.WaitFor(CMD.GET_INVITE_AWARD, 5000)).ReadInt());
            game.Reply(CMD.GET_INVITE_AWARD, 1);
            game.Shows("acquireName: 延时卡x10");
            CloseAcquirePanels();
        }

        [Fact]
        public void SharingTheInviteCodeHandsItToShareSdk()
        {
            game.LogInToHome();
            game.Act("call UIMenuPanel.InviteControleClick True");
            game.Shows("inviteCodeTexts0: 1");

            game.Act("call UIInvitePanel.ShareClick");

            // The share call is checked through the text it left in the on-screen UILog: the
            // WeChat target and the player's id 100123.
            string log = GameFixture.Find<UILog>().content.text;
            Assert.Contains("[ShareSDK] share WeChat", log);
            Assert.Contains("ID：100123", log);
        }

        [Fact]
        public void SettingsToggleTheSoundAndClearTheCache()
        {
            game.LogInToHome();
            game.Act("call UIMenuPanel.SettingClick True");
            Assert.True(game.Until(() => GameFixture.Find<UISettingPanel>().gameObject.activeSelf, 3000));
            // The starting value is read first because AudioOn toggles rather than sets. The
            // expected value after the call is therefore the opposite of before, for both the
            // saved key and the slider.
            int before = UnityPlayer.Call(() => PlayerPrefs.GetInt("login_audio_key"));

            game.Act("call UISettingPanel.AudioOn");

            Assert.Equal(before == 1 ? 0 : 1, UnityPlayer.Call(() => PlayerPrefs.GetInt("login_audio_key")));
            Assert.Equal(before == 1 ? 0f : 1f, GameFixture.Find<UISettingPanel>().audioSlider.value);
            game.Act("call UISettingPanel.Clear");
            game.Toast("清理完成");
            // The second AudioOn toggles the setting back to its starting value.
            game.Act("call UISettingPanel.AudioOn");
        }

        [Fact]
        public void LoggingOutSendsLogoutAndClearsTheSavedLogin()
        {
            game.LogInToHome();

            game.Act("call UISettingPanel.Logout");

            Assert.NotNull(game.Server.WaitFor(CMD.LOGOUT, 5000));
            // After LOGOUT is sent, the game returns to the Login scene and the saved token reads
            // back as an empty string.
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Login", 5000));
            Assert.Equal("", UnityPlayer.Call(() => PlayerPrefs.GetString("login_token_key")));
        }

        [Fact]
        public void SideMenuPagesAndTheBackKey()
        {
            game.LogInToHome();
            UIMenuPanel menu = GameFixture.Find<UIMenuPanel>();
            UIHomePanel home = GameFixture.Find<UIHomePanel>();

            game.Act("call UIMenuPanel.ControleClick");
            Assert.True(menu.maskPanel.activeSelf);
            // The first Escape only closes the side-menu mask. The second, with nothing else open,
            // shows the exit dialog, so the order of the two keys matters.
            game.Act("key Escape");
            Assert.True(game.Until(() => !menu.maskPanel.activeSelf, 2000));
            game.Act("key Escape");
            Assert.True(game.Until(() => home.exitGamePanel.gameObject.activeSelf, 2000));
            game.Act("call UIExitGamePanel.CancelClick");
            Assert.False(home.exitGamePanel.gameObject.activeSelf);

            game.Act("call UIAboutUsPanel.OpenClick");
            Assert.True(GameFixture.Find<UIAboutUsPanel>().gameObject.activeSelf);
            game.Act("key Escape");
            Assert.True(game.Until(() => !GameFixture.Find<UIAboutUsPanel>().gameObject.activeSelf, 2000));
            game.Act("call UINewStrategy.OpenClick");
            Assert.True(GameFixture.Find<UINewStrategy>().gameObject.activeSelf);
            game.Act("call UINewStrategy.CloseClick");
            Assert.False(GameFixture.Find<UINewStrategy>().gameObject.activeSelf);

            UILog log = GameFixture.Find<UILog>();
            // Opening the log panel changes its button caption. A line logged through
            // UnityPlayer.Call must then end the log text, followed by a newline.
            game.Act("call UILog.ShowAndHideClick");
            Assert.True(log.UIlog.activeSelf);
            Assert.Equal("关闭日志", log.buttonText.text);
            UnityPlayer.Call(() => Debug.Log("log line"));
            Assert.EndsWith("log line\n", log.content.text);
            game.Act("call UILog.ShowAndHideClick");
            Assert.False(log.UIlog.activeSelf);

            // The guide button switches scenes rather than opening a panel.
            game.Act("call UIMenuPanel.NewStrategyBtn");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "NewStrategy", 3000));
        }

        /// <summary>The server refuses the request that the game sent: the message is toasted.</summary>
        private void Refuse(int cmd, string message)
        {
            // Waits for the request, answers it with status -1 and the message, and expects that
            // same message as a toast.
            Assert.NotNull(game.Server.WaitFor(cmd, 5000));
            game.Reply(cmd, -1, message);
            game.Toast(message);
        }

        [Fact]
        public void RefusalsShowTheServersMessageAndKeepTheInput()
        {
            game.LogInToHome();
            game.Act("call UIHomePanel.FindFaceRoomClick");
            game.Act("set UIFindFaceRoomPanel.inputRoomNo 999");
            game.Act("call UIFindFaceRoomPanel.EnsureClick");
            Refuse(CMD.JOIN_FACEKILL_ROOM, "房间不存在");
            // A refused join keeps the player on Home.
            Assert.Equal("Home", SceneManager.GetActiveScene().name);

            game.Act("call UIMenuPanel.CDKClick True");
            game.Act("set UICDKPanel.cdkInput BAD");
            game.Act("call UICDKPanel.SubmitBtnClick");
            Refuse(CMD.GET_CDK_AWARD, "兑换码无效");
            // A refused code stays in the input, whereas a successful redeem clears it.
            Assert.Equal("BAD", GameFixture.Find<UICDKPanel>().cdkInput.text);

            game.Act("call UIMenuPanel.InviteControleClick True");
            game.Shows("inviteCodeTexts0: 1");
            game.Act("call UIInvitePanel.InputCodeClick");
            game.Act("set UIInputCodePanel.inputCode 111111");
            game.Act("call UIInputCodePanel.EnsureClick");
            Refuse(CMD.SEND_INVITE_CODE, "不能填写自己的邀请码");
            Assert.True(GameFixture.Find<UIInputCodePanel>().gameObject.activeSelf);

            // The input popup is still open from the invite-code step. The refused claim also
            // writes its message into that popup's tip text.
            game.Act("call UIInvitePanel.PostGetInviteAward 1001");
            Refuse(CMD.GET_INVITE_AWARD, "未达成");
            game.Shows("inputCodePanel/tipText: 未达成");
        }

        [Fact]
        public void InputChecksToastAndSendNothing()
        {
            game.LogInToHome();

            // Each check: the acts, then what the screen shows.
            string[][] checks =
            {
                new[] { "call UIHomePanel.FindFaceRoomClick", "call UIFindFaceRoomPanel.EnsureClick", "UIToast(Clone)/Text: 请输入房间号" },
                new[] { "call UIMenuPanel.CDKClick True", "call UICDKPanel.SubmitBtnClick", "UIToast(Clone)/Text: 请输入正确的CDK进行兑换" },
                new[] { "call UIMenuPanel.InviteControleClick True", "call UIInvitePanel.InputCodeClick", "set UIInputCodePanel.inputCode 12345", "call UIInputCodePanel.EnsureClick",
                    "tipText: emm...邀请码不存在，请重新输入" },
                new[] { "set UIInputCodePanel.inputCode", "call UIInputCodePanel.EnsureClick", "tipText: 输入为空，请重新输入" },
                new[] { "set UIInputCodePanel.inputCode 1234567", "call UIInputCodePanel.EnsureClick", "tipText: emm...邀请码不存在，请重新输入" },
            };
            // In each check, the last entry is the expected screen line and every earlier entry is
            // an act. A check may rely on what the previous one left open: the fourth and fifth
            // reuse the invite-code popup opened by the third. Codes of 5 and 7 digits and an
            // empty code are all stopped. The 6-digit codes used in the other tests are sent.
            foreach (string[] check in checks)
            {
                for (int i = 0; i < check.Length - 1; i++)
                {
                    game.Act(check[i]);
                }
                game.Shows(check[check.Length - 1]);
            }

            // The god area is shaded for this player. LevelHint with 8 toasts a hint built from
            // that level.
            Assert.True(GameFixture.Find<UIGameAreaPanel>().godareaShade.activeSelf);
            game.Act("call UIGameAreaPanel.LevelHint 8");
            game.Toast("8级开放");

            // The first wait is given 500 ms so that any late request from the checks above can
            // arrive. The two waits after it can be shorter because that time has already passed.
            Assert.Null(game.Server.WaitFor(CMD.JOIN_FACEKILL_ROOM, 500));
            Assert.Null(game.Server.WaitFor(CMD.GET_CDK_AWARD, 100));
            Assert.Null(game.Server.WaitFor(CMD.SEND_INVITE_CODE, 100));
        }
    }
}
