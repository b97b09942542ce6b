/*
 * Plays the client through store, order, gold purchase, auction, crowdfunding, candidates and vote
 * flows, each after the SignIn prefix that turns the starting visitor into a Weibo user, then
 * checks screen dumps and the requests the client sent. Feed queues a five-card type-29 feed whose
 * order fixes the row each test clicks (0 store, 1 auction, 2 crowdfunding, 3 candidates, 4 vote),
 * plus a type-66 answer carrying an address; VoteCard queues the vote page, and Bids builds extra
 * auction records. Every answer must be queued with Reply before Play, because the commands that
 * trigger its request run inside Play. Tests with several using blocks start a fresh ClientRun for
 * each failure case.
 */
using System;
using System.Collections;
using System.Linq;
using Xunit;

namespace Brirofen.Tests
{
    // The store, orders and pay (billing answers unpaid unless the test itself answers paid), buying cards at
    // auction, crowdfunding, candidates and votes: each from the start, signed in through Weibo (visitors are sent back).
    public class StoreBuyCrowdfundingTests
    {
        // The start signs in as a visitor; a visitor's tap on the store offers the sign-in, and Weibo signs in.
        static readonly string[] SignIn =
        {
            "wait 3",
            "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe",
            "send UserInfoWindow OnClickStore",
            "click VistorLoginWindow/BtnWBLogin",
            "send LoginWindow WeiboLogin",
            "wait 3",
        };

        /// <summary>
        /// Window names used both as message targets in commands and as prefixes of dump lines.
        /// </summary>
        const string Store = "ShowStoreGoodsInfoWindow";
        const string Auction = "BuyCardInfoWindow";

        /// <summary>
        /// Prepends SignIn, so every run played through here starts from launch and is signed in
        /// before the test's own commands.
        /// </summary>
        static string Play(ClientRun run, params string[] commands) => run.Play(SignIn.Concat(commands).ToArray());

        /// <summary>
        /// Builds one feed entry; sid drops the id's first character, so "1501" gives "501" and
        /// "11005" gives "1005", and those sids are what later requests carry as gdid, pid, zId and
        /// similar fields.
        /// </summary>
        static string Card(string id, string ty, string title) =>
            "{\"id\":\"" + id + "\",\"sid\":\"" + id.Substring(1) + "\",\"ty\":\"" + ty + "\",\"uTy\":\"0\",\"kd\":\"0\",\"title\":\"" + title +
            "\",\"tx\":\"\",\"time\":\"2016-05-01 12:00:00\",\"img\":[\"card/" + id + ".png\"],\"rNum\":\"1\",\"lNum\":\"0\",\"cNum\":\"0\",\"sNum\":\"0\"," +
            "\"auId\":\"203\",\"imgUrl\":\"head/author203.jpg\",\"imgVer\":\"0\",\"nNa\":\"九命猫\",\"lv\":\"2\"}";

        // The recommended cards: a store item (501), an auction (601), a crowdfunding (701), a candidates call (801), a vote (1005).
        static void Feed(ClientRun run)
        {
            // The position in this array is the row index: myUIWrapContent/0 is the store card and
            // myUIWrapContent/4 is the vote card.
            run.Reply("29", "{\"ty\":\"29\",\"cd\":\"0\",\"data\":[" + string.Join(",", Card("1501", "9", "海灯徽章"), Card("1601", "12", "月亮邮局拍卖"),
                Card("1701", "3", "深海灯塔画集"), Card("1801", "2", "灯塔守护者征集"), Card("11005", "13", "灯塔的颜色")) + "]}");
            // The addr field of this answer is the address that the store's buy request sends.
            run.Reply("66", "{\"ty\":\"66\",\"cd\":\"0\",\"data\":{\"na\":\"林小鱼\",\"addr\":\"海底路1号\",\"phone\":\"13800000000\"}}");
        }

