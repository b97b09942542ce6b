/*
 * Drives the client as a visitor through the world map and a story's chapter, checking the dumped
 * pages and the requests sent, and calls the reply handler and the factory directly for the
 * parsing rules. Assertions pair After("show", n) with the nth show command, and Sent(type) gives
 * that type's requests. WordMapManager's lists are static and filled by the handler, so the direct
 * tests clear them before use.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

namespace Brirofen.Tests
{
    // The world map (story lines, hot stories, hot authors) and the stories (story page, chapter reading, floors, read time).
    public class WorldStoryTests
    {
        const string World = "send RecommendWindow/mainMenuPrefab(Clone) OnClickWorld";
        /// <summary>
        /// Prefix of the story line rows in the world map dump; each row index is followed by a
        /// story id, as in 0/302.
        /// </summary>
        const string Lines = "PanelWorld1/allStoryParent/theScrollView/parentWrapContent/";

        [Fact]
        public void WorldMapShowsStoryLinesHotStoriesAndHotAuthors()
        {
            using (var run = new ClientRun())
            {
                // Three shows: the map with its story lines, the hot story tab and the hot author
                // tab.
                run.Play("wait 3", World, "wait 2", "show",
                    "send PanelWorld1 OnClickHotStoryButton", "wait 1", "show",
                    "send PanelWorld1 OnClickHotAuthorButton", "wait 1", "show");
                Assert.Contains(Lines + "0/302/titleLabel: 月亮邮局", run.After("show"));
                Assert.Contains(Lines + "1/304/titleLabel: 雨夜车站", run.After("show"));
                // Tags are dumped per story: story 301 has one, story 302 has none.
                Assert.Contains(Lines + "0/301/tag1/tagLabelList1: 海洋", run.After("show"));
                Assert.DoesNotContain("302/tag1/", run.After("show"));
                Assert.Contains("PanelWorld1/hotStoryParent/hotStoryGridParent/0/seeLabel: 1.2万", run.After("show", 2));
                // Switching to hot stories hides the story lines, so none of their rows are
                // dumped.
                Assert.DoesNotContain(Lines, run.After("show", 2));
                string authors = run.After("show", 3);
                Assert.Contains("hotAuthorParent/myUIScrollView/myUIWrapContent/0/bigHotInfo: 热度：5200", authors);
                Assert.Contains("hotAuthorParent/myUIScrollView/myUIWrapContent/3/rightName: 灯塔守望者", authors);
                // The hot author list is requested from page 0.
                Assert.Equal("0", run.Sent("93")[0]["num"]);
            }
        }

        [Fact]
        public void StoryPageOpensFromTheMapAndItsChapterIsReadWithFloorsAndReadTime()
        {
            using (var run = new ClientRun())
            {
                // Opens story 301 from map row 0, reads chapter 0, scrolls it down and waits, then
                // presses escape twice to return to the story page.
                run.Play("wait 3", World, "wait 2", "send " + Lines + "0 OnClickItem 301", "wait 2", "show",
                    "click StoryInfoWindow/chapterInfoGrid/0", "wait 2", "drag StoryReadWindow/MainScroolView -2000", "wait 3", "show",
                    "key escape", "wait 1", "key escape", "wait 1", "show");
                string story = run.After("show");
                Assert.Contains("StoryInfoWindow/StoryTitle: 深海灯塔", story);
                Assert.Contains("StoryInfoWindow/chapterInfoGrid/1/title: 第2话", story);
                Assert.Contains("StoryInfoWindow/goldUserGrid/202/goldInfo: 赏赐 100 金", story);
                Assert.Contains("StoryInfoWindow/goonLabel: 开始阅读", story);
                string chapter = run.After("show", 2);
                Assert.Contains("StoryReadWindow/titleLabel: 灯亮了", chapter);
                Assert.Contains("StoryReadWindow/widget0UITable/01/image: [image 501_2.jpg", chapter);
                Assert.Contains("StoryReadWindow/MainScroolView/myUIWrapContent/0001/textLabel: 等更新", chapter);
                // After chapter 1 is read, the story page's button changes from start reading to
                // continue at chapter 1.
                Assert.Contains("StoryInfoWindow/goonLabel: 续看(第1话)", run.After("show", 3));
                Assert.Equal("501", run.Sent("45")[0]["id"]);
                Assert.Equal("601", run.Sent("71")[0]["pid"]);
                Assert.Equal("501", run.Sent("70")[0]["wid"]);
                // The chapter stays open across wait 2 and wait 3, 5 seconds in all, so the
                // reported read time tm must be at least 5.
                Assert.True(int.Parse(run.Sent("70")[0]["tm"]) >= 5);
            }
        }

        [Fact]
        public void FailedWorldAndStoryAnswersShowTheErrorTip()
        {
            using (var run = new ClientRun())
            {
                // The type 111 and type 105 answers both fail with cd -1: the first show is the
                // map after its story line answer failed, the second follows the failed request
                // for hot story 401.
                run.Reply("111", "{\"ty\":\"111\",\"cd\":\"-1\"}");
                run.Reply("105", "{\"ty\":\"105\",\"cd\":\"-1\"}");
                run.Play("wait 3", World, "wait 1", "show", "key escape", "wait 1", "send PanelWorld1 OnClickHotStoryButton",
                    "send PanelWorld1/hotStoryParent/hotStoryGridParent/0 OnClickGoToAllChapterList", "wait 1", "show");
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show"));
                Assert.DoesNotContain(Lines, run.After("show"));
                Assert.Equal("401", run.Sent("105")[0]["id"]);
                Assert.Contains("SingleTipWindow/image: [sprite npc_popup_06]", run.After("show", 2));
                Assert.DoesNotContain("StoryTitle", run.After("show", 2));
            }
        }

        [Fact]
        public void HotAuthorPagesStopAtARepeatedHeadAndStoryLinesAreReplacedByEachAnswer()
        {
            var gdc = GetServerDataControler.GDC;
            var ty93 = new Dictionary<string, string> { { "ty", "93" } };
            string author = "{\"auId\":\"201\",\"nNa\":\"海底作家\",\"hot\":\"5200\"}";
            // Page one adds 201 and 202 and drops the entry without auId; page two starts with
            // 201, a repeat of the list's head, so its 203 is never added; the empty page changes
            // nothing.
            WordMapManager.hotAuthorList.Clear();
            gdc.JsonWork(null, "{\"ty\":\"93\",\"cd\":\"0\",\"data\":[" + author + ",{\"nNa\":\"无id\"},{\"auId\":\"202\",\"hot\":\"1\"}]}", ty93, new Dictionary<string, string>());
            gdc.JsonWork(null, "{\"ty\":\"93\",\"cd\":\"0\",\"data\":[" + author + ",{\"auId\":\"203\",\"hot\":\"1\"}]}", ty93, new Dictionary<string, string>());
            gdc.JsonWork(null, "{\"ty\":\"93\",\"cd\":\"0\",\"data\":[]}", ty93, new Dictionary<string, string>());
            Assert.Equal(new[] { "201", "202" }, WordMapManager.hotAuthorList.ConvertAll(u => u.uuId));

            WordMapManager.NewLineList.Clear();
            var ty111 = new Dictionary<string, string> { { "ty", "111" } };
            // Each type 111 answer replaces the story lines: the second answer for 301 leaves one
            // entry with the new title and no tags instead of merging with the first, and the
            // failed answer keeps the list as it was.
            gdc.JsonWork(null, "{\"ty\":\"111\",\"cd\":\"0\",\"data\":[{\"id\":\"301\",\"title\":\"旧名\",\"tags\":[\"奇幻\"]}]}", ty111, new Dictionary<string, string>());
            Assert.Equal(new List<string> { "奇幻" }, WordMapManager.OwnStoryLineNew("301").tags);
            gdc.JsonWork(null, "{\"ty\":\"111\",\"cd\":\"0\",\"data\":[{\"id\":\"301\",\"title\":\"新名\"}]}", ty111, new Dictionary<string, string>());
            StoryLineInfoClassNew line = Assert.Single(WordMapManager.NewLineList);
            Assert.Equal("新名", line.title);
            Assert.Empty(line.tags);
            gdc.JsonWork(null, "{\"ty\":\"111\",\"cd\":\"-1\"}", ty111, new Dictionary<string, string>());
            Assert.Single(WordMapManager.NewLineList);
            // Asking for an id that no line has yields null.
            Assert.Null(WordMapManager.OwnStoryLineNew("999"));
        }

        [Fact]
        public void StoryAndHotStoryParsersKeepChaptersAndDropEntriesWithoutIds()
        {
            // Hot stories need a sid, and fcid becomes the first chapter id.
            Assert.Null(Factory.GetHotStoryInfo(new Hashtable { { "title", "无sid" } }));
            Assert.Equal("501", Factory.GetHotStoryInfo(new Hashtable { { "sid", "401" }, { "fcid", "501" } }).firstChapterId);

            // Chapters may come as tables with an id or as plain id strings; both end up as ids in
            // order.
            var chapters = new ArrayList { new Hashtable { { "id", "c1" }, { "cNa", "1" } }, "c2" };
            StoryInfo story = Factory.CreateStoryDetailInfoNew(null, new Hashtable { { "na", "深海灯塔" }, { "chapter", chapters },
                { "authors", new ArrayList { new Hashtable { { "nNa", "无id" } }, new Hashtable { { "auId", "201" } } } } }, "s1");
            Assert.Equal(new List<string> { "c1", "c2" }, story.storySampleInfo);
            Assert.Equal("201", Assert.Single(story.authorList).uuId);
            // Parsing also registers the chapter given as a table in the shared StoryChapterList,
            // keyed by its id and carrying the story id passed as the third argument.
            Assert.Equal("s1", CardDetailInfoManager.sInstance.StoryChapterList["c1"].storyId);
            Assert.Equal(CardType.serials, story.type);
        }
    }
}
