using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Xunit;

namespace Brirofen.Tests
{
    // Start-up, login and navigation run from the start.
    public class StartupLoginNavigationTests
    {
        // From the start a visitor reaches the login window: Me, a members-only button, the visitor tip's sign-in button.
        static readonly string[] ToLoginWindow =
        {
            "wait 3", "key escape", "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1",
            "send UserInfoWindow OnClickcollect", "click VistorLoginWindow/BtnWBLogin", "wait 1",
        };

        /// <summary>
        /// Each call builds a new array, so the shared steps are never changed.
        /// </summary>
        static string[] Then(params string[] more) => ToLoginWindow.Concat(more).ToArray();

        // The little story from config/begin, the version check, the visitor sign-in, then the config state check.
        [Fact]
        public void StartPlaysTheStoryChecksTheVersionSignsInAndChecksTheConfigs()
        {
            using (var run = new ClientRun())
            {
                // The first "show" comes before any wait to catch the story window. The long wait
                // lets the config check (ty 83) go out.
                run.Play("show", "wait 3", "show", "wait 12");
                Assert.Contains("FirstWindow/infoLabel: 小鱼游过了整片海，只为听一个故事。", run.After("show"));
                Assert.Contains("FirstWindow/bigTexture: [image Texture/BeginLittelStory/begin_big1", run.After("show"));
                Assert.Equal("1.0.0", run.Sent("0")[0]["ver"]);
                Assert.Equal("11", run.Sent("1")[0]["uId"]);
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", run.After("show", 2));
                Assert.Contains("\"id\":\"0\"", run.Sent("83")[0]["data"]);
            }
        }

        // A saved sign-in that is not a visitor's is checked by its token (ty 102) and signed in again.
        [Fact]
        public void SavedSignInIsCheckedByTokenOnTheNextStart()
        {
            using (var run = new ClientRun())
            {
                // The first Play saves a Weibo sign-in; the second Play is the next start, which
                // checks that saved sign-in by token.
                run.Play(Then("send LoginWindow WeiboLogin", "wait 2"));
                run.Play("wait 3", "show");
                Assert.Equal("sinaweibo_user_1", run.Sent("102")[0]["uid"]);
                Assert.Equal("token-11", run.Sent("102")[0]["token"]);
                Assert.Equal("sinaweibo_user_1", run.Sent("1").Last()["uId"]);
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", run.After("show"));
            }
        }

        // A token the server refuses (cd -1) falls back to the visitor sign-in.
        [Fact]
        public void RefusedTokenSignsInAsVisitor()
        {
            using (var run = new ClientRun())
            {
                run.Play(Then("send LoginWindow WeiboLogin", "wait 2"));
                // Set between the two Plays, so only the second start's token check is refused. ty
                // 102 is sent once, and the last login falls back to visitor id 11.
                run.Reply("102", "{\"ty\":\"102\",\"cd\":\"-1\"}");
                run.Play("wait 3", "show");
                Assert.Single(run.Sent("102"));
                Assert.Equal("11", run.Sent("1").Last()["uId"]);
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", run.After("show"));
            }
        }

        // A newer version (cd 1) shows the new-version tip with the server's text after the story; its OK opens the
        // server's link, then the login window.
        [Fact]
        public void NewVersionShowsTheTipThenTheLoginWindow()
        {
            using (var run = new ClientRun())
            {
                run.Reply("0", "{\"ty\":\"0\",\"cd\":\"1\",\"id\":\"1\",\"data\":{\"tx\":\"发现新版本\",\"url\":\"http://example/app.apk\"}}");
                run.Play("wait 5", "show", "click NewVersionWindow/okButton", "show");
                Assert.Contains("NewVersionWindow/infoLabel: 发现新版本", run.After("show"));
                Assert.Contains("[Application] OpenURL http://example/app.apk", run.Output);
                Assert.Contains("LoginWindow/Fishlogin: [image Texture/ImageFile/kphm_zy_1", run.After("show", 2));
                Assert.DoesNotContain("NewVersionWindow", run.After("show", 2));
                // No sign-in (ty 1) is sent before the login window when a newer version is
                // reported.
                Assert.Empty(run.Sent("1"));
            }
        }