        // The vote card's page (card 1005): a picture linked to a story page, and two choices.
        static void VoteCard(ClientRun run)
        {
            // Choices v1 (num 3) and v2 (num 5): after voting for v2 the count shown is 5 + 1 = 6.
            // The goto entry g1 is what clicking the picture sends in request 104, and its url is
            // opened.
            run.Reply("13", "{\"ty\":\"13\",\"cd\":\"0\",\"data\":{\"pTy\":\"13\",\"fid\":\"1\",\"rNum\":\"9\",\"lNum\":\"0\",\"like\":\"0\",\"col\":\"0\",\"rmy\":\"0\"," +
                "\"rId\":\"1005\",\"title\":\"灯塔的颜色\",\"text\":\"你希望灯塔是什么颜色？\",\"time\":\"2016-05-01 12:00:00\",\"auId\":\"201\",\"imgUrl\":\"head/author201.jpg\"," +
                "\"imgVer\":\"0\",\"nNa\":\"海底作家\",\"lv\":\"3\",\"uTy\":\"0\",\"kd\":\"0\",\"img\":[\"card/tower.png\"],\"h\":[\"400\"],\"w\":[\"560\"]," +
                "\"goto\":[{\"id\":\"g1\",\"url\":\"http://story.example/g1\"}],\"vTx\":\"选一个颜色\",\"vTy\":\"0\",\"vEnd\":\"2030-01-01 00:00:00\",\"vFin\":\"0\",\"iv\":\"0\"," +
                "\"vote\":[{\"id\":\"v1\",\"img\":\"vote/red.png\",\"text\":\"红色\",\"num\":\"3\",\"sel\":\"0\"},{\"id\":\"v2\",\"img\":\"vote/blue.png\",\"text\":\"蓝色\",\"num\":\"5\",\"sel\":\"0\"}]," +
                "\"hot\":[],\"floor\":[]}}");
        }

        /// <summary>
        /// Records r0 to r(count - 1) with pNum 200 - 10i, so Bids(15) runs from 200 down to 60 and
        /// author ids from 400 to 414.
        /// </summary>
        static string Bids(int count) => string.Join(",", Enumerable.Range(0, count).Select(i =>
            "{\"id\":\"r" + i + "\",\"pNum\":\"" + (200 - i * 10) + "\",\"time\":\"2016-05-02 10:00:00\",\"auId\":\"" + (400 + i) + "\",\"nNa\":\"出价人" + i + "\",\"imgUrl\":\"head/u.jpg\",\"imgVer\":\"0\",\"uTy\":\"0\",\"lv\":\"1\"}"));

        // A store item is chosen (type, number), addressed and bought with gold; the store refreshes the item.
        [Fact]
        public void StoreItemIsChosenAddressedAndBoughtWithGold()
        {
            using (var run = new ClientRun())
            {
                Feed(run);
                // The first show dumps the item, the second follows choosing red and opening the
                // address and pay steps, and the third follows paying.
                Play(run, "click myUIWrapContent/0", "wait 2", "show",
                    "send " + Store + " OnClickShowGoodsType", "click cellList/红/outLine",
                    "send " + Store + " OnClickShowAddress", "send " + Store + " OnClickToPay", "wait 1", "show",
                    "send TicketBuyOrChangeWindow OnClickPay", "wait 1", "show");
                string item = run.After("show");
                Assert.Contains(Store + "/titleLabel: 海灯徽章", item);
                // The item answer's price for one unit is shown as 50.
                Assert.Contains(Store + "/BottomMoneyLabel: 50", item);
                Assert.Contains(Store + "/choosePanelLastNumberLabel: 库存： 20件 （每人限购2件，已购0件）", item);
                Assert.Contains(Store + "/buyUserHeadParent/0/tex: [image u302.jpg", item);
                Assert.Contains(Store + "/AddressPanelName: 林小鱼", run.After("show", 2));
                Assert.Contains("TicketBuyOrChangeWindow/needMoneyNumberLabel: 50", run.After("show", 2));
                Assert.Contains("TicketBuyOrChangeWindow/overInfo: 成功入手", run.After("show", 3));
                Assert.Contains("TicketBuyOrChangeWindow/moneyLabel: 50", run.After("show", 3));
                var buy = run.Sent("96")[0];
                // gdid is Card's sid 501; kd joins the condition name and the chosen value with a
                // colon; num 1 at 50 each gives pay 50; addr comes from the type-66 answer.
                Assert.Equal(("501", "颜色:红", "1", "50", "0", "海底路1号"), (buy["gdid"], buy["kd"], buy["num"], buy["pay"], buy["pty"], buy["addr"]));
                // After a successful buy, request 99 refreshes the same item.
                Assert.Equal("501", run.Sent("99")[0]["gdid"]);
            }
        }

