/*
 * One entry in a ranked story list. SetInfo fills the cover, text and counts, shows a medal for
 * positions 0 to 9, and stores which chapter to open and the story id. The two click handlers use
 * those ids to open the reader or the chapter list.
 */
using UnityEngine;

public class HotStoryItemController : MonoBehaviour
{
    public UITexture image;
    public UILabel Title;
    public UILabel name;
    public UILabel seeLabel;
    public UILabel likeLabel;
    public UILabel shareLabel;
    public UILabel newState;
    public UILabel info;

    public UISprite icon;

    /// <summary>
    /// The chapter to open: the one found in read history, or else the first chapter.
    /// </summary>
    private string ChapterId = string.Empty;//新浏览的唯一id
    private string storyId = string.Empty;//跳转目录

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInfo(HotStoryInfoClass tempInfo, int number)
    {
        ToolScript.AddTextureToDownloadList(image, tempInfo.imageUrl, DownloadImageType.Thumbnail, false);
        Title.text = tempInfo.title;
        name.text = tempInfo.authorName;
        // The counts are parsed with int.Parse, so a non-numeric string throws before the label is
        // set.
        seeLabel.text = ToolScript.GetSampleNumber(int.Parse(tempInfo.seeNumber));
        likeLabel.text = ToolScript.GetSampleNumber(int.Parse(tempInfo.likeNumber));
        shareLabel.text = ToolScript.GetSampleNumber(int.Parse(tempInfo.shareNumber));
        newState.text = tempInfo.newChapterState;
        info.text = tempInfo.info;

        if (number >= 0 && number < 10)
        {
            // number is zero-based, so 0 shows icon_medal_1 and 9 shows icon_medal_10.
            icon.spriteName = "icon_medal_" + (number + 1);
            icon.MakePixelPerfect();
            ToolScript.ActiveObj(icon.gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(icon.gameObject);
        }

        if (AllTempData.sInstance.storyReadHistory.Contains(tempInfo.storyId))
        {
            // When the history contains the story id, the chapter id comes from Factory.GetInfo
            // over that history.
            ChapterId = Factory.GetInfo(AllTempData.sInstance.storyReadHistory, tempInfo.storyId);
        }
        else
        {
            ChapterId = tempInfo.firstChapterId;
        }
        storyId = tempInfo.storyId;
    }

    /// <summary>
    /// 去阅读
    /// </summary>
    public void OnClickGoToStory()
    {
        // Does nothing if no chapter id was stored.
        if (string.IsNullOrEmpty(ChapterId) == false)
        {
            CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = ChapterId;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
        }
    }

    public void OnClickGoToAllChapterList()
    {
        if (string.IsNullOrEmpty(storyId) == false)
        {
            CardDetailInfoManager.sInstance.NowShowStoryInfoId = storyId;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
        }
    }
}