        // A config the server names (ty 83) is fetched from its address and checked by its md5; once the images
        // that it names are fetched, the start tells the story from it.
        [Fact]
        public void ConfigsAreFetchedFromTheAddressTheServerNames()
        {
            using (var run = new ClientRun())
            {
                string story = "{\"data\":[{\"id\":\"1\",\"burl\":\"begin/lamp_big.png\",\"lurl\":\"begin/lamp_little.png\",\"info\":\"灯塔亮了。\"}]}";
                Directory.CreateDirectory(Path.Combine(run.Folder, "replies", "cfg"));
                File.WriteAllText(Path.Combine(run.Folder, "replies", "cfg", "begin_v2.txt"), story);
                // Hashed over the very bytes the server serves, as lowercase hex, so it matches
                // the file fetched from ul.
                string md5 = Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(Path.Combine(run.Folder, "replies", "cfg", "begin_v2.txt"))));
                // sta 1 asks for the config to be fetched; ul points at this run's server port.
                run.Reply("83", "{\"ty\":\"83\",\"cd\":\"0\",\"data\":[{\"id\":\"3\",\"sta\":\"1\",\"ul\":\"http://127.0.0.1:" + run.Server.Port + "/cfg/begin_v2.txt\",\"m5\":\"" + md5 + "\"}]}");
                run.Play("wait 14");
                Assert.Contains(run.ServerLog, l => l.Contains("GET /cfg/begin_v2.txt 200"));
                // the next check finds the config up to date (sta 0) and fetches the images that it names
                run.Reply("83", "{\"ty\":\"83\",\"cd\":\"0\",\"data\":[{\"id\":\"3\",\"sta\":\"0\"}]}");
                run.Play("wait 18");
                Assert.Contains(run.ServerLog, l => l.Contains("GET /img/begin/lamp_big.png 200"));
                run.Play("show");
                Assert.Contains("FirstWindow/infoLabel: 灯塔亮了。", run.After("show"));
                Assert.Contains("FirstWindow/bigTexture: [image lamp_big.png", run.After("show"));
            }
        }

        // A visitor reaches the login window through the visitor tip and signs in with Weibo, WeChat and QQ
        // (the ShareSDK stand-in answers), each followed by the server login; switching user goes back to the login window.
        [Fact]
        public void VisitorSignsInWithWeiboWeChatAndQQ()
        {
            using (var run = new ClientRun())
            {
                // Replace needs the exact spacing of "tip" in 1.json; other spacing leaves the
                // reply unchanged without any error. The 2 set here is the menu count checked
                // below.
                run.Reply("1", System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "1.json")).Replace("\"tip\": \"0\"", "\"tip\": \"2\""));
                string[] switchUser = { "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickSetting", "wait 1", "send PanelSetting ChangeUser", "wait 1" };
                run.Play(Then(new[] { "show", "send LoginWindow WeiboLogin", "wait 2", "show" }
                    .Concat(switchUser).Concat(new[] { "send LoginWindow WXLogin", "wait 2" })
                    .Concat(switchUser).Concat(new[] { "send LoginWindow QQLogin", "wait 2", "show" }).ToArray()));
                Assert.Contains("LoginWindow/Fishlogin: [image Texture/ImageFile/kphm_zy_1", run.After("show"));
                Assert.Contains("RecommendWindow/mainMenuPrefab(Clone)/noticePoint/numberLabel: 2", run.After("show", 2));
                // Only the cloned menu is shown; an uncloned menu path would be a leftover.
                Assert.DoesNotContain("RecommendWindow/mainMenuPrefab/", run.After("show", 2));
                var logins = run.Sent("1");
                // The visitor login comes first. Then Weibo, WeChat and QQ send pty 0, 1 and 2 in
                // that order.
                Assert.Equal(new[] { "11", "sinaweibo_user_1", "wechat_user_1", "qq_user_1" }, logins.Select(l => l["uId"]));
                Assert.Equal(new[] { "0", "1", "2" }, logins.Skip(1).Select(l => l["pty"]));
                // logins[2] is the WeChat login.
                Assert.Equal("m", logins[2]["sex"]);
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", run.After("show", 3));
            }
        }

        // A server login that fails (cd -1) sends the visitor to the login window, and there shows LoginFail's text.
        [Fact]
        public void FailedServerLoginShowsTheLoginFailText()
        {
            using (var run = new ClientRun())
            {
                run.Reply("1", "{\"ty\":\"1\",\"cd\":\"-1\"}");
                // Every login reply is a refusal, so the Weibo login from the login window fails
                // as well. The image moves from kphm_zy_1 to kphm_zy_3.
                run.Play("wait 3", "show", "send LoginWindow WeiboLogin", "wait 2", "show");
                Assert.Contains("LoginWindow/Fishlogin: [image Texture/ImageFile/kphm_zy_1", run.After("show"));
                Assert.Contains("LoginWindow/LoadingLabel: 啊咧？你的身份不大对啊？难道是条子？", run.After("show", 2));
                Assert.Contains("LoginWindow/Fishlogin: [image Texture/ImageFile/kphm_zy_3", run.After("show", 2));
                Assert.Equal("sinaweibo_user_1", run.Sent("1").Last()["uId"]);
            }
        }

        // A user whose invite code is not set yet (invSta 1) goes to the invite window after the visitor login
        // from the login window; an empty code is refused there, a typed code is sent and leads on to Recommend.
        [Fact]
        public void VisitorLoginLeadsToTheInviteWindowWhereTheCodeIsSent()
        {
            using (var run = new ClientRun())
            {
                // Same exact-spacing dependency as the tip above; invSta 1 sends the visitor to
                // the invite window.
                run.Reply("1", System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "1.json")).Replace("\"invSta\": \"0\"", "\"invSta\": \"1\""));
                run.Play(Then("click LoginWindow/VistorLogin", "wait 1", "show", "send InviteWindow OnClickSet", "show",
                    "type InviteWindow/inviteCodeLabel FISH01", "send InviteWindow OnClickSet", "show", "wait 3", "show"));
                Assert.Contains("InviteWindow/infoLabel: 有邀请码吗？", run.After("show"));
                Assert.Contains("InviteWindow/infoLabel: 啧啧~错了错了，不是这个！", run.After("show", 2));
                Assert.Contains("InviteWindow/infoLabel: 填码完成！", run.After("show", 3));
                // Single proves the empty code tried first was never sent.
                Assert.Equal("FISH01", Assert.Single(run.Sent("22"))["invCode"]);
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", run.After("show", 4));
            }
        }

        // An invite code already used (cd 6) shows its text and stays in the invite window.
        [Fact]
        public void UsedInviteCodeShowsItsText()
        {
            using (var run = new ClientRun())
            {
                run.Reply("1", System.IO.File.ReadAllText(System.IO.Path.Combine(run.Folder, "replies", "1.json")).Replace("\"invSta\": \"0\"", "\"invSta\": \"1\""));
                run.Reply("22", "{\"ty\":\"22\",\"cd\":\"6\"}");
                // A cd 6 answer keeps the invite window open; Recommend never appears.
                run.Play(Then("click LoginWindow/VistorLogin", "wait 1", "type InviteWindow/inviteCodeLabel FISH01", "send InviteWindow OnClickSet", "wait 3", "show"));
                Assert.Contains("InviteWindow/infoLabel: 兑换码已被使用。", run.After("show"));
                Assert.DoesNotContain("RecommendWindow", run.After("show"));
            }
        }

        // The main menu switches windows; the back key closes a tip, goes back through the history, and on a
        // root window shows the out tip, whose second press quits.
        [Fact]
        public void MenuSwitchesWindowsAndTheBackKeyWalksTheHistory()
        {
            using (var run = new ClientRun())
            {
                run.Play("wait 3", "show", "key escape", "show",
                    "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickSetting", "wait 3", "show",
                    "key escape", "wait 1", "show", "send UserInfoWindow/mainMenuPrefab(Clone) OnClickHistory", "wait 1", "show",
                    "key escape", "click OutTipWindow", "wait 1", "key escape", "wait 1", "wait 2.5");
                Assert.Contains("GuideWindow/textLabel:", run.After("show"));
                Assert.DoesNotContain("GuideWindow", run.After("show", 2));
                Assert.Contains("PanelSetting/versionLabel: 1.0.0", run.After("show", 3));
                Assert.DoesNotContain("PanelSetting", run.After("show", 4));
                Assert.Contains("RecommendWindow/hotAuthorLabel: 本周热门作者", run.After("show", 5));
                // The out tip has no tap handler, so the click leaves it open.
                Assert.Contains("nothing answers the tap on OutTipWindow", run.Output);
                Assert.DoesNotContain("> wait 2.5", run.Output); // the second press quit: the start reads no more commands
            }
        }

        // The Recommend window's box button (LeftBoxButtonController) opens the box tip.
        [Fact]
        public void BoxButtonOpensTheBoxTip()
        {
            using (var run = new ClientRun())
            {
                run.Play("wait 3", "key escape", "send RecommendWindow OnClickNormal", "wait 1", "show");
                Assert.Contains("RecommendWindow/normalImage: [sprite icon_bx_bxtc]", run.After("show"));
                Assert.Contains("BoxTipWindow/", run.After("show"));
            }
        }

        // The notice poll (ty 63 every 60 s after sign-in) shows the new-notice tip and the menu's count.
        [Fact]
        public void NoticePollShowsTheNewTipAndTheMenuCount()
        {
            using (var run = new ClientRun())
            {
                // Three seconds to sign in plus 60 allow exactly one poll (ty 63).
                run.Play("wait 3", "key escape", "wait 60", "show");
                Assert.Equal("11", Assert.Single(run.Sent("63"))["uid"]);
                Assert.Contains("NewTipsWindow/infoLabel: 您收到了新回复", run.After("show"));
                Assert.Contains("mainMenuPrefab(Clone)/noticePoint/numberLabel: 1", run.After("show"));
            }
        }

        // A poll answering no notices (data 0) shows no tip and hides the menu's count.
        [Fact]
        public void NoticePollWithNoNoticesShowsNothing()
        {
            using (var run = new ClientRun())
            {
                // data "0" means no notices: no tip, and the menu count is hidden.
                run.Reply("63", "{\"ty\":\"63\",\"cd\":\"0\",\"sys\":\"0\",\"data\":\"0\"}");
                run.Play("wait 3", "key escape", "wait 60", "show");
                Assert.Single(run.Sent("63"));
                Assert.DoesNotContain("NewTipsWindow", run.After("show"));
                Assert.DoesNotContain("numberLabel", run.After("show"));
            }
        }
    }
}