        // My souvenir orders (auction and store), and a store order's detail.
        [Fact]
        public void OrdersAreListedAndAStoreOrderShowsItsDetail()
        {
            using (var run = new ClientRun())
            {
                // Opens the auction orders, then the store orders, then the first store order's
                // detail, dumping each.
                Play(run, "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickBtnSouvenir", "wait 2", "show",
                    "click BtnBuyOrder", "wait 2", "show", "send myUIWrapContent/0 OnClickCheckMore", "wait 2", "show");
                Assert.Contains("SouvenirDetailWindow/myUIScrollView/myUIWrapContent/0/RealPrice: 120", run.After("show"));
                Assert.Contains("SouvenirStoreDetailWindow/myUIScrollView/myUIWrapContent/0/TrackingInfo: 货物正在准备中，请等待", run.After("show", 2));
                string detail = run.After("show", 3);
                Assert.Contains("OrderDetailWindow/orderInfoLabel: 订单号：ST2016050200001", detail);
                Assert.Contains("OrderDetailWindow/buyTypeInfo2: 红", detail);
                Assert.Contains("OrderDetailWindow/realAddressInfo: 收货地址：海底路1号", detail);
                // Request 113 fetches the detail for the order row that was opened.
                Assert.Equal("8001", run.Sent("113")[0]["oid"]);
            }
        }

        // Gold is bought through Alipay up to the Android activity; the pay result it reports is checked with the
        // server, which answers unpaid: CoroutineProvider.TryCheckPay asks again every 15 s, and after six more the buy fails.
        [Fact]
        public void GoldPurchaseRunsToTheBillingStandInAndAnUnpaidResultFails()
        {
            using (var run = new ClientRun())
            {
                // PayResult hands the order id back to the client; the 91-second wait covers the
                // first check and six retries 15 s apart (6 × 15 = 90).
                Play(run, "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickStore", "wait 1", "show",
                    "send BuyWindow OnClickItem itemParent/2", "send BuyWindow OnChoosePayMethod changePayMethodObj/0", "wait 2",
                    "send Scene PayResult BR2016050100001", "wait 91", "show");
                Assert.Contains("BuyWindow/talkInfo: 欢迎光临~咸钱可以实现很多愿望~请问需要多少咸钱呢？", run.After("show"));
                Assert.Equal("1000000103", run.Sent("92")[0]["payId"]);
                // The Alipay call is logged with the order string, the order id and the amount,
                // all from the server's order answer.
                Assert.Contains("currentActivity.AliPay(\"partner=brirofen&subject=购买30个金币&total_fee=30\", \"BR2016050100001\", \"30\")", run.Output);
                // Seven checks in all: the first one plus six retries, every one for the same
                // order id.
                Assert.Equal(7, run.Sent("57").Count);
                Assert.All(run.Sent("57"), s => Assert.Equal("BR2016050100001", s["payId"]));
                Assert.Contains("BuyWindow/resultInfo: 充值失败！", run.After("show", 2));
            }
        }

        // Only a paid answer (given here by the test itself) tops the gold up.
        [Fact]
        public void PaidResultGivenByTheTestTopsUpTheGold()
        {
            using (var run = new ClientRun())
            {
                // A paid answer: its data value 290 becomes the money shown.
                run.Reply("57", "{\"ty\":\"57\",\"cd\":\"0\",\"data\":\"290\",\"pay\":\"30\"}");
                Play(run, "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickStore", "wait 1",
                    "send BuyWindow OnClickItem itemParent/2", "send BuyWindow OnChoosePayMethod changePayMethodObj/0", "wait 2",
                    "send Scene PayResult BR2016050100001", "wait 1", "show");
                Assert.Contains("BuyWindow/resultInfo: 充值成功！", run.After("show"));
                Assert.Contains("BuyWindow/money: 290", run.After("show"));
                // A paid answer ends the checking, so no retry is sent.
                Assert.Single(run.Sent("57"));
            }
        }

