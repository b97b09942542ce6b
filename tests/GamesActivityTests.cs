/*
 * Drives the game client from start-up through ClientRun scripts and checks both what the windows
 * show and what messages go to the server. It covers the question game, the build and dress-up
 * crowdfunding, the activity prizes, the task box and the lottery tip. Each test makes a fresh run
 * in a using block and seeds it with saved player data, patched replies or downloadable files
 * before Play, since the client reads these as it starts. Scripts are arrays of step strings
 * joined with Concat, and each "show" step captures window text that After reads back by its
 * order. Sent returns one message type's outgoing messages as field maps, so tests check counts
 * and field values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Xunit;

namespace Brirofen.Tests
{
    // The ask game, the dress-up game (crowdfunding of the game with its Spine costumes) and the activities
    // with their prizes, draws and reward tip, run from the start.
    public class GamesActivityTests
    {
        /// <summary>
        /// Shared opening steps that pass the guide, open the user page from the main menu and
        /// begin the question game; each test appends its own steps after these.
        /// </summary>
        static readonly string[] ToAskGame = { "wait 3", "click GuideWindow/nextButton", "send mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickGoToAsk", "wait 1", "send AskGameWindow OnClickBeginGame", "wait 1" };
        /// <summary>
        /// The guide's next button is clicked once before the game page opens and once after.
        /// </summary>
        static readonly string[] ToGame = { "wait 3", "click GuideWindow/nextButton", "send mainMenuPrefab(Clone) OnClickGame", "wait 1", "click GuideWindow/nextButton" };
        /// <summary>
        /// The activity page is reached through the user page, and the final wait lets the page
        /// load before the appended steps run.
        /// </summary>
        static readonly string[] ToActivity = { "wait 3", "click GuideWindow/nextButton", "send mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickActive", "wait 2" };

        // A user who signed in with a social account before (uid 12): the start checks the saved token and signs in again.
        static void ReturningUser(ClientRun run)
        {
            // The record is serialized to a JSON string first, so it is stored as a string value
            // inside the prefs file rather than as a nested object.
            string saved = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "login", new Dictionary<string, string> { { "uid", "12" }, { "name", "林小鱼" }, { "head", "head/u12.jpg" }, { "sex", "f" }, { "lt", "2" } } },
                { "token", "token-12" },
            });
            // The persistent folder must exist before the write, and the file has to be in place
            // before Play starts the client.
            Directory.CreateDirectory(Path.Combine(run.Folder, "persistent"));
            // The prefs file maps AllTempData to a kind and a value; kind "s" with the serialized
            // record as value is the shape these tests seed.
            File.WriteAllText(Path.Combine(run.Folder, "persistent", "PlayerPrefs.json"),
                JsonSerializer.Serialize(new Dictionary<string, object> { { "AllTempData", new Dictionary<string, string> { { "kind", "s" }, { "value", saved } } } }));
        }

        // The game config and the Spine package that the server hands out for download (replies/config, replies/img).
        static void GameFiles(ClientRun run)
        {
            // Each file keeps its relative path under the run's replies folder, so the URL the
            // client is given matches the copied file.
            foreach (string file in new[] { "config/gameBase.txt", "img/spine/dress1.zip" })
            {
                string target = Path.Combine(run.Folder, "replies", file);
                // GetDirectoryName gives replies/config or replies/img/spine, which must exist
                // before the copy; overwrite true lets an existing file be replaced.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(Path.Combine(AppContext.BaseDirectory, "replies", file), target, true);
            }
            // The entry's URL carries this run's own server port, so the client fetches
            // gameBase.txt from the test's server; without this seeding the dress-up window never
            // opens, as DressUpGameNeedsTheConfigAndEnoughCoins shows.
            run.Reply("83", "{\"ty\": \"83\", \"cd\": \"0\", \"data\": [{\"id\": \"5\", \"sta\": \"1\", \"ul\": \"http://127.0.0.1:" + run.Server.Port + "/config/gameBase.txt\", \"m5\": \"\"}]}");
        }

        [Fact]
        public void AskGameAsksTheQuestionsScoresTheAnswersAndSendsTheResult()
        {
            using (var run = new ClientRun())
            {
                // Shows are taken before the first answer, after it, and at the end; the four-step
                // waits after each choice give the tip and the next question time to appear.
                run.Play(ToAskGame.Concat(new[] { "show", "send AskGameWindow OnClickChoose type3/0", "show", "wait 4",
                    "send AskGameWindow OnClickChoose type3/1", "wait 4", "show" }).ToArray());
                Assert.Contains("AskGameWindow/nowQuestionNumber: 01", run.After("show"));
                // The second show, taken after the first choice, carries the right-answer tip.
                Assert.Contains("AskGameWindow/npcLeft/npcTipL: 答对了！", run.After("show", 2));
                string end = run.After("show", 3);
                Assert.Contains("AskGameWindow/npcLeft/npcTipL: 恭喜过关！", end);
                // A score label of 01 matches the sc of "1" checked in the sent result below.
                Assert.Contains("AskGameWindow/scoreLabel: 01", end);
                var result = run.Sent("80").Single();
                Assert.Equal("1", result["sc"]);
                // The data field is two question ids joined by an underscore, and the pattern
                // accepts 901 or 902 in each slot, so the order is not pinned.
                Assert.Matches("^90[12]_90[12]$", result["data"]);
            }
            using (var run = new ClientRun())
            {
                // a choice among four: after a tap every answer shows whether it was the right one
                run.Reply("79", "{\"ty\": \"79\", \"cd\": \"0\", \"data\": [{\"id\": \"903\", \"sta\": \"0\", \"ty\": \"0\", \"tx\": \"小鱼住在哪里？\", \"val\": [\"海里\", \"山上\", \"河里\", \"天上\"], \"res\": \"1\"}]}");
                run.Play(ToAskGame.Concat(new[] { "send AskGameWindow OnClickChoose type0/2", "show" }).ToArray());
                string marked = run.After("show");
                // Exactly four result sprites, each yes or no, are required; with the next line
                // allowing only one yes, every answer is marked but just one as right.
                Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(marked, @"AskGameWindow/type0/\d/result: \[sprite test_result_(yes|no)\]").Count);
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(marked, "test_result_yes"));
            }
        }

        [Fact]
        public void AskGameBackKeyAsksBeforeLeavingAndAFailedLoadShowsNoQuestion()
        {
            using (var run = new ClientRun())
            {
                // The first escape is answered with go on and the second with out, each followed
                // by a show.
                run.Play(ToAskGame.Concat(new[] { "key escape", "send OutAskTipWindow OnClickGoOn", "wait 1", "show", "key escape", "send OutAskTipWindow OnClickOut", "wait 1", "show" }).ToArray());
                // After going on, the question text is still on screen.
                Assert.Contains("AskGameWindow/QuestionText:", run.After("show"));
                Assert.DoesNotContain("AskGameWindow", run.After("show", 2));
                // Leaving returns to the user page, which shows the visitor name because no saved
                // login was seeded.
                Assert.Contains("UserInfoWindow/name: 观光客", run.After("show", 2));
            }
            using (var run = new ClientRun())
            {
                // A reply code of -1 for 79 leaves the game with no questions loaded.
                run.Reply("79", "{\"ty\": \"79\", \"cd\": \"-1\"}");
                run.Play(ToAskGame.Concat(new[] { "show" }).ToArray());
                Assert.DoesNotContain("AskGameWindow/QuestionText", run.After("show"));
                Assert.Contains("AskGameWindow/npcLeft/npcTipL: 答对越多，得分越高。准备好了吗？", run.After("show"));
                // No result message 80 goes out, so a failed load never ends a round.
                Assert.Empty(run.Sent("80"));
            }
        }

        [Fact]
        public void AUserWhoHasNotPassedTheTestIsSentFromANewCardToTheAskGame()
        {
            using (var run = new ClientRun())
            {
                // The saved login is needed so the forum send-card tap reaches the test check
                // instead of a sign-in prompt.
                ReturningUser(run);
                run.Play("wait 3", "click GuideWindow/nextButton", "send mainMenuPrefab(Clone) OnClickForum", "wait 2", "click GuideWindow/nextButton",
                    "send PanelBBSWindow OnClickSendCard", "wait 1", "show", "send GoToAskTipWindow OnClickGoToAsk", "wait 1", "show");
                // The doubled backslashes match the two characters backslash and n in the captured
                // label text, not line breaks.
                Assert.Contains("GoToAskTipWindow/tip1: 成为见习污师的途径：\\n1、APP内累积充值满￥100；\\n2、通过污力等级测试。", run.After("show"));
                Assert.Contains("AskGameWindow/npcLeft/npcTipL: 答对越多，得分越高。准备好了吗？", run.After("show", 2));
                // Choosing to go to the ask game also closes the tip window.
                Assert.DoesNotContain("GoToAskTipWindow", run.After("show", 2));
            }
        }

        [Fact]
        public void GameWindowShowsTheBuildAndTheRewardTipSupportsIt()
        {
            using (var run = new ClientRun())
            {
                ReturningUser(run);
                // The support button opens the reward tip, and the Join message sends the support
                // before the second show.
                run.Play(ToGame.Concat(new[] { "show", "click GameWindowNew/supportButton", "wait 1", "send RewardTipWindow Join", "wait 1", "show" }).ToArray());
                // Progress of 320 out of 1000 is read before any support is sent.
                Assert.Contains("GameWindowNew/progressLabel: 320/1000", run.After("show"));
                var join = run.Sent("36").Single();
                // One tuple compares sta, uId and gold at once; uId 12 is the seeded returning
                // user.
                Assert.Equal(("2", "12", "1"), (join["sta"], join["uId"], join["gold"]));
                Assert.Contains("RewardTipWindow/overLabel: 参与众筹成功", run.After("show", 2));
                Assert.Contains("RewardTipWindow/upMaoneyNumber: 99", run.After("show", 2));
                // The run sends message 53 exactly twice.
                Assert.Equal(2, run.Sent("53").Count);
            }
        }

        [Fact]
        public void DressUpGameLoadsTheCostumesAndJoinsAPrivilege()
        {
            using (var run = new ClientRun())
            {
                GameFiles(run);
                // A wait of 14 lets the client fetch the config during start, which the server log
                // line with status 200 confirms.
                run.Play("wait 14");
                Assert.Contains(run.ServerLog, l => l.Contains("GET /config/gameBase.txt 200"));
                // The crowd window is shown, the costume is changed once, the details are opened
                // and a pledge is confirmed, with a show between stages.
                run.Play(ToGame.Concat(new[] { "click GameWindowNew/crowButton", "wait 3", "show", "send GameOCrowWindow OnClickChangeCloth", "wait 1", "show",
                    "send GameOCrowWindow OnCLickGoToDetails", "wait 1", "show", "click GameCrowDetailWindow/mGrid/BtnAddCoin(Clone)", "send GameCrowDetailWindow OnClickConfirmJoin", "wait 1" }).ToArray());
                string crow = run.After("show");
                Assert.Contains("GameOCrowWindow/LabelTitle: 参与支持深海灯塔的故事", crow);
                Assert.Contains("GameOCrowWindow/LabelPrivilegeAddNum: 当前已有36人参与其中并成为了特权阶级", crow);
                Assert.Contains("GameOCrowWindow/LabelcurrentAnimIndex: 1/2", crow);
                // One costume change moves the index from 1/2 to 2/2.
                Assert.Contains("GameOCrowWindow/LabelcurrentAnimIndex: 2/2", run.After("show", 2));
                // The costume package is requested only once, and exactly one unpacked
                // spine_dress1.unity3d file exists under persistent, searched in all subfolders.
                Assert.Single(run.ServerLog, l => l.Contains("GET /img/spine/dress1.zip 200"));
                Assert.True(Directory.GetFiles(Path.Combine(run.Folder, "persistent"), "spine_dress1.unity3d", SearchOption.AllDirectories).Length == 1);
                string detail = run.After("show", 3);
                Assert.Contains("GameCrowDetailWindow/AddCoinNumInfo: 1200/5000", detail);
                // The doubled backslash again matches a literal backslash-n in the label text.
                Assert.Contains("GameCrowDetailWindow/mGrid/BtnAddCoin(Clone)/LabelAddInfo: 投入50咸钱×6\\n豪华支持：限定服装", detail);
                var join = run.Sent("127").Single();
                // The join carries pmid 1, pid 1 and gd 10 for the pledge button that was clicked.
                Assert.Equal(("1", "1", "10"), (join["pmid"], join["pid"], join["gd"]));
                Assert.Equal(2, run.Sent("126").Count);
            }
        }

        [Fact]
        public void DressUpGameNeedsTheConfigAndEnoughCoins()
        {
            using (var run = new ClientRun())
            {
                // Without GameFiles no config is fetched, so the crowd button opens no window and
                // sends no 126.
                run.Play(ToGame.Concat(new[] { "click GameWindowNew/crowButton", "wait 3", "show" }).ToArray());
                Assert.DoesNotContain("GameOCrowWindow", run.After("show"));
                Assert.Empty(run.Sent("126"));
            }
            using (var run = new ClientRun())
            {
                GameFiles(run);
                run.Play("wait 14");
                // Reply 1 is read from the run's replies copy with gold cut from 100 to 5, too
                // little for the pledge chosen.
                run.Reply("1", File.ReadAllText(Path.Combine(run.Folder, "replies", "1.json")).Replace("\"gold\": \"100\"", "\"gold\": \"5\""));
                run.Play(ToGame.Concat(new[] { "click GameWindowNew/crowButton", "wait 3", "send GameOCrowWindow OnCLickGoToDetails", "wait 1",
                    "click GameCrowDetailWindow/mGrid/BtnAddCoin(Clone)", "send GameCrowDetailWindow OnClickConfirmJoin", "wait 1", "show",
                    "send GameCrowDetailWindow OnClickStore", "click VistorLoginWindow/BtnWBLogin", "wait 1", "show" }).ToArray());
                Assert.Empty(run.Sent("127"));
                // No join goes out and the invested amount stays at 0.
                Assert.Contains("GameCrowDetailWindow/MyAddCoinNum: 我已投入0咸钱参与众筹", run.After("show"));
                // a visitor short of coins who goes to the store is asked to sign in
                Assert.Contains("LoginWindow/Fishlogin: [image Texture/ImageFile/kphm_zy_1", run.After("show", 2));
            }
        }

        [Fact]
        public void ActivityExchangesAPrizeAndDrawsTickets()
        {
            using (var run = new ClientRun())
            {
                ReturningUser(run);
                // String.Replace rewrites every "kd" key in 115.json, so each object holding kd
                // gains aid 7; that aid is what message 124 later carries.
                run.Reply("115", File.ReadAllText(Path.Combine(run.Folder, "replies", "115.json")).Replace("\"kd\"", "\"aid\": \"7\", \"kd\""));
                run.Play(ToActivity.Concat(new[] { "show", "send ActiveWindow/PrizeParent/0 OnClickBuyOrShare", "wait 1", "show",
                    "send ActiveWindow OnClickHideShowChangeSuccess", "send ActiveWindow OnClickMultiple", "send ActiveWindow OnClickChange", "wait 2", "show" }).ToArray());
                string active = run.After("show");
                Assert.Contains("ActiveWindow/mainTitle: 海灯节活动", active);
                Assert.Contains("ActiveWindow/PrizeParent/1/mainTitle: 深海抱枕", active);
                // Contains compares the text exactly, so the spaces around 2 must match the label.
                Assert.Contains("ActiveWindow/PrizeParent/0/activeTicketNumberLabel:  2         兑换", active);
                // Tapping prize 0 sends one 123 whose gid is 71.
                Assert.Equal("71", run.Sent("123").Single()["gid"]);
                Assert.Contains("ActiveWindow/exchangeTitle: 恭喜获得海灯节奖励", run.After("show", 2));
                Assert.Contains("ActiveWindow/exchangeInfo: 海灯徽章", run.After("show", 2));
                // Sent is called twice here, and each call requires exactly one 124, which carries
                // aid 7 and num 1.
                Assert.Equal(("7", "1"), (run.Sent("124").Single()["aid"], run.Sent("124").Single()["num"]));
                string draw = run.After("show", 3);
                // After the multiple and change taps, the ticket label reads 7 and the box
                // animation lists its prizes.
                Assert.Contains("ActiveWindow/ticketNumberLabel: 7", draw);
                Assert.Contains("OpenBoxAnimation/BoxPrizeParent/0/money/info: ×2", draw);
                Assert.Contains("OpenBoxAnimation/BoxPrizeParent/1/ticket/info: ×3", draw);
                Assert.Contains("OpenBoxAnimation/countActiveTicketLabel: 2", draw);
            }
        }

        [Fact]
        public void ActivityKeepsVisitorsOutAndChecksTheTicketsBeforeAsking()
        {
            using (var run = new ClientRun())
            {
                run.Play(ToActivity.Concat(new[] { "click VistorLoginWindow/BtnWBLogin" }).ToArray());
                // The check holds when the output never reports the visitor window as missing, so
                // the sign-in prompt is up when clicked.
                Assert.DoesNotContain("no VistorLoginWindow", run.Output);
                // A visitor sends no 121.
                Assert.Empty(run.Sent("121"));
            }
            using (var run = new ClientRun())
            {
                ReturningUser(run);
                run.Reply("115", File.ReadAllText(Path.Combine(run.Folder, "replies", "115.json")).Replace("\"kd\"", "\"aid\": \"7\", \"kd\""));
                // A reply code of 5 for 124 makes the exchange fail.
                run.Reply("124", "{\"ty\": \"124\", \"cd\": \"5\"}");
                run.Play(ToActivity.Concat(new[] { "send ActiveWindow/PrizeParent/1 OnClickBuyOrShare", "wait 1", "send ActiveWindow OnClickChange", "wait 1",
                    "send ActiveWindow OnClickMultiple", "send ActiveWindow OnClickChange", "wait 2", "show" }).ToArray());
                // Tapping prize 1 sends no 123, unlike prize 0 in the test above.
                Assert.Empty(run.Sent("123"));
                // Two change taps give a single 124.
                Assert.Single(run.Sent("124"));
                Assert.DoesNotContain("OpenBoxAnimation", run.After("show"));
                // Message 121 goes out twice in this run.
                Assert.Equal(2, run.Sent("121").Count);
            }
        }

        // A returning user (uid 12) whose saved box record (box 3) has its three tasks done: share 2 posts, like 3, read 1 chapter.
        static void BoxUser(ClientRun run)
        {
            // Each tuple pairs a task key with the items already counted for it; arrUsed takes the
            // keys 2, 4 and 6, and arrActiveCount gets one key-value pair per task.
            var tasks = new[] { ("2", new[] { "c1", "c2" }), ("4", new[] { "c1", "c2", "c3" }), ("6", new[] { "s1" }) };
            // The record is keyed by uid "12" to match the seeded login, and its state is stored
            // as the string "False".
            string box = JsonSerializer.Serialize(new Dictionary<string, object> { { "12", new Dictionary<string, object> {
                { "id", "3" }, { "state", "False" }, { "endTime", "2030-01-01 12:00:00" }, { "arrUsed", tasks.Select(t => t.Item1).ToArray() },
                { "arrActiveCount", tasks.Select(t => new Dictionary<string, object> { { "key", t.Item1 }, { "value", t.Item2 } }).ToArray() } } } });
            // The box record is already a JSON string and is serialized again inside this record,
            // then once more for the prefs file.
            string saved = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "login", new Dictionary<string, string> { { "uid", "12" }, { "name", "林小鱼" }, { "head", "head/u12.jpg" }, { "sex", "f" }, { "lt", "2" } } },
                { "token", "token-12" }, { "box", box },
            });
            Directory.CreateDirectory(Path.Combine(run.Folder, "persistent"));
            File.WriteAllText(Path.Combine(run.Folder, "persistent", "PlayerPrefs.json"),
                JsonSerializer.Serialize(new Dictionary<string, object> { { "AllTempData", new Dictionary<string, string> { { "kind", "s" }, { "value", saved } } } }));
        }

        /// <summary>
        /// The box is opened from the recommend window, with one show on the task tip and one after
        /// opening.
        /// </summary>
        static readonly string[] ToBox = { "wait 3", "send RecommendWindow OnClickOpenBox", "wait 1", "show", "send BoxTipWindow OnClickOpenButton", "wait 2", "show" };

        [Fact]
        public void BoxWithItsTasksDoneOpensAndShowsThePrizes()
        {
            using (var run = new ClientRun())
            {
                BoxUser(run);
                run.Play(ToBox);
                string tip = run.After("show");
                Assert.Contains("BoxTipWindow/itemList0/Label: 分享2个不同的帖子", tip);
                Assert.Contains("BoxTipWindow/itemList2/Label: 看1话漫画", tip);
                // Message 106 asks for box 3, taken from the saved record.
                Assert.Equal("3", run.Sent("106").Single()["box"]);
                string prize = run.After("show", 2);
                Assert.Contains("OpenBoxAnimation/money/info: ×50", prize);
                Assert.Contains("OpenBoxAnimation/ticket/info: ×3", prize);
                Assert.Contains("OpenBoxAnimation/prizeList/prizeParent/2/title: 深海抱枕", prize);
                // Only the label's name and colon are required, not any particular text.
                Assert.Contains("RecommendWindow/overTimeLabel: ", prize);
                // Opening the box closes the task tip.
                Assert.DoesNotContain("BoxTipWindow", prize);
            }
        }

        [Fact]
        public void BoxAlreadyOpenedThisPeriodSaysSoAndShowsNoPrize()
        {
            using (var run = new ClientRun())
            {
                BoxUser(run);
                // A reply code of 2 for 106 makes the client show the already-drawn tip instead of
                // prizes.
                run.Reply("106", "{\"ty\": \"106\", \"cd\": \"2\", \"data\": {\"tm\": \"2030-01-01 12:00:00\"}}");
                run.Play(ToBox);
                Assert.Contains("RecommendWindow/tipLabel: 本次已经抽过了哦,下个时段再来吧", run.After("show", 2));
                Assert.DoesNotContain("OpenBoxAnimation", run.After("show", 2));
            }
        }

        // A Weibo user opens a crowdfunding card (701) whose draw is on (sta 1) and asks for the lottery tip.
        static readonly string[] ToPrize = { "wait 3", "send RecommendWindow/mainMenuPrefab(Clone) OnClickMe", "send UserInfoWindow OnClickStore",
            "click VistorLoginWindow/BtnWBLogin", "send LoginWindow WeiboLogin", "wait 3", "click myUIWrapContent/0", "wait 2",
            "send CrowdfundingInfoWindow OnClickShowGetPrize", "wait 1", "show" };

        static void DrawingCrowdfunding(ClientRun run)
        {
            // Reply 29 lists one card whose sid 701 is the crowdfunding id later sent as zId.
            run.Reply("29", "{\"ty\":\"29\",\"cd\":\"0\",\"data\":[{\"id\":\"1701\",\"sid\":\"701\",\"ty\":\"3\",\"uTy\":\"0\",\"kd\":\"0\",\"title\":\"深海灯塔画集\",\"tx\":\"\"," +
                "\"time\":\"2016-05-01 12:00:00\",\"img\":[\"card/1701.png\"],\"rNum\":\"1\",\"lNum\":\"0\",\"cNum\":\"0\",\"sNum\":\"0\",\"auId\":\"203\"," +
                "\"imgUrl\":\"head/author203.jpg\",\"imgVer\":\"0\",\"nNa\":\"九命猫\",\"lv\":\"2\"}]}");
            // Every "sta": "0" in 35.json becomes "1", which turns the draw on.
            run.Reply("35", File.ReadAllText(Path.Combine(run.Folder, "replies", "35.json")).Replace("\"sta\": \"0\"", "\"sta\": \"1\""));
        }

        [Fact]
        public void CrowdfundingLotteryTipDrawsUntilTheChancesAreUsed()
        {
            using (var run = new ClientRun())
            {
                DrawingCrowdfunding(run);
                // Two items are tapped in turn, each followed by a show.
                run.Play(ToPrize.Concat(new[] { "send itemParent/0 OnClickJoin", "wait 1", "show", "send itemParent/1 OnClickJoin", "wait 1", "show" }).ToArray());
                // Two chances are listed before any item is tapped.
                Assert.Contains("PrizeTipWindow/title: 您有2抽奖机会", run.After("show"));
                Assert.Equal("701", run.Sent("37").Single()["zId"]);
                Assert.Contains("PrizeTipWindow/info: 哈哈！中奖啦！运气真不错呐！留意获奖通知吧！点击刮奖区域继续刮奖~", run.After("show", 2));
                Assert.Contains("PrizeTipWindow/title: 您有1抽奖机会", run.After("show", 2));
                // After the second tap, the chances are used up.
                Assert.Contains("PrizeTipWindow/info: 抽奖次数用完了！下次再来试试手气吧！", run.After("show", 3));
                Assert.All(run.Sent("38"), s => Assert.Equal("701", s["zId"]));
                // Each tap sends one 38, for two in all, every one with zId 701.
                Assert.Equal(2, run.Sent("38").Count);
            }
        }

        [Fact]
        public void CrowdfundingLotteryTipWithoutAChanceSaysSo()
        {
            using (var run = new ClientRun())
            {
                DrawingCrowdfunding(run);
                // A reply code of -1 for 37 means no chance, so only the info line is shown and no
                // title.
                run.Reply("37", "{\"ty\": \"37\", \"cd\": \"-1\"}");
                run.Play(ToPrize);
                Assert.Contains("PrizeTipWindow/info: 机会不是每次都有，下次一定要留心！", run.After("show"));
                Assert.DoesNotContain("PrizeTipWindow/title", run.After("show"));
            }
        }
    }
}
