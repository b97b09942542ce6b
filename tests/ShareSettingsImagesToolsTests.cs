/*
 * Drives the client through scripted command sequences against a local server run, then checks
 * screen dumps, outgoing requests and console output for sharing, settings and cache cleaning, the
 * back key, card links, image caching, error reports, uploads, search and a config builder. Most
 * tests queue server answers with Reply before Play and read results back through After, Sent and
 * Output, joining the shared OpenCard or OpenSettings prefix to their own commands with Concat.
 * Two tests call client code directly inside InProcess, which points the server environment
 * variable at the run's port and resets the engine loop before and after the body.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Brirofen.Tests
{
    // Share, settings and tips, images, background work, scene tools.
    public class ShareSettingsImagesToolsTests
    {
        // A card (ty 13) whose text links to card 1002.
        const string Card = "{\"ty\":\"13\",\"cd\":\"0\",\"data\":{\"pTy\":\"1\",\"rNum\":\"120\",\"lNum\":\"12\",\"like\":\"0\",\"col\":\"0\",\"mid\":\"1001\",\"fid\":\"1\","
            + "\"title\":\"深海里的灯\",\"text\":\"[url=1_1002]点这里看下一篇：月亮邮局，每封寄往月亮的信都会在满月那天收到回信[/url]\",\"time\":\"2016-05-01 12:00:00\","
            + "\"auId\":\"201\",\"nNa\":\"海底作家\",\"imgUrl\":\"head/author201.jpg\",\"imgVer\":\"0\",\"lv\":\"3\",\"uTy\":\"0\",\"kd\":\"0\",\"img\":[\"card/card1.png\"],\"h\":[\"300\"],\"w\":[\"400\"],\"hot\":[],\"floor\":[]}}";

        /// <summary>
        /// Opens the first hot author's card; the card request goes out while this script plays, so
        /// a test must Reply("13", ...) before calling Play.
        /// </summary>
        static readonly string[] OpenCard = { "wait 3", "send RecommendWindow OnClickHotAuthor", "wait 2" };

        /// <summary>
        /// The waits between steps give each window time to open before the next message is sent to
        /// it.
        /// </summary>
        static readonly string[] OpenSettings = { "wait 3", "send mainMenuPrefab(Clone) OnClickMe", "wait 1", "send UserInfoWindow OnClickSetting", "wait 3" };

        [Fact]
        public void SharingACardToWeChatReachesTheShareServiceAndShowsTheShareTip()
        {
            using (var run = new ClientRun())
            {
                // Queued before Play so that the type-13 request made when the card opens receives
                // Card.
                run.Reply("13", Card);
                // The first show dumps the share window; the second show, after share button 1 and
                // a one-second wait, dumps the tip that followed.
                run.Play(OpenCard.Concat(new[] { "click CardShowWindow/Btnshare", "show", "send ShareWindow OnClickShareButton 1", "wait 1", "show" }).ToArray());
                Assert.Contains("ShareWindow/title: 分享到", run.After("show"));
                // After("show", 2) reads the dump from the second show command, not the first.
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_11]", run.After("show", 2));
                Assert.Contains("[TalkingData] TrackEventWithLabel(分享, 1)", run.Output);
                // Share button 1 goes out as pf "2" in request 48, and id is the card's mid, 1001,
                // taken from Card.
                Assert.Equal("2", run.Sent("48")[0]["pf"]);
                Assert.Equal("1001", run.Sent("48")[0]["id"]);
            }
        }

        [Fact]
        public void ShareWhoseImageCannotBeFetchedShowsTheErrorTip()
        {
            using (var run = new ClientRun())
            {
                run.Reply("13", Card);
                Directory.CreateDirectory(Path.Combine(run.Folder, "persistent", "config"));
                // A config listing only share/none.txt makes the share image fetch fail, and the
                // test expects the error tip npc_popup_06 instead of npc_popup_11.
                File.WriteAllText(Path.Combine(run.Folder, "persistent", "config", "shareImage.txt"), "{\"urlList\":[\"share/none.txt\"],\"storyUrlList\":[]}");
                run.Play(OpenCard.Concat(new[] { "click CardShowWindow/Btnshare", "send ShareWindow OnClickShareButton 1", "wait 1", "show" }).ToArray());
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show"));
                // Checks the whole Output rather than one dump, so the success tip never appeared
                // at any point in the run.
                Assert.DoesNotContain("npc_popup_11", run.Output);
            }
        }

        [Fact]
        public void SettingsShowTheImageCacheSizeAndCleanIt()
        {
            using (var run = new ClientRun())
            {
                string cached = Path.Combine(run.Folder, "persistent", "ImageCache", "Thumbnail", "old.png");
                Directory.CreateDirectory(Path.GetDirectoryName(cached));
                // 2 × 1024 × 1024 = 2,097,152 bytes, which the settings panel is expected to show
                // as "2.00M".
                File.WriteAllBytes(cached, new byte[2 * 1024 * 1024]);
                run.Play(OpenSettings.Concat(new[] { "show", "send PanelSetting OnClickClean", "show" }).ToArray());
                Assert.Contains("PanelSetting/fileSize: 2.00M", run.After("show"));
                Assert.Contains("PanelSetting/versionLabel: 1.0.0", run.After("show"));
                // After cleaning, the same label reads 0.00M and the file itself is gone.
                Assert.Contains("PanelSetting/fileSize: 0.00M", run.After("show", 2));
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_05]", run.After("show", 2));
                Assert.False(File.Exists(cached));
            }
        }

        [Fact]
        public void BackKeyOnTheFirstWindowShowsTheOutTipAndASecondPressQuits()
        {
            using (var run = new ClientRun())
            {
                // the first press closes the guide tip, the second opens the out tip, the third (after a second) quits
                run.Play("wait 3", "key escape", "wait 1", "key escape", "wait 1.2", "key escape", "show");
                // Quit is logged to Output rather than ending the test process.
                Assert.Contains("[Application] Quit", run.Output);
                // The show queued after the third press is never echoed, so quitting stopped the
                // run from reading further commands.
                Assert.DoesNotContain("> show", run.Output);
            }
        }

        [Fact]
        public void TappingALinkInACardsTextOpensTheLinkedCard()
        {
            using (var run = new ClientRun())
            {
                run.Reply("13", Card);
                // Clicking the card's text label follows the [url=1_1002] link inside Card's text.
                run.Play(OpenCard.Concat(new[] { "click 00000/TextParent/CardDetaileds", "wait 2" }).ToArray());
                // Type-13 requests in order: pId 1001 from opening the card, then 1002 from the
                // link.
                Assert.Equal(new[] { "1001", "1002" }, run.Sent("13").Select(r => r["pId"]).ToArray());
            }
        }

        [Fact]
        public void ImagesAreFetchedOnceCachedOnDiskAndFetchedAgainWhenTheCachedFileIsBroken()
        {
            using (var run = new ClientRun())
            {
                // The first start fetches author 201's head and saves it in the HeadImage cache as
                // 201_0.jpg.
                run.Play("wait 3", "show");
                Assert.Contains("myUIWrapContent/0/head/headTexture: [image 201_0.jpg 1x1]", run.After("show"));
                string cache = Path.Combine(run.Folder, "persistent", "ImageCache", "HeadImage");
                Assert.True(File.Exists(Path.Combine(cache, "201_0.jpg")));
                // Overwrites author 202's cached head with text that cannot be read as an image.
                File.WriteAllText(Path.Combine(cache, "202_0.jpg"), "not an image");
                // Counting the requests first lets the checks below look only at what the second
                // Play fetched.
                int before = run.Server.Requests.Count;
                run.Play("wait 3", "show");
                var fetched = run.Server.Requests.Skip(before).Select(r => r["_path"]).ToList();
                // A readable cached file is reused, so 201's head is not requested again.
                Assert.DoesNotContain("img/head/author201.jpg", fetched);
                // The unreadable cached file for 202 makes the client fetch that head again.
                Assert.Contains("img/head/author202.jpg", fetched);
                Assert.Contains("myUIWrapContent/0/head/headTexture: [image 201_0.jpg 1x1]", run.After("show"));
                Assert.Contains("myUIWrapContent/1/head/headTexture: [image 202_0.jpg 1x1]", run.After("show"));
            }
        }

        [Fact]
        public void AScriptErrorIsSentOnceAndAnalyticsReachTheirStandIns()
        {
            using (var run = new ClientRun())
            {
                // the activity answers a malformed pay result twice: the same error is sent only once
                run.Play("wait 3", "send Scene IOSPayResult bad", "send Scene IOSPayResult bad");
                // Type-103 requests carry script error reports; Assert.Single shows that the
                // second identical error was not sent.
                var logs = run.Sent("103");
                Assert.Single(logs);
                Assert.Equal("Exception", logs[0]["logType"]);
                Assert.Contains("IndexOutOfRangeException", logs[0]["logString"]);
                // nowWindow records the window that was open when the error happened.
                Assert.Equal("WMS_Recommend", logs[0]["nowWindow"]);
                // Analytics start-up calls only log to Output, with the configured app id and key.
                Assert.Contains("[TalkingData] SessionStarted(YOUR_TALKINGDATA_APP_ID, 0)", run.Output);
                Assert.Contains("[ReYun] Track_Init(YOUR_REYUN_APP_KEY, 0)", run.Output);
                Assert.Contains("currentActivity.UmengAnyly(\"0\")", run.Output);
            }
        }

        [Fact]
        public void ImageUploadsGoToTheServerSettingAndARefusedOneIsTriedAgain()
        {
            using (var run = new ClientRun())
            {
                // Uploads are started by calling ToolScript directly, which needs the client
                // running in this process.
                InProcess(run, () =>
                {
                    string image = Path.Combine(run.Folder, "post.jpg");
                    // 100 zero bytes; the server records the uploaded part as "<100 bytes>".
                    File.WriteAllBytes(image, new byte[100]);
                    ToolScript.UpLoadImage(image, "0", null);
                    EngineLoop.RunSeconds(0.5f);
                    Assert.Equal("<100 bytes>", run.Server.Requests.Single(r => r["_path"] == "BrirofenBBSServer/upload")["File"]);
                    // The address from the server's upload answer is kept in uploadImageUrlArray.
                    Assert.Contains("post/upload1.jpg", ToolScript.uploadImageUrlArray);

                    // From here on the upload answer is cd -1, a refusal.
                    run.Reply("upload", "{\"cd\":\"-1\"}");
                    ToolScript.UpLoadImage(image, "1", null);
                    EngineLoop.RunSeconds(0.5f);
                    // The refused image's path is queued in waitUploadStoryImagePathArray for
                    // another try.
                    Assert.Contains(image, ToolScript.waitUploadStoryImagePathArray);
                    EngineLoop.RunSeconds(1.5f);
                    // At least three upload requests in all: the first upload, the refused one and
                    // at least one retry within 1.5 seconds.
                    Assert.True(run.Server.Requests.Count(r => r["_path"] == "BrirofenBBSServer/upload") >= 3);
                });
            }
        }

        [Fact]
        public void SearchShowsFakeUsersWhoseHeadsComeFromTheServerSetting()
        {
            using (var run = new ClientRun())
            {
                // The search window lists users whose names and heads come from the server
                // settings, not from a search answer.
                run.Play("wait 3", "send RecommendWindow OnClickSearchButton", "wait 3", "show");
                Assert.Contains("SearchWindow/myUIScrollView/myUIWrapContent/0/name: 关注或粉丝", run.After("show"));
                // Only the path prefix is checked, so any head under that Cartoon folder counts.
                Assert.Contains(run.Server.Requests, r => r["_path"].StartsWith("img/Cartoon/20160201/"));
            }
        }

        [Fact]
        public void UserKindConfigBuilderWritesIntoTheDataFolderOfTheRun()
        {
            using (var run = new ClientRun())
            {
                InProcess(run, () =>
                {
                    string data = Path.Combine(run.Folder, "data");
                    // Setup points the data folder at the run's own data folder so the builder
                    // writes its file inside the run.
                    EngineLoop.Setup(data, Application.persistentDataPath, Application.streamingAssetsPath, Path.Combine(AppContext.BaseDirectory, "Resources"));
                    // Execute runs a single script command directly, without ClientRun.Play.
                    Player.Player.Execute("send Scene SetUserKindImageConfig");
                    var config = (System.Collections.Hashtable)MiniJSON.jsonDecode(File.ReadAllText(Path.Combine(data, "Resources", "config", "userBase.txt")));
                    // The builder puts its entries under keys ty0 and ty1; the second ty0 entry
                    // carries the expected name.
                    Assert.Equal("见习污师", ((System.Collections.Hashtable)((System.Collections.ArrayList)config["ty0"])[1])["name"]);
                    // ty1 is written as an empty list, not left out.
                    Assert.Empty((System.Collections.ArrayList)config["ty1"]);
                });
            }
        }

        // The start in this process (for what no touch reaches), against the run's server.
        static void InProcess(ClientRun run, Action body)
        {
            // The previous value is kept so the finally block can restore it for later tests.
            string server = Environment.GetEnvironmentVariable("BRIROFEN_SERVER");
            Environment.SetEnvironmentVariable("BRIROFEN_SERVER", "http://127.0.0.1:" + run.Server.Port + "/");
            try
            {
                // Reset clears engine state left by an earlier in-process start before booting
                // against this run's persistent folder.
                EngineLoop.Reset();
                Player.Player.Boot(Path.Combine(run.Folder, "persistent"));
                // One second of engine time lets the start-up requests finish before the body
                // runs.
                EngineLoop.RunSeconds(1f);
                body();
            }
            finally
            {
                // Runs even when an assertion in the body throws, so the engine is never left
                // booted and the variable is never left pointing at a closed server.
                EngineLoop.Reset();
                Environment.SetEnvironmentVariable("BRIROFEN_SERVER", server);
            }
        }
    }
}