        // A type must be chosen; a buy the server refuses fails without a refresh; a failed item answer shows the error tip.
        [Fact]
        public void StoreChecksTheChoiceTheBuyAnswerAndTheItemAnswer()
        {
            using (var run = new ClientRun())
            {
                Feed(run);
                // Every buy request in this run is refused.
                run.Reply("96", "{\"ty\":\"96\",\"cd\":\"-1\"}");
                // OnClickShowAddress is sent before any type is chosen, to bring up the error
                // label; then blue is picked and add is tapped twice before paying.
                Play(run, "click myUIWrapContent/0", "wait 2", "send " + Store + " OnClickShowGoodsType", "send " + Store + " OnClickShowAddress", "show",
                    "click cellList/蓝/outLine", "send " + Store + " OnClickAddBuyNumber", "send " + Store + " OnClickAddBuyNumber",
                    "send " + Store + " OnClickShowAddress", "send " + Store + " OnClickToPay", "wait 1", "send TicketBuyOrChangeWindow OnClickPay", "wait 1", "show");
                Assert.Contains(Store + "/choosePanelErrorTipLabel: 请正确选择类型", run.After("show"));
                // Two taps of add leave the number at 2, and the buy then sends pay 100, that is 2
                // × 50.
                Assert.Contains(Store + "/choosePanelNumberChooseLabel: 2", run.After("show", 2));
                Assert.Contains("TicketBuyOrChangeWindow/overInfo: 入手失败", run.After("show", 2));
                Assert.Equal(("颜色:蓝", "2", "100"), (run.Sent("96")[0]["kd"], run.Sent("96")[0]["num"], run.Sent("96")[0]["pay"]));
                // A refused buy sends no refresh.
                Assert.Empty(run.Sent("99"));
            }
            // A fresh run, so the failed item answer is tested on its own.
            using (var run = new ClientRun())
            {
                Feed(run);
                run.Reply("98", "{\"ty\":\"98\",\"cd\":\"-1\"}");
                Play(run, "click myUIWrapContent/0", "wait 1", "show");
                // A failed item answer shows the error tip and no item window opens.
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show"));
                Assert.DoesNotContain(Store + "/titleLabel", run.After("show"));
            }
        }

        // A store price follows the sale for the number bought; an auction counts down to its end
        // (no server clock given: no difference to the local one) and shows zero once it is over.
        [Fact]
        public void StorePricesFollowTheSaleAndAuctionsCountDownToTheirEnd()
        {
            // Calls Factory directly, without a client run; the first argument is passed as null.
            StoreItemInfoClass item = Factory.CreateStoreItemInfo(null, (Hashtable)MiniJSON.jsonDecode(
                "{\"sta\":\"1\",\"gold\":\"300\",\"tt\":\"30\",\"sale\":\"0.8\",\"cond\":[[\"颜色\",\"红\",\"蓝\"]]}"), "501");
            // With gold 300, tt 30 and sale 0.8: 300 × 2 × 0.8 = 480 for two units, and 30 × 1 ×
            // 0.8 = 24 tickets for one.
            Assert.Equal((480, 24), (item.NeedPayMoneyNumber(2), item.NeedPayTicketNumber(1)));
            Assert.Equal(new[] { "颜色", "红", "蓝" }, item.buyConditionList[0]);
            // An end two hours from now in local time; with no server clock, subTime adds nothing,
            // and a moment has already passed, so the countdown starts with 01:59:.
            string end = DateTime.Now.AddHours(2).ToString("yyyy-MM-dd HH:mm:ss");
            BuyCardInfoClass open = Factory.CreateBuyCardInfo(null, (Hashtable)MiniJSON.jsonDecode("{\"sta\":\"0\",\"endTm\":\"" + end + "\"}"), "601");
            Assert.StartsWith("01:59:", ToolScript.GetNowSubTimeFormatSubAndMilliseconds(open.subTime, open.endTime));
            BuyCardInfoClass over = Factory.CreateBuyCardInfo(null, (Hashtable)MiniJSON.jsonDecode("{\"sta\":\"1\",\"endTm\":\"2016-05-01 00:00:00\"}"), "602");
            // An end already past gives all zeros, not a negative time.
            Assert.Equal("00:00:00.00", ToolScript.GetNowSubTimeFormatSubAndMilliseconds(over.subTime, over.endTime));
        }

