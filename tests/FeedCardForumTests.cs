/*
 * Drives the client end to end through ClientRun. Each test starts a fresh server with its own
 * copy of the reply files, and may edit or replace a reply by its type number. It then plays
 * console commands in the player process and checks the printed screen dumps and the requests the
 * server got. After("show", n) picks what the n-th show command printed, and Sent(ty) lists that
 * type's requests in arrival order. Tests that need a signed-in user call Play, which puts the
 * SignIn steps first; the others call run.Play directly. The last test calls the card detail
 * parser in-process.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Brirofen.Tests
{
    // The recommend feed (hot banners, ads, refresh), the care feed, the card detail (floors, like, collect,
    // quick reply, reply through the Android activity, report, delete, floor details, big image) and the forums
    // (lists, a new topic through the Android activity), each from the start.
    public class FeedCardForumTests
    {
        // The start signs in as a visitor; a visitor's tap on the forum offers the sign-in, and WeChat signs in.
        static readonly string[] SignIn =
        {
            "wait 3",
            "send RecommendWindow OnClickForum",
            "click VistorLoginWindow/BtnWBLogin",
            "send LoginWindow WXLogin",
            "wait 3",
        };

        /// <summary>
        /// SignIn holds no show command, so After("show", n) counts still start at the test's own
        /// first show. Sent lists, however, also hold any requests made while signing in.
        /// </summary>
        static string Play(ClientRun run, params string[] commands) => run.Play(SignIn.Concat(commands).ToArray());

        /// <summary>
        /// Edits the run's own copy of a reply with a plain text replace, so other runs keep the
        /// shipped reply. If the from text is not found, nothing changes and the test runs against
        /// the shipped reply.
        /// </summary>
        static void EditReply(ClientRun run, string ty, string from, string to)
        {
            string path = Path.Combine(run.Folder, "replies", ty + ".json");
            File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
        }

        // The page after card 1003, which the server answers to the pull-up.
        const string OlderCards = "{\"ty\":\"29\",\"cd\":\"0\",\"data\":[{\"id\":\"1005\",\"sid\":\"1005\",\"ty\":\"1\",\"uTy\":\"0\",\"kd\":\"0\",\"title\":\"雨夜车站\",\"tx\":\"末班车总在雨夜晚点。\","
            + "\"time\":\"2016-04-30 22:00:00\",\"img\":[],\"rNum\":\"7\",\"lNum\":\"1\",\"cNum\":\"0\",\"sNum\":\"0\",\"auId\":\"204\",\"imgUrl\":\"head/author204.jpg\",\"imgVer\":\"0\",\"nNa\":\"等车的人\",\"lv\":\"1\"}]}";

        [Fact]
        public void RecommendFeedShowsHotBannersAndAdsAndRefreshesBothWays()
        {
            // Disposing the run at the end of the block stops its server and deletes its temporary
            // folder.
            using (var run = new ClientRun())
            {
                // Rewrites the ad field of reply 1 from 0 to 3, which the adParent checks below
                // depend on. The match needs the file's exact spacing.
                EditReply(run, "1", "\"ad\": \"0\"", "\"ad\": \"3\"");
                // Keeps the handler ClientRun installed, so the wrapper below still passes every
                // line on to ServerLog.
                var log = run.Server.Log;
                // Once a logged line contains ty=29 id=1003 (the pull-up after card 1003), the ty
                // 29 reply file is overwritten with OlderCards. Each matching line rewrites it
                // again.
                run.Server.Log = line => { if (line.Contains("ty=29 id=1003")) run.Reply("29", OlderCards); log(line); };
                run.Play("wait 3", "show",
                    "click RecommendWindow/myUIScrollView/myUIWrapContent/3",
                    "send RecommendWindow/refreshPrefab(Clone) OnClickRefresh", "wait 2", "show",
                    "drag RecommendWindow/myUIScrollView 300", "wait 2", "drag RecommendWindow/myUIScrollView -2000", "wait 2", "show",
                    "click RecommendWindow/adParent/0", "wait 2", "show");
                // The first show dumps the feed as loaded, before the item click, the refresh and
                // the drags.
                string first = run.After("show");
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", first);
                Assert.Contains("RecommendWindow/adParent/1: [image banner2.png", first);
                Assert.Contains("myUIWrapContent/3/userName: 小鱼商城", first);
                Assert.Contains("[Application] OpenURL http://ad.example/card1", run.Output);
                // The first ty 107 request carries the same url that the start printed as an
                // OpenURL call.
                Assert.Equal("http://ad.example/card1", run.Sent("107")[0]["ul"]);
                Assert.Contains("myUIWrapContent/2/mainTitle: [000000]猫咪的第九条命[-]", run.After("show", 2));
                // the refresh button and a pull-down ask for the newest page; a pull-up for the page after the last card
                var pages = run.Sent("29");
                Assert.Equal(new[] { "", "", "", "1003" }, pages.Select(p => p["id"]).ToArray());
                // Only the fourth ty 29 request, the one with id 1003, is checked for num 3.
                Assert.Equal("3", pages[3]["num"]);
                // The third show comes after both drags, so the OlderCards title must be on screen
                // by then.
                Assert.Contains("mainTitle: [000000]雨夜车站[-]", run.After("show", 3));
                Assert.Equal("1", run.Sent("85")[0]["id"]);
                Assert.Equal("1001", run.Sent("13")[0]["pId"]);
                Assert.Contains("CardShowWindow/Title: 主题帖", run.After("show", 4));
            }
        }

        [Fact]
        public void RecommendFeedThatFailsShowsNoMoreAndNoCards()
        {
            using (var run = new ClientRun())
            {
                // The feed reply becomes a bare cd of -1 with no data. The screen must then show
                // the no-more label and no card row at index 0.
                run.Reply("29", "{\"ty\":\"29\",\"cd\":\"-1\"}");
                run.Play("wait 3", "show");
                string screen = run.After("show");
                Assert.Contains("RecommendWindow/refreshPrefab(Clone)/downLoadingLabel: 暂无更多", screen);
                Assert.DoesNotContain("myUIWrapContent/0/", screen);
            }
        }

        [Fact]
        public void CareFeedShowsTheFollowedAuthorsCardsAndOpensOne()
        {
            using (var run = new ClientRun())
            {
                run.Play("wait 3", "send RecommendWindow OnClickCareButton", "wait 2", "show",
                    "click CareWindow/myUIScrollView/myUIWrapContent/1", "wait 2", "show");
                string screen = run.After("show");
                Assert.Contains("CareWindow/myUIScrollView/myUIWrapContent/0/mainTitle: [000000]月亮邮局[-]", screen);
                Assert.Contains("CareWindow/myUIScrollView/myUIWrapContent/1/textInfo: 月亮邮局今天不营业，邮差去海边捡贝壳了。", screen);
                // The first ty 30 request has an empty id, like the first-page requests of the
                // recommend feed.
                Assert.Equal("", run.Sent("30")[0]["id"]);
                Assert.Equal("1004", run.Sent("13")[0]["pId"]);
                Assert.Contains("CardShowWindow/Title: 主题帖", run.After("show", 2));
            }
        }

        [Fact]
        public void CareFeedWithNoCardsShowsAnEmptyList()
        {
            using (var run = new ClientRun())
            {
                run.Reply("30", "{\"ty\":\"30\",\"cd\":\"0\",\"data\":[]}");
                run.Play("wait 3", "send RecommendWindow OnClickCareButton", "wait 2", "show");
                // Single: an empty data list must not lead to a second ty 30 request within the
                // two waits.
                Assert.Single(run.Sent("30"));
                Assert.DoesNotContain("CareWindow/myUIScrollView/myUIWrapContent/0", run.After("show"));
            }
        }

        [Fact]
        public void CardDetailShowsFloorsAndSendsLikeCollectQuickReplyReplyAndReport()
        {
            using (var run = new ClientRun())
            {
                // The four show commands split the output for After. The first shows the card as
                // opened. The second comes after like, collect, BtnReply and the RefreshFloor
                // message. The third comes after the quick reply, the report and the image click.
                // The fourth comes after OnBtnShowMore on floor 00001.
                Play(run, "click RecommendWindow/myUIScrollView/myUIWrapContent/0", "wait 2", "show",
                    "click CardShowWindow/likes", "click CardShowWindow/BtnCollect",
                    "send CardShowWindow BtnReply", "wait 1", "send Scene RefreshFloor 0_5003_0_0", "wait 1", "show",
                    "wait 6", "click quickReplyPrefab(Clone)/1", "send CardShowWindow OnClickSendMessage", "wait 1",
                    "click myUIWrapContent/00000/PushTime", "type ReportWindow/otherInfo 抄袭别人的故事", "send ReportWindow OnClickSub", "wait 1",
                    "click ImageParent/CardImage/00000", "show",
                    "send myUIWrapContent/00001/Replys OnBtnShowMore", "wait 2", "show");
                string card = run.After("show");
                Assert.Contains("myUIWrapContent/00000/Title: 深海里的灯", card);
                Assert.Contains("myUIWrapContent/00001/Replys/parent/00000: [486f90ff]海底作家：[-][494949ff]谢谢喜欢！[-]", card);
                Assert.Contains("myUIWrapContent/00002/floorNum: [FA928EFF] 3楼[-]", card);
                string acted = run.After("show", 2);
                Assert.Contains("CardShowWindow/likes: [sprite posts_icon_liked]", acted);
                Assert.Contains("CardShowWindow/BtnCollect: [sprite posts_icon_collected]", acted);
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_08]", acted);
                Assert.Equal("1001", run.Sent("15")[0]["id"]);
                Assert.Equal("201", run.Sent("28")[0]["auid"]);
                // The reply goes out as a printed currentActivity.OpenReply call. It must start
                // with the signed-in id wechat_user_1, card 1001 and author 201.
                Assert.Contains("currentActivity.OpenReply(\"wechat_user_1\", \"1001\", \"201\"", run.Output);
                Assert.True(run.Sent("14").Count >= 2);
                Assert.Equal("笑死我了", run.Sent("34")[0]["text"]);
                // The text typed into ReportWindow/otherInfo must arrive as the description of the
                // first ty 58 request.
                Assert.Equal("抄袭别人的故事", run.Sent("58")[0]["description"]);
                Assert.Contains("BigImageWindow/parentGrid/0: [image card1.png", run.After("show", 3));
                string floor = run.After("show", 4);
                Assert.Contains("FloorDetils/title: 2楼", floor);
                Assert.Contains("FloorDetils/Card/Replys/parent/00001: [486f90ff]小海马：[-][494949ff]我也很喜欢。[-]", floor);
                Assert.Equal("5001", run.Sent("62")[0]["id"]);
            }
        }

        // My own card (its author signed in): a reply to a floor through the activity shows on that floor; deleting the
        // card goes back to the Recommend feed, which keeps its own cards (no forum list is asked for).
        [Fact]
        public void CardDetailRepliesToAFloorAndDeletesMyOwnCard()
        {
            using (var run = new ClientRun())
            {
                // Makes card 1001's author the signed-in WeChat user, so the delete path is open.
                // The replace text must match reply 13 exactly, spacing included.
                EditReply(run, "13", "\"auId\": \"201\", \"imgUrl\": \"head/author201.jpg\"", "\"auId\": \"wechat_user_1\", \"imgUrl\": \"head/author201.jpg\"");
                // Changes the name and text in reply 62, so the floor reply shown after
                // RefreshFloor can be told apart from the shipped one.
                EditReply(run, "62", "\"nNa\": \"小海马\", \"text\": \"我也很喜欢。\"", "\"nNa\": \"海里的林小鱼\", \"text\": \"灯会一直亮着。\"");
                Play(run, "click RecommendWindow/myUIScrollView/myUIWrapContent/0", "wait 2",
                    "send myUIWrapContent/00001 btnReplyFloor", "wait 1", "send Scene RefreshFloor 0_2_0", "wait 2", "show",
                    "click myUIWrapContent/00000/PushTime", "show", "send DeleteWindow OnClickSureDelete", "wait 2", "show");
                // For a floor reply, the printed OpenReply call carries two more arguments than
                // the card reply above: the floor 5001 and 301.
                Assert.Contains("currentActivity.OpenReply(\"wechat_user_1\", \"1001\", \"wechat_user_1\", \"5001\", \"301\"", run.Output);
                Assert.Equal("5001", run.Sent("62")[0]["id"]);
                Assert.Contains("myUIWrapContent/00001/Replys/parent/00001: [486f90ff]海里的林小鱼：[-][494949ff]灯会一直亮着。[-]", run.After("show"));
                // Output has the error stream appended, so this also catches exceptions printed to
                // stderr.
                Assert.DoesNotContain("Exception", run.Output);
                Assert.Contains("DeleteWindow/title: 确认删除当前帖子？", run.After("show", 2));
                Assert.Equal("1001", run.Sent("55")[0]["id"]);
                string back = run.After("show", 3);
                Assert.DoesNotContain("CardShowWindow", back);
                Assert.Contains("RecommendWindow/myUIScrollView/myUIWrapContent/0/mainTitle: [000000]深海里的灯[-]", back);
                // Ty 31 and 32 are the forum requests checked in the forum tests below. Neither
                // may be sent after the delete.
                Assert.Empty(run.Sent("31"));
                Assert.Empty(run.Sent("32"));
            }
        }

        [Fact]
        public void CardDetailGuardsVisitorsEmptyReportsDeletedCardsAndMutedUsers()
        {
            // Three separate runs, each with its own server and reply copies, so a reply replaced
            // in one run does not reach the next.
            using (var run = new ClientRun())
            {
                // a visitor's like offers the sign-in and sends nothing
                run.Play("wait 3", "click RecommendWindow/myUIScrollView/myUIWrapContent/0", "wait 2", "click CardShowWindow/likes",
                    "click VistorLoginWindow/BtnWBLogin", "show");
                Assert.Contains("LoginWindow/", run.After("show"));
                // run.Play skips SignIn, so this like is a visitor's. No ty 15 request may be
                // sent, the kind the signed-in like sends in the test above.
                Assert.Empty(run.Sent("15"));
            }
            using (var run = new ClientRun())
            {
                // an empty report is not sent; a muted user's reply (ty 77 answers cd 0) never reaches the activity
                run.Reply("77", "{\"ty\":\"77\",\"cd\":\"0\",\"data\":\"你已被禁言\"}");
                // Play signs in first. The report dialog is submitted with no text and then
                // closed, before BtnReply triggers the ty 77 check.
                Play(run, "click RecommendWindow/myUIScrollView/myUIWrapContent/0", "wait 2",
                    "click myUIWrapContent/00000/PushTime", "send ReportWindow OnClickSub", "send ReportWindow OnClickClose",
                    "send CardShowWindow BtnReply", "wait 1");
                Assert.Empty(run.Sent("58"));
                // Exactly one ty 77 request: the reply check runs once, and its answer stops the
                // activity call.
                Assert.Single(run.Sent("77"));
                Assert.DoesNotContain("currentActivity.OpenReply", run.Output);
            }
            using (var run = new ClientRun())
            {
                // a deleted card (cd 5) shows its tip
                run.Reply("13", "{\"ty\":\"13\",\"cd\":\"5\"}");
                // No sign-in here: opening a card from the feed works as a visitor too, as in the
                // first run above.
                run.Play("wait 3", "click RecommendWindow/myUIScrollView/myUIWrapContent/0", "wait 2", "show");
                Assert.Contains("SingleTipWindow/image:", run.After("show"));
                Assert.DoesNotContain("myUIWrapContent/00000/Title", run.After("show"));
            }
        }

        [Fact]
        public void ForumShowsItsCardsAndSendsANewTopicThroughTheActivity()
        {
            using (var run = new ClientRun())
            {
                // The first show is the forum list after OnClickForum. The second comes after
                // OnClickSendCard on the first forum window. The third comes after top bar 0 opens
                // the second window, OnClickSendCard, a saved draft and the RefreshCard message.
                Play(run, "send RecommendWindow OnClickForum", "wait 2", "show",
                    "send PanelBBSWindow OnClickSendCard", "show",
                    "send PanelBBSWindow OnClickTopBar0", "wait 2",
                    "send PanelBBSWindow1 OnClickSendCard", "wait 1",
                    "send Scene SaveSendCardInfo draft", "send Scene RefreshCard 0", "wait 2", "show");
                Assert.Contains("PanelBBSWindow/myUIScrollView/myUIWrapContent/0/mainTitle: [000000]今天的海很蓝[-]", run.After("show"));
                Assert.Contains("PanelBBSWindow/myUIScrollView/myUIWrapContent/1/userName: 小海马", run.After("show"));
                // The first ty 32 request joins the card ids with a comma: 2001, then 2002.
                Assert.Equal("2001,2002", run.Sent("32")[0]["id"]);
                // forum 1 asks a plain user to pass the test first
                Assert.Contains("GoToAskTipWindow/payLabel: (0/100)", run.After("show", 2));
                Assert.Contains("currentActivity.OpenNewTopic(\"1\", \"wechat_user_1\", \"\", \"\", \"2\"", run.Output);
                // The ty 31 requests carry fid 1, then fid 2 twice, in the order they reached the
                // server.
                Assert.Equal(new[] { "1", "2", "2" }, run.Sent("31").Select(r => r["fid"]).ToArray());
                Assert.Contains("PanelBBSWindow1/myUIScrollView/myUIWrapContent/0/userName: 路过的鲸", run.After("show", 3));
            }
        }

        [Fact]
        public void ForumWithoutCardIdsShowsNoMoreAndAMutedUserCannotPost()
        {
            using (var run = new ClientRun())
            {
                // With ty 31 a bare cd of -1, no card ids come back. So no ty 32 request may
                // follow, and the list shows the no-more label.
                run.Reply("31", "{\"ty\":\"31\",\"cd\":\"-1\"}");
                run.Reply("77", "{\"ty\":\"77\",\"cd\":\"0\",\"data\":\"你已被禁言\"}");
                Play(run, "send RecommendWindow OnClickForum", "wait 2",
                    "send PanelBBSWindow OnClickTopBar0", "wait 2", "send PanelBBSWindow1 OnClickSendCard", "wait 1", "show");
                string screen = run.After("show");
                Assert.Contains("PanelBBSWindow1/refreshPrefab(Clone)/downLoadingLabel: 暂无更多", screen);
                Assert.Single(run.Sent("77"));
                Assert.Empty(run.Sent("32"));
                // The ty 77 answer stops the new-topic call, as it stops the reply call in the
                // card test above.
                Assert.DoesNotContain("currentActivity.OpenNewTopic", run.Output);
            }
        }

        [Fact]
        public void CardDetailParserPutsTheMainFloorFirstThenHotThenNewFloors()
        {
            // A hand-written reply has one hot floor h1 by author 7, the card's own author. It
            // also has one new floor f1 by author 8, holding a layer reply l1 by author 7.
            var ht = (Hashtable)MiniJSON.jsonDecode("{\"pTy\":\"1\",\"like\":\"1\",\"title\":\"T\",\"text\":\"main\",\"auId\":\"7\",\"hot\":[{\"rId\":\"h1\",\"fNum\":\"9\",\"auId\":\"7\"}],\"floor\":[{\"rId\":\"f1\",\"fNum\":\"2\",\"auId\":\"8\",\"layer\":[{\"id\":\"l1\",\"auId\":\"7\",\"text\":\"hi\"}]}]}");
            // The card id 42 is passed apart from the table, and the first argument is null.
            TopicInfoClass topic = Factory.CreateUserSendCardDetailInfo(null, ht, "42");
            Assert.Equal(CardType.theme, topic.cardType);
            // replayList starts with a floor built from the card itself under id 42, then the hot
            // floors, then the new floors.
            Assert.Equal(new[] { "42", "h1", "f1" }, topic.replayList.Select(r => r.id).ToArray());
            // The main floor is numbered 1 even though the card table has no fNum.
            Assert.Equal("1", topic.replayList[0].floornumber);
            Assert.True(topic.replayList[1].isHotOrNew);
            // isSender follows auId against the card's auId 7. h1 (7) is a sender and f1 (8) is
            // not, while f1's layer reply l1 (7) is.
            Assert.True(topic.replayList[1].isSender);
            Assert.False(topic.replayList[2].isSender);
            Assert.True(topic.replayList[2].info[0].isSender);
            // A new floor gets the card's title as its pTitle.
            Assert.Equal("T", topic.replayList[2].pTitle);
        }
    }
}
