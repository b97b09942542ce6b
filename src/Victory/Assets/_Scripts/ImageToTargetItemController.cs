/*
 * Image banner that opens a destination chosen by a string type code, using id as the target.
 * SetInfo stores the type and id, starts a thumbnail download and optionally forwards drags to a
 * scroll view. OnClickButton switches on the type. Most branches store the id in a shared manager
 * and then change the window state.
 */
using UnityEngine;

public class ImageToTargetItemController : MonoBehaviour
{
    public UITexture tex;

    /// <summary>
    /// 滚动类型，包括外链和不同类型的跨页
    /// </summary>
    private string type = string.Empty;

    /// <summary>
    /// The meaning depends on type: a URL for "0", and a card, chapter, user, story or activity id
    /// for the others.
    /// </summary>
    private string id = string.Empty;

    public UIDragScrollView VDragScrollView;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="tempType"></param>
    /// <param name="tempId"></param>
    /// <param name="tempUrl"></param>
    /// <param name="targetScrollView"></param>
    public void SetInfo(string tempType, string tempId, string tempUrl, UIScrollView targetScrollView = null)
    {
        type = tempType;
        id = tempId;
        ToolScript.AddTextureToDownloadList(tex, tempUrl, DownloadImageType.Thumbnail, false);
        // Without a target scroll view, drag forwarding is turned off, so dragging the image
        // scrolls nothing.
        if (targetScrollView == null)
        {
            VDragScrollView.enabled = false;
        }
        else
        {
            VDragScrollView.enabled = true;
            VDragScrollView.scrollView = targetScrollView;
        }
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    public void OnClickButton()
    {
        switch (type)
        {
            //链接
            case ("0"):
                // The url is opened as given, with no empty check.
                ToolScript.OpenURL(id);
                break;
            //卡片
            case ("1"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    // Card types "1", "3", "7" and "8" store a sample card holding only sId. They
                    // differ only in the window they open.
                    CardSampleInfoClass temp = new CardSampleInfoClass();
                    temp.sId = id;
                    CardDetailInfoManager.sInstance.tempSampleCard = temp;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
                }
                break;
            //故事
            case ("2"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    // Type "2" opens the reader directly at this chapter id.
                    CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = id;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
                }
                break;
            //比赛答题
            case ("3"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    CardSampleInfoClass temp = new CardSampleInfoClass();
                    temp.sId = id;
                    CardDetailInfoManager.sInstance.tempSampleCard = temp;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
                }
                break;
            //普通用户
            case ("4"):
                // Profile types skip the user's own id. Only the id and the user type are filled
                // in, and all other fields are empty.
                if (string.IsNullOrEmpty(id) == false && id != MyUserInfoManager.sInstance.uuId)
                {
                    OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(id, string.Empty, string.Empty, string.Empty, string.Empty, UserType.normal, string.Empty, string.Empty, string.Empty);
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
                }
                break;
            //KOL
            case ("5"):
                if (string.IsNullOrEmpty(id) == false && id != MyUserInfoManager.sInstance.uuId)
                {
                    OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(id, string.Empty, string.Empty, string.Empty, string.Empty, UserType.kol, string.Empty, string.Empty, string.Empty);
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
                }
                break;
            //普通漫画
            case ("6"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    // Type "6" opens the story's chapter list, not the reader.
                    CardDetailInfoManager.sInstance.NowShowStoryInfoId = id;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
                }
                break;
            //普通卡片
            case ("7"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    CardSampleInfoClass temp = new CardSampleInfoClass();
                    temp.sId = id;
                    CardDetailInfoManager.sInstance.tempSampleCard = temp;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
                }
                break;
            case ("8"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    CardSampleInfoClass temp = new CardSampleInfoClass();
                    temp.sId = id;
                    CardDetailInfoManager.sInstance.tempSampleCard = temp;
                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
                }
                break;
            case("9"):
                if (string.IsNullOrEmpty(id) == false)
                {
                    // Visitors get the login tip instead of the activity window.
                    if (AllTempData.sInstance.isVisitor)
                    {
                        WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
                    }
                    else
                    {
                        // nowShowId is static, so the activity window reads the id without an
                        // instance.
                        NowActiveManager.nowShowId = id;
                        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Active, true);
                    }
                }
                break;
            // Unknown types do nothing.
            default:
                break;
        }
    }

}