        // An auction card shows its price and bids; a bid is sent, thanked, and the refreshed price shown; with 15
        // bids the "more" list loads the older ones.
        [Fact]
        public void AuctionTakesABidAndListsMoreBids()
        {
            using (var run = new ClientRun())
            {
                Feed(run);
                // The first show dumps the auction; OnClickJoin then bids the input amount, and
                // the second show dumps the thank-you tip and the refreshed page.
                Play(run, "click myUIWrapContent/1", "wait 2", "show", "send " + Auction + " OnClickJoin", "show");
                string auction = run.After("show");
                Assert.Contains(Auction + "/cardTitle: 月亮邮局·限定原画", auction);
                // The current price is 60 and the input box starts at 70, which is the money sent
                // in request 89.
                Assert.Contains(Auction + "/nowMoneyLabel: 60", auction);
                Assert.Contains(Auction + "/inputMoneyLabel: 70", auction);
                Assert.Contains(Auction + "/payCellParent/payCellPrefab(Clone)/userCell/name: 小鱼", auction);
                // A countdown other than zero shows that the auction is still open.
                Assert.DoesNotContain(Auction + "/timeLabel: 00:00:00.00", auction);
                Assert.Equal(("601", "70"), (run.Sent("89")[0]["pid"], run.Sent("89")[0]["money"]));
                string bid = run.After("show", 2);
                Assert.Contains("BuyCardTipWindow/bubbleInfo: 感谢参与！\\n愿污力赠与你幸运！", bid);
                Assert.Contains(Auction + "/nowMoneyLabel: 70", bid);
                Assert.Contains(Auction + "/payNumberLabel: 竞拍记录（3）", bid);
            }
            using (var run = new ClientRun())
            {
                Feed(run);
                // Inserts fifteen generated bids at the front of the items array in the stored
                // type-88 answer.
                run.Reply("88", System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "88.json")).Replace("\"items\": [", "\"items\": [" + Bids(15) + ","));
                Play(run, "click myUIWrapContent/1", "wait 2", "send " + Auction + " OnClickGoToMore", "wait 2", "show");
                Assert.Contains("BuyCardCellMoreWindow/myUIScrollView/myUIWrapContent/0/userCell/name: 出价人0", run.After("show"));
                // The bids already in the stored answer are listed after the generated ones.
                Assert.Contains("/userCell/name: 海星", run.After("show"));
                Assert.Equal(("601", "r1"), (run.Sent("91")[0]["pid"], run.Sent("91")[0]["rid"]));
            }
        }

        // An outbid answer (cd 1) says so and refreshes; a bid above my gold offers the shop; an ended auction shows the winning bid and takes none.
        [Fact]
        public void AuctionChecksOutbidGoldAndTheEnd()
        {
            using (var run = new ClientRun())
            {
                Feed(run);
                // cd 1 means outbid: the tip says so, and exactly one refresh request (type 90)
                // follows.
                run.Reply("89", "{\"ty\":\"89\",\"cd\":\"1\"}");
                Play(run, "click myUIWrapContent/1", "wait 2", "send " + Auction + " OnClickJoin", "show");
                Assert.Contains("BuyCardTipWindow/bubbleInfo: 莫慌，弹窗关闭后自动刷新当前价，抓紧时间！", run.After("show"));
                Assert.Single(run.Sent("90"));
            }
            using (var run = new ClientRun())
            {
                Feed(run);
                string auction = System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "88.json"));
                // Raising the auction's gold to 600 puts the bid above the user's gold, so the
                // shop opens and no bid is sent.
                run.Reply("88", auction.Replace("\"gold\": \"60\"", "\"gold\": \"600\""));
                Play(run, "click myUIWrapContent/1", "wait 2", "send " + Auction + " OnClickJoin", "show");
                Assert.Contains("BuyWindow/talkInfo: 啊……客人，您的闲钱已经花完了的样子，我来帮您充值吧？", run.After("show"));
                Assert.Empty(run.Sent("89"));
            }
            using (var run = new ClientRun())
            {
                Feed(run);
                string auction = System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "88.json"));
                // sta 1 marks the auction as ended: the page shows the winning bid, 60, and
                // OnClickJoin sends nothing.
                run.Reply("88", auction.Replace("\"sta\": \"0\"", "\"sta\": \"1\""));
                Play(run, "click myUIWrapContent/1", "wait 2", "send " + Auction + " OnClickJoin", "show");
                Assert.Contains(Auction + "/payState: [626262]拍卖已结束[-]", run.After("show"));
                Assert.Contains(Auction + "/Widget3Number: 60", run.After("show"));
                Assert.Empty(run.Sent("89"));
            }
        }

        // A crowdfunding shows its goal and progress and is joined; a candidates call lists its posts and its
        // join opens the Android activity; a vote is cast; a linked image opens its page; reward heads (imageLoad) show.
        [Fact]
        public void CrowdfundingIsJoinedCandidatesListedAndAVoteCast()
        {
            using (var run = new ClientRun())
            {
                Feed(run);
                string me = System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "1.json"));
                // The login answer's kd is set to 1 for this run.
                run.Reply("1", me.Replace("\"kd\": \"0\"", "\"kd\": \"1\""));
                VoteCard(run);
                // Joins the crowdfunding, goes back, opens the candidates and drags down to load
                // more, joins, goes back, votes for v2 on the vote card, then clicks its picture;
                // each show dumps one stage.
                Play(run, "click myUIWrapContent/2", "wait 2", "show", "send CrowdfundingInfoWindow OnClickShowJoin", "wait 1", "send RewardTipWindow Join", "wait 1", "show",
                    "wait 5", "send CrowdfundingInfoWindow OnClickBack", "wait 1",
                    "click myUIWrapContent/3", "wait 2", "drag CandidatesInfoWindow/MainScroolView -2000", "wait 2", "show",
                    "send CandidatesInfoWindow OnClickJoin", "wait 1", "send CandidatesInfoWindow OnClickBack", "wait 1",
                    "click myUIWrapContent/4", "wait 3", "click VoteItem(Clone)/v2", "wait 1", "click CardImage/00000", "wait 1", "show");
                string crow = run.After("show");
                Assert.Contains("CrowdfundingInfoWindow/TitleLabel: 深海灯塔画集众筹", crow);
                Assert.Contains("CrowdfundingInfoWindow/progressValue/Label: 50%", crow);
                Assert.Contains("CrowdfundingInfoWindow/stageGroup/2/down: 实体画集", crow);
                Assert.Contains("CrowdfundingInfoWindow/widget4Grid/0/goldInfo: 赏赐 500 金", crow);
                Assert.Contains("RewardTipWindow/overLabel: 参与众筹成功", run.After("show", 2));
                // zId is the crowdfunding card's sid 701, with gold 10 and ct 1.
                Assert.Equal(("701", "10", "1"), (run.Sent("36")[0]["zId"], run.Sent("36")[0]["gold"], run.Sent("36")[0]["ct"]));
                string cand = run.After("show", 3);
                Assert.Contains("CandidatesInfoWindow/TitleLabel: 灯塔守护者征集", cand);
                Assert.Contains("CandidatesInfoWindow/MainScroolView/myUIWrapContent/001/userName: 小鱼", cand);
                // The candidate ids loaded by the drag go out in request 42 joined by a comma.
                Assert.Equal("2001,2002", run.Sent("42")[0]["id"]);
                Assert.Contains("currentActivity.OpenNewTopic(\"4\", \"sinaweibo_user_1\", \"801\", \"cand/cand801.png\", \"1\"", run.Output);
                string vote = run.After("show", 4);
                Assert.Contains("VoteDetails/voteStateLabel: 您已投票", vote);
                // Choice v2's 5 votes plus this one give 6.
                Assert.Contains("VoteDetails/VOTE/VoteItem(Clone)/VotesLabel: 6票", vote);
                Assert.Equal(("v2", "1005"), (run.Sent("86")[0]["vid"], run.Sent("86")[0]["pid"]));
                // Clicking the picture sends its goto id, and the goto's url is then opened.
                Assert.Equal("g1", run.Sent("104")[0]["ccid"]);
                Assert.Contains("OpenURL http://story.example/g1", run.Output);
            }
        }
    

        // The reward heads of a story page are loaded by imageLoad, placed from the right.
        [Fact]
        public void StoryRewardHeadsAreLoadedByImageLoad()
        {
            using (var run = new ClientRun())
            {
                // Played without SignIn: the starting visitor opens the world tab and story 301.
                run.Play("wait 3", "send RecommendWindow/mainMenuPrefab(Clone) OnClickWorld", "wait 2",
                    "send PanelWorld1/allStoryParent/theScrollView/parentWrapContent/0 OnClickItem 301", "wait 2", "show");
                // The head appears in rewardHeadList4 while rewardHeadList3 stays absent, so the
                // heads are placed starting from the last slot.
                Assert.Contains("StoryInfoWindow/rewardHeadList4: [image author202.jpg", run.After("show"));
                Assert.DoesNotContain("StoryInfoWindow/rewardHeadList3", run.After("show"));
            }
        }

        // A failed candidates answer shows the error tip; no more candidate posts says so; a failed vote
        // shows the error tip and takes no vote; a failed crowdfunding answer leaves the page empty.
        [Fact]
        public void CandidatesVotesAndCrowdfundingHandleFailedAnswers()
        {
            using (var run = new ClientRun())
            {
                Feed(run);
                // Candidates (type 41) and crowdfunding (type 35) answers both fail in this run.
                run.Reply("41", "{\"ty\":\"41\",\"cd\":\"-1\"}");
                run.Reply("35", "{\"ty\":\"35\",\"cd\":\"-1\"}");
                Play(run, "click myUIWrapContent/3", "wait 1", "show", "send CandidatesInfoWindow OnClickBack", "wait 1",
                    "click myUIWrapContent/2", "wait 2", "show");
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show"));
                Assert.DoesNotContain("CandidatesInfoWindow/TitleLabel", run.After("show"));
                // A failed crowdfunding answer shows no title, so the page stays empty.
                Assert.DoesNotContain("CrowdfundingInfoWindow/TitleLabel", run.After("show", 2));
            }
            using (var run = new ClientRun())
            {
                Feed(run);
                // An empty cards list leaves nothing to load when the list is dragged down.
                run.Reply("41", System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "41.json")).Replace("\"cards\": [\"2001\", \"2002\"]", "\"cards\": []"));
                run.Reply("86", "{\"ty\":\"86\",\"cd\":\"-1\"}");
                VoteCard(run);
                Play(run, "click myUIWrapContent/3", "wait 2", "drag CandidatesInfoWindow/MainScroolView -2000", "wait 3", "show",
                    "send CandidatesInfoWindow OnClickBack", "wait 1", "click myUIWrapContent/4", "wait 3", "click VoteItem(Clone)/v2", "show");
                // The load-more request (type 49) is sent with no "0".
                Assert.Equal("0", run.Sent("49")[0]["no"]);
                // The refresh footer says there are no more, and no candidate row is built.
                Assert.Contains("CandidatesInfoWindow/refreshPrefab(Clone)/downLoadingLabel: 暂无更多", run.After("show"));
                Assert.DoesNotContain("CandidatesInfoWindow/MainScroolView/myUIWrapContent/000", run.After("show"));
                Assert.Equal("v2", run.Sent("86")[0]["vid"]);
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show", 2));
                // A refused vote shows the error tip, and no voted state is shown.
                Assert.DoesNotContain("voteStateLabel", run.After("show", 2));
            }
        }
    }
}
