/*
 * Checks that the config managers load their files. Setup points the engine's paths at a new
 * temporary persistent folder and at the test output folder, with Resources under it. One test
 * loads every manager from the shipped files. The other writes a file where the share-image
 * manager looks for a downloaded copy, then loads it.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Brirofen.Tests
{
    // Each config manager reads its file: the downloaded copy under persistentDataPath when there is one,
    // else the one that ships in Resources.
    public class ConfigTests
    {
        /// <summary>
        /// Each call picks a new GUID-named persistent folder, and uses the test output folder for
        /// data, streaming assets and Resources. EngineLoop.Setup also drops the cached
        /// PlayerPrefs, so no values are carried over from an earlier setup.
        /// </summary>
        static void Setup()
        {
            string persistent = Path.Combine(Path.GetTempPath(), "brirofen-config-" + Guid.NewGuid().ToString("N"));
            EngineLoop.Setup(AppContext.BaseDirectory, persistent, AppContext.BaseDirectory, Path.Combine(AppContext.BaseDirectory, "Resources"));
        }

        [Fact]
        public void ManagersLoadTheShippedConfigFiles()
        {
            Setup();
            // Each loader must return true and fill its list or lookup. Keys "rule" and "1" must
            // exist in the shipped ask and little-story configs.
            Assert.True(ChangeUserBaseInfoManager.LoadConfigInfo());
            Assert.NotEmpty(ChangeUserBaseInfoManager.headList);
            Assert.True(QuicklyReplayManager.LoadConfigInfo());
            Assert.NotEmpty(QuicklyReplayManager.imageArray);
            Assert.True(AskManager.LoadConfigInfo());
            Assert.NotNull(AskManager.GetShowInfo("rule"));
            Assert.True(ShareImageManager.LoadConfigInfo());
            Assert.NotEmpty(ShareImageManager.shareImageList);
            Assert.True(ADManager.sInstance.LoadConfigInfo());
            Assert.True(GuideManager.LoadGuideInfo());
            Assert.NotEmpty(GuideManager.GuidDic);
            Assert.True(BeginLittelStoryManager.LoadConfigInfo());
            Assert.NotNull(BeginLittelStoryManager.GetLittleStoryInfo("1"));
        }

        [Fact]
        public void DownloadedConfigIsReadBeforeTheShippedOne()
        {
            Setup();
            // Writes one url to the path the manager reads as its downloaded copy. The Equal check
            // below passes only if the loaded list is exactly that one url.
            File.WriteAllText(AllTempData.sInstance.shareImageConfigPath, "{\"urlList\":[\"share/downloaded.png\"],\"storyUrlList\":[]}");
            ShareImageManager.LoadConfigInfo();
            Assert.Equal(new[] { "share/downloaded.png" }, ShareImageManager.shareImageList);
        }
    }
}
