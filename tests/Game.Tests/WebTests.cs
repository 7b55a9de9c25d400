/*
 * Exercises the profile, match history, gift and pay screens against web answers stubbed by path
 * on the fixture's server, and checks which web requests the game made. The constructor subscribes
 * Request to the server's Log event and Dispose unsubscribes it, so each test instance collects
 * only the lines logged during its own life. The requests list is shared between that handler and
 * the Requested reads, and both take its lock. Page wraps rows in the answer envelope the stubs
 * use. Count counts a label in the current show text. OpenMyProfile sets the stubs the profile
 * panel needs before opening it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The web jobs: a player's profile (H10, P1), match history and replay (P2), gifts received (P3), and pay (H5).</summary>
    [Collection("Game")]
    public class WebTests : IDisposable
    {
        /// <summary>
        /// The profile answer for p1 gives every number as a string. The profile test derives its
        /// rates from victoryTimes 12, totalTimes 20 and escapeTimes 2.
        /// </summary>
        private const string Info = "{\"code\":1,\"message\":\"\",\"content\":{\"accountId\":\"p1\",\"choiceSkinId\":\"140001\",\"charm\":\"10\","
            + "\"wealth\":\"20\",\"composite\":\"5\",\"escapeTimes\":\"2\",\"level\":\"3\",\"mvp\":\"4\",\"nickName\":\"狼王\",\"sex\":\"1\","
            + "\"victoryTimes\":\"12\",\"totalTimes\":\"20\",\"reportTImes\":\"1\"}}";

        private readonly GameFixture game;
        private readonly List<string> requests = new List<string>();

        public WebTests(GameFixture game)
        {
            this.game = game;
            // This subscription is removed in Dispose, so later tests on the shared server do not
            // add to this instance's list.
            game.Server.Log += Request;
        }

        public void Dispose()
        {
            game.Server.Log -= Request;
        }

        /// <summary>From Home, the menu's profile button on my own profile, once its web answers are set.</summary>
        private void OpenMyProfile()
        {
            game.LogInToHome();
            game.Server.SetHttp("/player/info?accountId=p1", Info);
            game.Server.SetHttp("//player/fans?accountId=p1", Page("{\"fromPlayer\":{\"accountId\":\"p2\",\"nickName\":\"小白\","
                + "\"choiceSkinId\":\"140002\"},\"integral\":\"88\"}"));
            game.Server.SetHttp("//player/gift?accountId=p1", Page("{\"totalNum\":\"5\",\"_id\":\"100002\"}"));
            game.Act("call UIMenuPanel.OpenUserInfoClick");
            // Waiting for the gift count x5 means the gift answer has reached the panel. The show
            // text is used as the failure message.
            Assert.True(game.Until(() => game.Act("show").Contains("giftNumText: x5"), 5000), game.Act("show"));
        }

        private void Request(string line)
        {
            // Locked because the Log handler and Requested both use the same list.
            lock (requests)
            {
                requests.Add(line);
            }
        }

        private bool Requested(string part)
        {
            lock (requests)
            {
                // Matches on a substring, so a part such as "pageIndex=1&" also matches the full
                // logged request line.
                return requests.Any(r => r.Contains(part));
            }
        }

        private static string Page(params string[] items)
        {
            // Page("{a}", "{b}") gives {"code":1,"message":"","content":[{a},{b}]}. With no items,
            // content is an empty array.
            return "{\"code\":1,\"message\":\"\",\"content\":[" + string.Join(",", items) + "]}";
        }

        private int Count(string part)
        {
            // Regex.Escape makes labels with parentheses, such as RecordItem(Clone), count as
            // literal text.
            return Regex.Matches(game.Act("show"), Regex.Escape(part)).Count;
        }

        [Fact]
        public void MyProfileShowsInfoRatesAbilityFansAndGifts()
        {
            OpenMyProfile();

            // synthesizeNum 35 equals charm 10 + wealth 20 + composite 5.
            game.Shows("UserInfoPanel(Clone)/nickNameText: 狼王", "UserInfoPanel(Clone)/levelText: LV3", "ability/charmNum: 10",
                "ability/wealthNum: 20", "ability/abilityNum: 5", "ability/synthesizeNum: 35", "ability/userFansName0: 小白",
                "ability/integral0: 88");
            UIPerformancePanel performance = GameFixture.Find<UIPerformancePanel>();
            // The win rate is 12 / 20 = 60%, the escape rate is 2 / 20 = 10%, and losses are 20 −
            // 12 = 8.
            Assert.Equal("60%", performance.winrateText.text);
            Assert.Equal("10%", performance.runAwayText.text);
            Assert.Equal("胜 12负 8", performance.recordText.text);

            // a second update of the same panel: one row per gift, and a fan click opens that fan only
            game.Server.SetHttp("//player/fans?accountId=p1", Page("{\"fromPlayer\":{\"accountId\":\"p3\",\"nickName\":\"小黑\"},\"integral\":\"9\"}"));
            game.Server.SetHttp("//player/gift?accountId=p1", Page("{\"totalNum\":\"6\",\"_id\":\"100002\"}"));
            game.Act("call UIUserInfoPanel.GetUserInfo p1");
            game.Shows("ability/userFansName0: 小黑", "giftNumText: x6");
            // No gift row from the first update is left beside the new one.
            Assert.Equal(0, Count("giftNumText: x5"));
            // Clicking the fan area must request only p3's info. p2, from the first update, must
            // not be asked for within half a second.
            game.Act("click Canvas/UserInfoPanel(Clone)/ability");
            Assert.True(game.Until(() => Requested("info?accountId=p3"), 3000));
            Assert.False(game.Until(() => Requested("info?accountId=p2"), 500));
        }

        [Fact]
        public void MatchHistoryPagesUntilAShortPageAndARowOpensTheReplay()
        {
            OpenMyProfile();
            // Eleven records, so with pageSize 10 the first page is full and the second holds one
            // record.
            string[] records = Enumerable.Range(1, 11).Select(i => "{\"endTime\":\"" + (1765700000000L + i * 60000) + "\",\"id\":\"r" + i
                + "\",\"result\":\"1\",\"roomType\":\"1\",\"roomNo\":\"" + i + "\",\"personList\":["
                + "{\"accountId\":\"p1\",\"choiceSkinId\":\"140001\",\"nickName\":\"狼王\",\"result\":\"1\",\"roleStatus\":\"7\",\"roleType\":\"6\",\"seatNo\":\"1\"},"
                + "{\"accountId\":\"p2\",\"choiceSkinId\":\"140002\",\"nickName\":\"小白\",\"result\":\"0\",\"roleStatus\":\"1\",\"roleType\":\"7\",\"seatNo\":\"2\"}]}").ToArray();
            // Page 0 is full, so page 1 is fetched. Page 1 is short (1 of 10), so paging stops and
            // pageIndex=2 is never requested.
            game.Server.SetHttp("/player/book?accountId=p1&pageIndex=0&pageSize=10", Page(records.Take(10).ToArray()));
            game.Server.SetHttp("/player/book?accountId=p1&pageIndex=1&pageSize=10", Page(records[10]));
            game.Server.SetHttp("/player//book/detail?gameBookId=r1", "{\"code\":1,\"message\":\"\",\"content\":{\"id\":\"r1\",\"personList\":["
                + "{\"seatNo\":\"1\",\"roleType\":\"6\",\"roleStatus\":\"7\"},{\"seatNo\":\"2\",\"roleType\":\"7\",\"roleStatus\":\"1\"}],\"logs\":["
                + "{\"no\":\"1\",\"type\":\"1\",\"gameTime\":\"0\",\"title\":\"第1天\",\"unitList\":[]},"
                + "{\"no\":\"2\",\"type\":\"2\",\"gameTime\":\"5\",\"title\":\"#号查验了#号\",\"unitList\":[\"1\",\"2\"]}]}}");

            game.Act("call UIUserInfoPanel.PreforManceClick True");

            // Eleven rows means both pages were appended to the list.
            Assert.True(game.Until(() => Count("RecordItem(Clone)/resultText") == 11, 5000), game.Act("show"));
            Assert.Contains("RecordItem(Clone)/roomTypeText: 6人无脑快速局", game.Act("show"));
            Assert.True(Requested("pageIndex=1&"));
            Assert.False(Requested("pageIndex=2&"));

            game.Act("click Canvas/UserInfoPanel(Clone)/preformance/listview/RecordItem(Clone)");

            Assert.True(game.Until(() => game.Act("show").Contains("replayTip(Clone): 号查验了"), 5000), game.Act("show"));
            // roomNo "1" is shown padded to three digits as 001.
            game.Shows("UIReplayPanel(Clone)/roomNo: 001", "UIReplayPanel(Clone)/userNameText: 预言家", "RePlaySeatItem(Clone)/nameText: 小白",
                "replayTip(Clone): ②狼人(放逐)", "replayLinkItem(Clone)/content: 第1天");
        }

        [Fact]
        public void GiftsReceivedListEveryPageInGiftItemRows()
        {
            OpenMyProfile();
            // Twelve gifts, split into a full page of ten and a short page of two, which ends the
            // paging.
            string[] gifts = Enumerable.Range(1, 12).Select(i => "{\"number\":\"" + i + "\",\"createTime\":\"1765700000000\",\"fromPlayer\":"
                + "{\"accountId\":\"p2\",\"nickName\":\"小白" + i + "\",\"choiceSkinId\":\"140002\"},\"item\":{\"name\":\"玫瑰\",\"id\":\"100002\"}}").ToArray();
            game.Server.SetHttp("//player/gift/detail?accountId=p1&pageIndex=0&pageSize=10", Page(gifts.Take(10).ToArray()));
            game.Server.SetHttp("//player/gift/detail?accountId=p1&pageIndex=1&pageSize=10", Page(gifts.Skip(10).ToArray()));

            game.Act("call UIAbilityPanel.OpenGiftInfoPanel");

            // Twelve rows means both pages were listed. The twelfth gift's number 12 shows as x12.
            Assert.True(game.Until(() => Count("GiftItem(Clone)/giftNumText") == 12, 5000), game.Act("show"));
            game.Shows("GiftItem(Clone)/nickNameText: 小白12", "GiftItem(Clone)/giftNameText: 玫瑰", "GiftItem(Clone)/giftNumText: x12");

            // a second opening starts again from page 0 with an empty list
            game.Server.SetHttp("//player/gift/detail?accountId=p1&pageIndex=1&pageSize=10", Page(gifts[10]));
            game.Act("call UIAbilityPanel.OpenGiftInfoPanel");
            // Eleven rows, not 23, shows the list was emptied and refilled from page 0.
            Assert.True(game.Until(() => Count("GiftItem(Clone)/giftNumText") == 11, 5000), game.Act("show"));
            // Requests build up across both openings, so this shows neither opening went past page
            // 1.
            Assert.False(Requested("pageIndex=2&"));
        }

        [Fact]
        public void PayAsksTheWebForAnOrderAndTheServersPushShowsSuccess()
        {
            // a player who has not paid yet sees the first-pay button
            game.LogInToHome(paid: 0);
            Assert.True(UnityPlayer.Call(() => GameFixture.Find<UIHomePanel>().firstPayBtn.activeSelf));
            // Only the money=30 order is stubbed, so the chosen entry must ask for 30.
            game.Server.SetHttp("/pay/wxpay?accountId=p1&money=30", "{\"code\":1,\"content\":\"order-30\",\"message\":\"\"}");

            game.Act("call UIHomePanel.PayClick");
            game.Act("call UIPayPanel.PayClick 1");
            // The pay entry at index 1 offers 300 coins.
            Assert.Contains("UIChoicePayPanel(Clone)/coinCount: x300", game.Act("show"));
            game.Act("call UIChoicePayPanel.OnChangeValue 1");
            game.Act("call UIChoicePayPanel.EnsureClick");

            // The logged line includes the status, so this waits until the order request has been
            // answered. Success is not shown from that answer, only after the server's PAY_MESSAGE
            // push.
            Assert.True(game.Until(() => Requested("/pay/wxpay?accountId=p1&money=30 HTTP/1.1 -> 200"), 5000));
            Assert.DoesNotContain("UIPaySuccessPanel", game.Act("show"));
            game.Push(CMD.PAY_MESSAGE, 300, "order-30", "CNY", 30.0, "wxpay");

            Assert.True(game.Until(() => game.Act("show").Contains("UIPaySuccessPanel(Clone)/coinCount: 恭喜您获得网杀币x300"), 5000));
            // The first-pay button is hidden once the pay push has arrived.
            Assert.False(UnityPlayer.Call(() => GameFixture.Find<UIHomePanel>().firstPayBtn.activeSelf));
            game.Act("call UIPayPanel.CloseClick");

            // leaving Home lets go of its first-pay handler
            game.Act("load Achievement");
            // ServerCore.OnResult is null once Home has been left.
            Assert.Null(UnityPlayer.Call(() => ServerCore.OnResult));
        }

        [Fact]
        public void FailedRequestsToast()
        {
            game.LogInToHome();
            // A code 0 answer puts its message after the failure prefix in the toast.
            game.Server.SetHttp("/pay/wxpay?accountId=p1&money=6", "{\"code\":0,\"content\":\"\",\"message\":\"订单创建失败\"}");

            // p404 has no stubbed answer, so the profile load ends in a toast.
            game.Act("call UIMenuPanel.OpenUserInfo p404");
            game.Toast("加载失败");

            game.Act("call UIHomePanel.PayClick");
            game.Act("call UIPayPanel.PayClick 0");
            game.Act("call UIChoicePayPanel.OnChangeValue 1");
            game.Act("call UIChoicePayPanel.EnsureClick");
            game.Toast("支付失败 : 订单创建失败");

            // The order request for entry 5 has no stubbed answer, so the toast falls back to a
            // fixed reason instead of a web message.
            game.Act("call UIPayPanel.PayClick 5");
            game.Act("call UIChoicePayPanel.EnsureClick");
            game.Toast("支付失败 : 请求失败");
            game.Act("call UIPayPanel.CloseClick");
        }
    }
}
