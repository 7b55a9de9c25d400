/*
 * Drives the store, bag, ranking, guide, achievement and voice-test scenes from Home through the
 * fixture, answering the game's requests with hand-built replies and pushes. OpenStore, PushBag,
 * SendRanking and OpenRanking build the state the tests start from. Each one logs in or loads a
 * scene, waits for the request it sends, answers it, and waits until the UI or GameDataManager
 * shows the answer. Tests then call panel methods by name through Act and read the visible text
 * with show, so the asserts match label paths and their text. RankingRequestType reads and checks
 * each ranking request before a board is sent back.
 */
using System.Linq;
using MELVANIA.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The store and bag (T1-T3), the rankings (K1, K2), the guide and achievement screens (N1, N2) and the
    /// voice test scene (N3), each reached as a user does from the Home scene.
    /// </summary>
    [Collection("Game")]
    public class StoreTests
    {
        private readonly GameFixture game;

        public StoreTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>Loads the Store scene and answers its 1504 with a prop, a gift and a skin.</summary>
        private void OpenStore()
        {
            game.LogInToHome();
            game.Act("load Store");
            Assert.NotNull(game.Server.WaitFor(CMD.OPEN_STORE, 5000));
            // The reply is 1, then the row count 3, then three rows, each being a row id, an item
            // id, a name and five ints. The count must match the number of rows that follow.
            game.Reply(CMD.OPEN_STORE, 1, 3,
                "s1", "100001", "预言镜", 1, 1, 1, 20, 20,
                "s2", "120105", "爱心", 2, 1, 1, 2, 2,
                "s3", "140007", "预言家女皮肤", 4, 2, 1, 188, 188);
            // The skin's name is awaited because the store opens on the skin tab, so the list is
            // ready only once the third row is drawn.
            Assert.True(game.Until(() => game.Act("show").Contains("propNameText: 预言家女皮肤"), 5000));
        }

        /// <summary>Pushes the bag (2003), item id and count pairs, and waits until the game holds just these.</summary>
        private void PushBag(params object[] items)
        {
            // The body starts with the number of pairs, items.Length / 2. For PushBag("100001", 2)
            // it is 1, "100001", 2.
            game.Push(CMD.RECEIVE_PLAYER_PACKAGE, new object[] { items.Length / 2 }.Concat(items).ToArray());
            string bag = string.Join(" ", items);
            // The expected bag is the items joined by spaces, for example "100001 2". PackageList
            // is joined the same way as "itemId count" in order, so any extra, missing or
            // reordered entry keeps the wait failing.
            Assert.True(game.Until(() => GameDataManager.GetInstance().PackageList != null
                && string.Join(" ", GameDataManager.GetInstance().PackageList.Select(p => p.ItemId + " " + p.ItemCount)) == bag, 5000));
        }

        /// <summary>
        /// My own row for account p1, in the same eight-field layout as the board rows. SendRanking
        /// sends it inside the board and again after it, so its layout must stay in step with those
        /// rows.
        /// </summary>
        private static readonly object[] Me = { "p1", "140001", "狼王", (short)1, 10L, 20L, 30L, 3 };

        /// <summary>Answers 1601 with a board of five (my account p1 fifth by charm), or of two without me.</summary>
        private void SendRanking(bool withMe)
        {
            // The rows are sent in this order and only the first count are used. The two-row board
            // therefore leaves out Me, which sits third.
            object[][] rows =
            {
                new object[] { "a1", "140001", "甲", (short)1, 5L, 100L, 7L, 3 },
                new object[] { "a2", "140001", "乙", (short)2, 600L, 300L, 8L, 4 },
                Me,
                new object[] { "a4", "140001", "丁", (short)1, 1L, 200L, 9L, 2 },
                new object[] { "a5", "140001", "戊", (short)2, 2L, 50L, 1L, 1 }
            };
            int count = withMe ? 5 : 2;
            // The body is 1, the row count, the chosen rows, 5L, and then Me's fields again. With
            // withMe false, this is 1, 2, the a1 and a2 rows, 5L and Me.
            object[] fields = new object[] { 1, count }.Concat(rows.Take(count).SelectMany(r => r))
                .Concat(new object[] { 5L }).Concat(Me).ToArray();
            game.Reply(CMD.RECEIVE_RANKING, fields);
        }

        /// <summary>Loads the Ranking scene and answers its charm request (1601) with the board of five.</summary>
        private void OpenRanking()
        {
            game.LogInToHome();
            game.Act("load Ranking");
            // The Ranking scene asks for the charm board as it loads. The board is sent only after
            // that request has been read, so it answers that request.
            Assert.Equal((short)RankingType.CHARM, RankingRequestType());
            SendRanking(true);
            Assert.True(game.Until(() => game.Act("show").Contains("myNoText: 5"), 5000));
        }

        private short RankingRequestType()
        {
            // Waits up to five seconds for a 1601 request and reads its short board type. It
            // checks that the two ints after it are 1 and 49, then returns the type for the caller
            // to compare.
            ByteBuffer body = GameFixture.Body(game.Server.WaitFor(CMD.RECEIVE_RANKING, 5000));
            short type = body.ReadShort();
            Assert.Equal(1, body.ReadInt());
            Assert.Equal(49, body.ReadInt());
            return type;
        }

        [Fact]
        public void StoreListIsMergedWithTheItemTableAndSplitByTab()
        {
            OpenStore();

            // The store opens on skins, so the prop row's name is absent here. The description
            // shown is not in the reply, which shows the list was merged with the item table.
            string skins = game.Act("show");
            Assert.Contains("propDesText: 预言家女性形象", skins);
            Assert.Contains("buttonText: 188", skins);
            Assert.DoesNotContain("预言镜", skins);

            game.Act("call UIStoreMiddlePanel.ChangeCurrentTwoNav prop");
            string props = game.Act("show");
            Assert.Contains("propDesText: 房间内使用，查看一名玩家的阵营", props);
            Assert.Contains("propNameText: 爱心", props);
            Assert.DoesNotContain("预言家女皮肤", props);

            // an item that the item table lacks is listed all the same
            game.Reply(CMD.OPEN_STORE, 1, 1, "s9", "100999", "新道具", 1, 1, 1, 5, 5);
            game.Shows("propNameText: 新道具");

            // ConvertClickTip with True shows the coming-soon text. Switching to convert and then
            // to bag must leave the skin sub-tab active.
            game.Act("call UIStoreMiddlePanel.ConvertClickTip True");
            Assert.Contains("Text: 敬请期待", game.Act("show"));
            game.Act("call UIStoreMiddlePanel.ChangeCurrentPriNav convert");
            game.Act("call UIStoreMiddlePanel.ChangeCurrentPriNav bag");
            Assert.True(UnityPlayer.Call(() => GameFixture.Find<UIStoreMiddlePanel>().skinNav.activeSelf));
        }

        [Fact]
        public void BuyingSends1505AndThePushesShowSuccessAndTheNewBalance()
        {
            OpenStore();
            game.Act("call UIStoreMiddlePanel.ChangeCurrentTwoNav prop");
            // On the prop tab the first item is the s1 prop, and its buy button opens the buy
            // panel for it.
            game.Act("call UIPropItem.BuyClick");
            Assert.Contains("buyPanel/propName: 预言镜", game.Act("show"));

            game.Act("call UIBuyPanel.EnsureClick");

            // The buy request carries the store row id s1, not the item id, followed by the int 1.
            ByteBuffer buy = GameFixture.Body(game.Server.WaitFor(CMD.STORE_BUY_PROP, 5000));
            Assert.Equal("s1", buy.ReadString());
            Assert.Equal(1, buy.ReadInt());
            // The reply alone does not finish the purchase. The bag push and a player update with
            // 30 coins follow, and the new balance is awaited from that update.
            game.Reply(CMD.STORE_BUY_PROP, 1);
            game.Push(CMD.RECEIVE_PLAYER_PACKAGE, 1, "100001", 1);
            game.Push(CMD.RECEIVE_PLAYER_UPDATE, GameFixture.Me(CMD.RECEIVE_PLAYER_UPDATE, coins: 30));
            Assert.True(game.Until(() => game.Act("show").Contains("diamondCount: 30"), 5000));
            game.Toast("购买成功");
            // After the pushes, the bought item is first in PackageList and the buy panel is gone.
            Assert.Equal("100001", UnityPlayer.Call(() => GameDataManager.GetInstance().PackageList[0].ItemId));
            Assert.DoesNotContain("buyPanel/", game.Act("show"));
        }

        [Fact]
        public void WearingABagSkinSends1501AndThePushSetsTheSkinThenBackGoesHome()
        {
            OpenStore();
            // Switching to bag lands on the skin sub-tab, as the first store test checks, so the
            // wear button shown belongs to the 140007 skin.
            PushBag("100999", 1, "100001", 1, "140007", 1);
            game.Act("call UIStoreMiddlePanel.ChangeCurrentPriNav bag");
            Assert.Contains("buttonText: 穿戴", game.Act("show"));

            game.Act("call UIPropItem.BuyClick");

            // The use request carries the bag item id and 1, and the item's button mask is up
            // before any reply arrives.
            ByteBuffer use = GameFixture.Body(game.Server.WaitFor(CMD.PACKAGE_USE_PROP, 5000));
            Assert.Equal("140007", use.ReadString());
            Assert.Equal(1, use.ReadInt());
            Assert.True(UnityPlayer.Call(() => GameFixture.Find<UIPropItem>().buttonMask.gameObject.activeSelf));
            game.Reply(CMD.PACKAGE_USE_PROP, 1);
            game.Push(CMD.RECEIVE_PLAYER_SKIN, "140007");
            // The worn skin comes from the RECEIVE_PLAYER_SKIN push into CurrentPlayer, not from
            // the 1501 reply.
            Assert.True(game.Until(() => GameDataManager.GetInstance().CurrentPlayer.ChoiceSkinId == "140007", 5000));

            game.Act("call UIStorePanel.BackClick");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
        }

        [Fact]
        public void TooFewDiamondsAndNonSkinBagItemsOnlyToast()
        {
            OpenStore();
            // The first skin is refused with a toast when confirmed, and no 1505 reaches the
            // server within half a second.
            game.Act("call UIPropItem.BuyClick");
            game.Act("call UIBuyPanel.EnsureClick");
            game.Toast("钻石余额不足,请充值");
            Assert.Null(game.Server.WaitFor(CMD.STORE_BUY_PROP, 500));

            // A prop in the bag shows the use label, but using it only toasts that it works in a
            // room, and no 1501 is sent.
            PushBag("100001", 2);
            game.Act("call UIStoreMiddlePanel.ChangeCurrentPriNav bag");
            game.Act("call UIStoreMiddlePanel.ChangeCurrentTwoNav prop");
            Assert.Contains("buttonText: 使用", game.Act("show"));
            game.Act("call UIPropItem.BuyClick");
            game.Toast("仅限房间内使用");
            Assert.Null(game.Server.WaitFor(CMD.PACKAGE_USE_PROP, 500));
        }

        [Fact]
        public void RankingsShowTopThreeTheListAndMyPlaceOnEachBoard()
        {
            OpenRanking();
            string charm = game.Act("show");
            Assert.Contains("rankTopThree0/nickNameText: 乙", charm);
            Assert.Contains("rankTopThree0/numText: 300", charm);
            Assert.Contains("rankTopThree2/nickNameText: 甲", charm);
            Assert.Contains("rankingItem(Clone)/noText: 4", charm);
            Assert.Contains("rankingItem(Clone)/nickName: 戊", charm);

            // Wealth uses the first long field, so a2's 600 tops the two-row board, which leaves
            // me out of the list.
            game.Act("call UIRankingPanel.WealthClick True");
            Assert.Equal((short)RankingType.WEALTH, RankingRequestType());
            SendRanking(false);
            Assert.True(game.Until(() => game.Act("show").Contains("myNoText: 榜外"), 5000));
            Assert.Contains("rankTopThree0/numText: 600", game.Act("show"));

            // Composite uses the third long field, so my own value shows as 30.
            game.Act("call UIRankingPanel.CompositeClick True");
            Assert.Equal((short)RankingType.COMPOSITE, RankingRequestType());
            SendRanking(true);
            Assert.True(game.Until(() => game.Act("show").Contains("myNumText: 30"), 5000));

            // Going back to charm reuses the board already received: it shows place 5 again and no
            // new 1601 is sent.
            game.Act("call UIRankingPanel.CharmClick True");
            Assert.Contains("myNoText: 5", game.Act("show"));
            Assert.Null(game.Server.WaitFor(CMD.RECEIVE_RANKING, 300));
        }

        [Fact]
        public void ARankedPlayersProfileOpensFromTheTopThreeAndTheList()
        {
            OpenRanking();

            game.Act("click UIRankingPanel/rankingInfoPanel/rankTopThree0");
            game.Act("click UIRankingPanel/rankingInfoPanel/listView/rankingItem(Clone)");

            // Each click opens its own profile panel, so two UIUserInfoPanel components end up
            // under Canvas.
            Assert.Equal(2, UnityPlayer.Call(() => GameObject.Find("Canvas").GetComponentsInChildren<UIUserInfoPanel>().Length));
        }

        [Fact]
        public void GuidePagesScrollToTheTopMarkTheGuideDoneAndGoBack()
        {
            game.LogInToHome();
            game.Act("load NewStrategy");
            // Home has marked its own guide done first
            Assert.Equal((int)GuideType.HOME, GameFixture.Body(game.Server.WaitFor(CMD.GUIDE, 5000)).ReadInt());
            // The second GUIDE request must carry the NEW guide type and the first-version value.
            ByteBuffer guide = GameFixture.Body(game.Server.WaitFor(CMD.GUIDE, 5000));
            Assert.Equal((int)GuideType.NEW, guide.ReadInt());
            Assert.Equal((int)BootVersion.VERSION_FIRST, guide.ReadInt());

            string[] pages = { "roleIntroductionContent", "gameFlowContent", "gameTermsContent", "standarContent" };
            string[] recovers = { "RoleIntroductionRecover", "GameFlowContentRecover", "GameTermsContentRecover", "StandarContentRecover" };
            for (int i = 0; i < pages.Length; i++)
            {
                // Each page field is read by reflection from the panel. Its top offset is pushed
                // to -300, and the matching recover method must bring offsetMax back to (5, 0),
                // keeping x and zeroing y.
                RectTransform page = UnityPlayer.Call(() => (RectTransform)typeof(UINewStrategyPanel).GetField(pages[i])
                    .GetValue(GameFixture.Find<UINewStrategyPanel>()));
                UnityPlayer.Call(() => page.offsetMax = new Vector2(5, -300));
                game.Act("call UINewStrategyPanel." + recovers[i]);
                Assert.Equal(new Vector2(5, 0), UnityPlayer.Call(() => page.offsetMax));
            }

            game.Act("call UINewStrategyPanel.CloseBtn");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
        }

        [Fact]
        public void AchievementBackGoesHome()
        {
            game.LogInToHome();
            game.Act("load Achievement");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Achievement", 5000));

            game.Act("call UIAchievementPanel.BackClick");

            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Home", 5000));
        }

        [Fact]
        public void VoiceTestSceneJoinsTogglesMicAndSpeakerAndQuits()
        {
            game.Act("load MainScene");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "MainScene", 5000));
            // log reads the scene's text label on the player thread. The join, mic, speaker and
            // quit steps append the lines asserted below.
            System.Func<string> log = () => UnityPlayer.Call(() => GameFixture.Find<MainScene>().text.text);

            game.Act("call MainScene.JoinRoom");
            Assert.True(game.Until(() => log().Contains("加入语音房间10成功"), 5000));
            game.Act("call MainScene.OpenCloseMic");
            game.Act("call MainScene.OpenCloseSpeaker");
            // EndsWith checks that the mic line comes before the speaker line, in the order of the
            // two calls.
            Assert.EndsWith("打开麦克风成功\n开麦\n打开扬声器成功", log());
            game.Act("call MainScene.QuitRoom");
            Assert.True(game.Until(() => log().Contains("退出语音房间10成功"), 5000));

            // SwitchScene leaves the voice test scene for Login.
            game.Act("call MainScene.SwitchScene");
            Assert.True(game.Until(() => SceneManager.GetActiveScene().name == "Login", 5000));
        }
    }
}
