/*
 * Drives the client through scripted runs and checks the dumped pages and the requests it sent,
 * and also calls the reply handler and the notice factory directly. Most scripted tests go through
 * Play, which puts the Weibo sign-in before their own steps; tests that need a visitor or a
 * different sign-in call run.Play themselves. The assertions pair After("show", n) with the nth
 * show command of the script, and Sent(type) gives the requests of one type as key-value maps.
 * Named and Reply change the canned answers, so both are called before the script is played.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace Brirofen.Tests
{
    // Users (my page, home pages, my info, heads and names), follows, fans and search, my cards and
    // collections, notices: each from the start, signed in through Weibo where the job is not for visitors.
    public class UserNoticeTests
    {
        // The start signs in as a visitor; a visitor's tap on "fans" offers the sign-in, and Weibo signs in.
        static readonly string[] SignIn =
        {
            "wait 3",
            "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe",
            "send UserInfoWindow OnClickFans",
            "click VistorLoginWindow/BtnWBLogin",
            "send LoginWindow WeiboLogin",
            "wait 2",
            "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe",
            "wait 1",
        };

        /// <summary>
        /// Concatenating keeps SignIn first, so every step given here starts on the Me page of a
        /// signed-in user, because SignIn ends by reopening it; the string run.Play returns is
        /// passed on unchanged.
        /// </summary>
        static string Play(ClientRun run, params string[] commands) => run.Play(SignIn.Concat(commands).ToArray());

        /// <summary>
        /// Renames the signed-in user by replacing every occurrence of the visitor placeholder name
        /// in replies/1.json under the run folder. It edits the file on disk, so it must run before
        /// Play; if the placeholder is absent the file is written back unchanged.
        /// </summary>
        static void Named(ClientRun run, string name)
        {
            string path = Path.Combine(run.Folder, "replies", "1.json");
            File.WriteAllText(path, File.ReadAllText(path).Replace("观光客", name));
        }

        /// <summary>
        /// The script has three show commands: the Me page after sign-in, the edit page once the
        /// head picker is open, and the Me page again after saving and going back; the assertions
        /// read them in that order.
        /// </summary>
        [Fact]
        public void MyPageShowsMyNumbersAndSavesTheNewNameAndHead()
        {
            using (var run = new ClientRun())
            {
                Named(run, "林小鱼");
                Play(run, "show",
                    "send UserInfoWindow OnClickGoChangeUserInfo", "wait 2",
                    "click UserInfoChangeWindow/BtnImage", "wait 1", "show",
                    "click UserInfoChangeWindow/mGrid/1", "type UserInfoChangeWindow/mainNameInput 海里的林小鱼",
                    "send UserInfoChangeWindow SaveInfo", "wait 1",
                    "send UserInfoChangeWindow GoBack", "wait 2", "show");
                string page = run.After("show");
                Assert.Contains("UserInfoWindow/name: 林小鱼", page);
                Assert.Contains("UserInfoWindow/moneyNumber: 260", page);
                Assert.Contains("UserInfoWindow/careNumber: 5", page);
                Assert.Contains("UserInfoWindow/fansNumber: 8", page);
                Assert.Contains("UserInfoWindow/noticePoint/noticeNumber: 2", page);
                // Grid entry 2 shows head2, matching how clicking entry 1 leads to head/head1.jpg
                // and hdty 1 in the saved request below.
                Assert.Contains("UserInfoChangeWindow/mGrid/2/ImgName: head2", run.After("show", 2));
                // The type 110 save request carries the typed name in nn together with the picked
                // head in hd and hdty, so these three checks cover both edits in one request.
                Assert.Equal("海里的林小鱼", run.Sent("110")[0]["nn"]);
                Assert.Equal("head/head1.jpg", run.Sent("110")[0]["hd"]);
                Assert.Equal("1", run.Sent("110")[0]["hdty"]);
                // The third dump shows that the Me page itself takes the new name after GoBack,
                // not only the request sent to the server.
                Assert.Contains("UserInfoWindow/name: 海里的林小鱼", run.After("show", 3));
            }
        }

        /// <summary>
        /// Runs as a visitor, without SignIn: tapping the head on card 1 sends a type 8 request
        /// with objId 202, and the dumped home page shows that writer's name, fans, intro and
        /// latest story row.
        /// </summary>
        [Fact]
        public void CardHeadsOpenTheWritersHomePages()
        {
            using (var run = new ClientRun())
            {
                run.Play("wait 3", "click myUIWrapContent/1/head", "wait 2", "show");
                string page = run.After("show");
                Assert.Equal("202", run.Sent("8")[0]["objId"]);
                Assert.Contains("HomePage/HeadItem/nameLabel: 月下邮差", page);
                Assert.Contains("HomePage/HeadItem/fansNumberLabel: 310", page);
                Assert.Contains("HomePage/presentLabel: [828282]只写寄往月亮的信[-]", page);
                Assert.Contains("HomePage/myUIScrollView/myUIWrapContent/0/StoryPresent/NumOfTopic: [696969]最近更新到第12话[-]", page);
            }
        }

        [Fact]
        public void MyInfoForPrizesIsCheckedThenSaved()
        {
            using (var run = new ClientRun())
            {
                // OnClickSure is pressed three times: with nothing typed, with a five-digit phone
                // and with an eleven-digit phone. A show follows each press, so the three dumps
                // hold the empty-form message, the phone error with its message, and the saved
                // message.
                Play(run, "send UserInfoWindow OnClickSetting", "wait 1", "send PanelSetting OnClickSetUserInfo", "wait 1",
                    "send MyUserInfoSetWindow OnClickSure", "show",
                    "type MyUserInfoSetWindow/NameLabel 林小鱼", "type MyUserInfoSetWindow/AdressLabel 海底路1号",
                    "type MyUserInfoSetWindow/phoneLabel 12345", "send MyUserInfoSetWindow OnClickSure", "show",
                    "type MyUserInfoSetWindow/phoneLabel 13800138000", "send MyUserInfoSetWindow OnClickSure", "wait 1", "show");
                Assert.Contains("infoLabel: 卟卟~出错了！ 您还什么都没填呢！可有遗言交待？", run.After("show"));
                Assert.Contains("MyUserInfoSetWindow/phoneNumError: [sprite icon_error]", run.After("show", 2));
                Assert.Contains("infoLabel: 卟卟~出错了！ 信息真的都填好了？你确定？", run.After("show", 2));
                // Single shows that the two rejected presses never reach the server; only the
                // third, valid form sends a type 26 request.
                Assert.Single(run.Sent("26"));
                Assert.Equal("13800138000", run.Sent("26")[0]["phone"]);
                Assert.Contains("infoLabel: 保存成功！还有什么需要修改的吗？", run.After("show", 3));
            }
        }

        [Fact]
        public void FollowsFansAndSearchListUsersAndFollowSendsTheUser()
        {
            using (var run = new ClientRun())
            {
                // Opens the follow list and goes back, opens the fans list, toggles follow on fan
                // rows 1 and 0, and finally taps fan row 0 to open that user's home page.
                Play(run, "send UserInfoWindow OnClickFollow", "wait 2", "show", "send MyFollowWindow OnClickBackButton", "wait 1",
                    "send UserInfoWindow OnClickFans", "wait 2", "show",
                    "click MyFansWindow/myUIScrollView/myUIWrapContent/1/followButton",
                    "send MyFansWindow OnClickNotFollow myUIScrollView/myUIWrapContent/0",
                    "click MyFansWindow/myUIScrollView/myUIWrapContent/0", "wait 2", "show");
                Assert.Contains("MyFollowWindow/myUIScrollView/myUIWrapContent/0/name: 海底作家", run.After("show"));
                Assert.Contains("MyFollowWindow/myUIScrollView/myUIWrapContent/1/fansNumber: 粉丝：310", run.After("show"));
                Assert.Contains("MyFansWindow/TitleLabel: 我的粉丝", run.After("show", 2));
                Assert.Contains("MyFansWindow/myUIScrollView/myUIWrapContent/1/name: 九命猫", run.After("show", 2));
                // Joining add and friId into one string lets a single ordered Equal check both
                // values of both type 4 sends as well as which one came first.
                Assert.Equal(new[] { "0:203", "1:202" }, run.Sent("4").Select(s => s["add"] + ":" + s["friId"]));
                Assert.Contains("HomePage/HeadItem/nameLabel: 月下邮差", run.After("show", 3));
            }
        }

        [Fact]
        public void SearchListsTheRecommendedUsers()
        {
            using (var run = new ClientRun())
            {
                // Runs as a visitor; the search window fills its list without any typed query.
                run.Play("wait 3", "send RecommendWindow OnClickSearchButton", "wait 1", "show");
                // Keeps only dumped lines that are name fields of search result rows holding the
                // placeholder text; exactly ten such rows must appear.
                string[] names = run.After("show").Split('\n').Where(l => l.StartsWith("SearchWindow/myUIScrollView/myUIWrapContent/") && l.Contains("/name: 关注或粉丝")).ToArray();
                Assert.Equal(10, names.Length);
            }
        }

        [Fact]
        public void VisitorsAreOfferedTheSignInInsteadOfFollowing()
        {
            using (var run = new ClientRun())
            {
                // The visitor opens writer 201's home page from card 0 and taps follow; the
                // sign-in offer appears instead, and choosing Weibo there opens the login window.
                run.Play("wait 3", "click myUIWrapContent/0/head", "wait 2", "click HomePage/HeadItem/followButton",
                    "click VistorLoginWindow/BtnWBLogin", "show");
                Assert.Equal("201", run.Sent("7")[0]["objId"]);
                Assert.Contains("LoginWindow/Fishlogin: [image Texture/ImageFile/kphm_zy_1", run.After("show"));
                // While signed out, no type 4 follow request may be sent at all.
                Assert.Empty(run.Sent("4"));
            }
        }

        [Fact]
        public void FailedListsShowTheErrorTip()
        {
            using (var run = new ClientRun())
            {
                // One list type is made to fail with cd -1 and the other to succeed with tot 0 and
                // no data. The first show must then hold the zero count and no rows, the second
                // the error tip and no fan rows.
                run.Reply("6", "{\"ty\":\"6\",\"cd\":\"-1\"}");
                run.Reply("5", "{\"ty\":\"5\",\"cd\":\"0\",\"tot\":\"0\",\"data\":[]}");
                Play(run, "send UserInfoWindow OnClickFollow", "wait 2", "show", "send MyFollowWindow OnClickBackButton", "wait 1",
                    "send UserInfoWindow OnClickFans", "show");
                Assert.DoesNotContain("myUIWrapContent/0", run.After("show"));
                Assert.Contains("MyFollowWindow/CountNumberLabel: (0)", run.After("show"));
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show", 2));
                Assert.DoesNotContain("MyFansWindow/myUIScrollView/myUIWrapContent/0", run.After("show", 2));
            }
        }

        [Fact]
        public void MyCardsAndCollectionsListTheServersCardsAndUncollectSendsTheCard()
        {
            using (var run = new ClientRun())
            {
                // Three shows: my cards list, the collect list after collect is tapped on its row
                // 0, and my cards list after both cards are deleted. Row 1 is deleted before row
                // 0, so the second delete targets row 0, which stays present whether or not the
                // list closes the gap.
                Play(run, "send UserInfoWindow OnClickOwnBBS", "wait 2", "show",
                    "send MyCardListWindow OnClickMyCollect", "wait 2",
                    "send MyCollectListWindow/myUIScrollView/myUIWrapContent/0 OnClickCollect", "wait 1", "show",
                    "send MyCollectListWindow OnClickBackButton", "wait 2", "send UserInfoWindow OnClickOwnBBS", "wait 2",
                    "send MyCardListWindow/myUIScrollView/myUIWrapContent/1 OnClickDelete", "send DeleteWindow OnClickSureDelete", "wait 2",
                    "send MyCardListWindow/myUIScrollView/myUIWrapContent/0 OnClickDelete", "send DeleteWindow OnClickSureDelete", "wait 2", "show");
                Assert.Contains("MyCardListWindow/CountNumberLabel: (2)", run.After("show"));
                Assert.Contains("MyCardListWindow/myUIScrollView/myUIWrapContent/1/mainTitle: [000000]漂流瓶的回信[-]", run.After("show"));
                Assert.Contains("MyCollectListWindow/myUIScrollView/myUIWrapContent/0/mainTitle: [000000]月亮邮局[-]", run.After("show", 2));
                Assert.Contains("MyCollectListWindow/myUIScrollView/myUIWrapContent/0/collectButton/Sprite: [sprite posts_icon_collect]", run.After("show", 2));
                // The collect tap sends card 1002 as type 17, and each confirmed delete sends one
                // type 55 request, hence the count of 2.
                Assert.Equal("1002", run.Sent("17")[0]["id"]);
                Assert.Equal(2, run.Sent("55").Count);
                Assert.Contains("MyCardListWindow/CountNumberLabel: (0)", run.After("show", 3));
                Assert.DoesNotContain("MyCardListWindow/myUIScrollView/myUIWrapContent/0", run.After("show", 3));
            }
        }

        [Fact]
        public void NoticesListSystemAndCardNoticesAndOpenTheFloor()
        {
            using (var run = new ClientRun())
            {
                // Opens the system notice list, switches to card notices, then opens the floor
                // named by the infoObjList5 entry of card notice row 0.
                Play(run, "send UserInfoWindow OnClickNotic", "wait 2", "show",
                    "send NoticeListWindow OnClickCardNoticeButton", "wait 2", "show",
                    "send CardNoticeListWindow/myUIScrollView/myUIWrapContent/0 OnClickGoToCard infoObjList5", "wait 2", "show");
                string notices = run.After("show");
                Assert.Contains("NoticeListWindow/myUIScrollView/myUIWrapContent/0/infoObjList4/info: 小鱼圈五月活动开始啦！", notices);
                Assert.Contains("NoticeListWindow/myUIScrollView/myUIWrapContent/1/infoObjList3/info: 用户“九命猫”接受了您的邀请，奖励您50金币。", notices);
                Assert.Contains("CardNoticeListWindow/myUIScrollView/myUIWrapContent/0/infoObjList5/info: 用户“月下邮差”承包了您的帖子《我的第一张卡》的第2楼。", run.After("show", 2));
                // Opening the floor sends type 69 with fid 7001, and the detail page shows floor
                // 2, the same floor the notice text names.
                Assert.Equal("7001", run.Sent("69")[0]["fid"]);
                Assert.Contains("NoticeFloorDetils/title: 2楼", run.After("show", 3));
                Assert.Contains("NoticeFloorDetils/Card/TextParent/CardDetaileds: 漂流瓶我也捡到过一个！", run.After("show", 3));
            }
        }

        [Fact]
        public void NewNoticeTipAndOrderNoticesOpenTheirLists()
        {
            using (var run = new ClientRun())
            {
                // This script differs from SignIn after WeiboLogin: it waits 61 seconds instead of
                // reopening the Me page, and the new-reply tip is checked in that first dump.
                // Tapping the tip opens the card notice list, and after going back the souvenir
                // button opens the tracking list.
                run.Play("wait 3", "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "send UserInfoWindow OnClickFans",
                    "click VistorLoginWindow/BtnWBLogin", "send LoginWindow WeiboLogin", "wait 61", "show",
                    "send NewTipsWindow OnClick", "wait 2", "show",
                    "send CardNoticeListWindow OnClickBackButton", "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1",
                    "send UserInfoWindow OnClickBtnSouvenir", "wait 2", "show");
                Assert.Contains("NewTipsWindow/infoLabel: 您收到了新回复", run.After("show"));
                Assert.Contains("CardNoticeListWindow/myUIScrollView/myUIWrapContent/0/infoObjList5/title: 回帖通知", run.After("show", 2));
                Assert.Contains("SouvenirDetailWindow/myUIScrollView/myUIWrapContent/0/TrackingInfo: 顺丰    运单编号SF1234567", run.After("show", 3));
            }
        }

        [Fact]
        public void LettersAreKeptAndDeletedByTheirReplies()
        {
            // Calls the reply handler directly with a reply body and the request's parameters.
            // letterList lives on the shared sInstance, so it is cleared first; letters left by
            // other tests would change the result.
            var gdc = GetServerDataControler.GDC;
            MyUserInfoManager.sInstance.letterList.Clear();
            gdc.JsonWork(null, "{\"ty\":\"18\",\"cd\":\"0\",\"data\":[{\"id\":\"l1\",\"text\":\"你好\",\"time\":\"2016-05-01 10:00:00\"},{\"id\":\"l2\",\"text\":\"再见\",\"time\":\"2016-05-02 10:00:00\"}]}",
                new Dictionary<string, string> { { "ty", "18" }, { "id", "" } }, new Dictionary<string, string>());
            // Type 18 loads the letters in the order of the reply's data array.
            Assert.Equal(new[] { "你好", "再见" }, MyUserInfoManager.sInstance.letterList.Select(l => l.info));
            // Type 19 removes the letter named by the request's id, and only when cd is 0: l1
            // goes, while the failed answer for l2 leaves it, so l2 alone remains.
            gdc.JsonWork(null, "{\"ty\":\"19\",\"cd\":\"0\"}", new Dictionary<string, string> { { "ty", "19" }, { "id", "l1" } }, new Dictionary<string, string>());
            gdc.JsonWork(null, "{\"ty\":\"19\",\"cd\":\"-1\"}", new Dictionary<string, string> { { "ty", "19" }, { "id", "l2" } }, new Dictionary<string, string>());
            Assert.Equal(new[] { "l2" }, MyUserInfoManager.sInstance.letterList.Select(l => l.id));
        }

        [Fact]
        public void NoticesWithoutIdAreDroppedAndTheRestAreWorded()
        {
            // A notice without an id yields null rather than a notice object.
            Assert.Null(Factory.CreateNoticeInfo(null, new Hashtable { { "ty", "5" }, { "info", "无id" } }));
            NoticeInfoClass reply = Factory.CreateNoticeInfo(null, new Hashtable { { "id", "1" }, { "ty", "8" }, { "title", "九命猫" }, { "info", "月亮邮局" }, { "num", "3" } });
            // For type 8 the wording puts info in the title marks, num as the floor and title as
            // the user: 月亮邮局, 3 and 九命猫 give the sentence checked next.
            Assert.Equal("回帖通知", ToolScript.GetNoticeTitle(reply));
            Assert.Equal("您承包的《月亮邮局》的第3楼被“九命猫”吐槽了。", ToolScript.GetNoticeInfo(reply));
            Assert.False(reply.showGoTo);
            // A type 5 notice with tTy and tVal gets the go-to link, while the type 8 notice above
            // has none.
            Assert.True(Factory.CreateNoticeInfo(null, new Hashtable { { "id", "2" }, { "ty", "5" }, { "tTy", "4" }, { "tVal", "201" } }).showGoTo);
        }
    }
}
