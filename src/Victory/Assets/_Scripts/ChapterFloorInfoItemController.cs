/*
 * Lays out one reply of a thread, called a floor, inside a list. SetInfo stores the reply and its
 * delete callback, sets the background height from WidgetSize, then runs SetUserInfo and
 * SetFloorInfo. SetUserInfo fills the avatar, frame, name, badge, level, time and head-click
 * handler. SetFloorInfo stacks the title, text and image block downward from the widget's top
 * edge. SetImageList resizes a reused pool of image widgets to match the reply. All of these read
 * tempReplyInfoClass, so SetInfo must run before them and before either click handler can act.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChapterFloorInfoItemController : MonoBehaviour
{
    public UITexture backgroundTexture;
    public UITexture headTexture;
    public UITexture frameTexture;
    public Transform userInfoTansform;
    public GameObject ownerIcon;
    public UILabel userName;
    public UISprite flag;
    public UILabel lv;
    public UILabel floorNumber;
    public UILabel sendTime;
    public UILabel titleLabel;
    public UILabel textLabel;
    public GameObject deleteButton;

    public Transform ImageParent;
    public Transform line;
    public GameObject ImagePrefab;

    //当前图片集
    private List<UITexture> imageList = new List<UITexture>();

    /// <summary>
    /// The reply being shown. Every layout method and both click handlers read it.
    /// </summary>
    ReplyInfoClass tempReplyInfoClass = null;

    //删除的回调
    private WindowManager.CallBackM callback = null;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 设置帖子中回复的信息
    /// </summary>
    /// <param name="temp"></param>
    /// <param name="signId"></param>
    public void SetInfo(ReplyInfoClass temp, string signId, WindowManager.CallBackM tempCallback)
    {
        // A second call with the same reply id returns early, so the existing downloads and image
        // widgets are kept instead of being rebuilt.
        if (temp != null && tempReplyInfoClass != null && tempReplyInfoClass.id == temp.id)
        {
            return;
        }
        tempReplyInfoClass = temp;
        callback = tempCallback;
        backgroundTexture.height = tempReplyInfoClass.WidgetSize;
        // The widget is centred on its pivot, so half the height is the y of the top edge. For
        // WidgetSize 800 the top is at 400, the user row at 400-20-32.5 = 347.5 and the divider
        // line at -400.
        float theWidgetSize = tempReplyInfoClass.WidgetSize * 0.5f;
        userInfoTansform.SetPositionY(theWidgetSize - 20 - 32.5f);
        line.SetPositionY(-theWidgetSize);

        SetUserInfo(signId);
        SetFloorInfo(signId);
    }

    /// <summary>
    /// 设置用户
    /// </summary>
    void SetUserInfo(string signId)
    {
        #region 头像
        // An animated head config takes precedence. The static head, keyed by user id and head
        // version, is downloaded only when no config exists for animationHeadId.
        ChangeUserBaseInfoHeadInfo tempAnimationHeadInfo = ChangeUserBaseInfoManager.GetConfigAnimationHead(tempReplyInfoClass.animationHeadId);
        if (tempAnimationHeadInfo != null)
        {
            ToolScript.AddTextureToDownloadList(headTexture.gameObject.GetComponent<AnimationHeadController>(), tempAnimationHeadInfo, signId, false);
        }
        else
        {
            ToolScript.AddTextureToDownloadList(headTexture, tempReplyInfoClass.userId, tempReplyInfoClass.userHead, tempReplyInfoClass.userHeadVersion, DownloadImageType.HeadImage, signId);
        }
        #endregion

        #region 头像框
        ChangeUserBaseInfoHeadInfo tempFrameInfo = ChangeUserBaseInfoManager.GetConfigFrame(tempReplyInfoClass.outFrameId);
        // There is no else branch, so frameTexture is not touched when no frame config matches
        // outFrameId.
        if (tempFrameInfo != null)
        {
            ToolScript.AddTextureToDownloadList(frameTexture, tempFrameInfo.url, DownloadImageType.frame, signId, false);
        }
        #endregion

        #region 是否是创作者
        //是自己的坑
        if (tempReplyInfoClass.floornumber == "1")
        {
            // Floor "1" is the opening post. It shows the owner icon, shifts the name right to 133
            // to make room for it, and leaves the delete button as it is.
            ToolScript.ActiveObj(ownerIcon);
            userName.transform.SetPositionX(133);
        }
        else
        {
            ToolScript.DisActiveObj(ownerIcon);
            userName.transform.SetPositionX(80);
            // The delete button appears only for a logged-in, non-visitor user whose id matches
            // the reply's author.
            if (AllTempData.sInstance.isVisitor == false && MyUserInfoManager.sInstance.uuId == tempReplyInfoClass.userId)
            {
                ToolScript.ActiveObj(deleteButton);
            }
            else
            {
                ToolScript.DisActiveObj(deleteButton);
            }
        }
        #endregion

        userName.text = tempReplyInfoClass.userName;
        flag.spriteName = ToolScript.GetUserTypeSpriteName(tempReplyInfoClass.userType, tempReplyInfoClass.userKind);
        // MakePixelPerfect resizes the flag widget to the chosen sprite's native size.
        flag.MakePixelPerfect();

        //普通用户
        switch (tempReplyInfoClass.userType)
        {
            // Types "0" and "1" get a head click that opens a profile, and only "1" shows the
            // level. Type "2" and unknown types get NotJump. The default case hides the flag but
            // leaves lv in its previous state.
            case ("0"):
                ToolScript.ActiveObj(flag.gameObject);
                ToolScript.DisActiveObj(lv.gameObject);
                UIEventListener.Get(headTexture.transform.parent.gameObject).onClick = OnClickHead;
                break;
            case ("1"):
                ToolScript.ActiveObj(flag.gameObject);
                lv.text = tempReplyInfoClass.userLv;
                ToolScript.ActiveObj(lv.gameObject);
                UIEventListener.Get(headTexture.transform.parent.gameObject).onClick = OnClickHead;
                break;
            case ("2"):
                ToolScript.ActiveObj(flag.gameObject);
                ToolScript.DisActiveObj(lv.gameObject);
                UIEventListener.Get(headTexture.transform.parent.gameObject).onClick = NotJump;
                break;
            default:
                ToolScript.DisActiveObj(flag.gameObject);
                UIEventListener.Get(headTexture.transform.parent.gameObject).onClick = NotJump;
                break;
        }

        floorNumber.text = tempReplyInfoClass.floornumber + "楼";
        sendTime.text = ToolScript.GetSubNowTimeFormat(tempReplyInfoClass.releaseTime, false, 1);
    }

    private void SetFloorInfo(string signId)
    {
        #region 文字
        float theWidgetSize = tempReplyInfoClass.WidgetSize * 0.5f;
        int upLimit = 0;

        // Measures the text's height at the same 560 width the images use. This height decides
        // where the image block starts.
        int height = CoroutineProvider.sInstance.GetNormalHeight(tempReplyInfoClass.text, 560, 24, 1, 10);
        textLabel.text = tempReplyInfoClass.text;
        int imageY = 0;
        // With no text, the image block moves up 50 to close part of the gap left by the empty
        // label.
        if (tempReplyInfoClass.text == string.Empty)
        {
            imageY = 50;
        }
        //主楼
        if (tempReplyInfoClass.floornumber == "1")
        {
            ToolScript.ActiveObj(titleLabel.gameObject);
            titleLabel.text = tempReplyInfoClass.pTitle;
            // The fixed header takes 20+65+15 below the top edge. For WidgetSize 800, a title
            // height of 30 and a text height of 100: the title sits at 300, the text at 300-30-15
            // = 255, and the images at 255-100-15 = 140.
            titleLabel.transform.SetPositionY(theWidgetSize - 20 - 65 - 15);
            upLimit = CoroutineProvider.sInstance.GetNormalHeight(tempReplyInfoClass.pTitle, 560, 30, 1, 0);
            textLabel.transform.SetPositionY(theWidgetSize - 20 - 65 - 15 - upLimit - 15);
            titleLabel.text = tempReplyInfoClass.pTitle;
            ImageParent.SetPositionY(theWidgetSize - 20 - 65 - 15 - upLimit - 15 - height - 15 + imageY);
        }
        //楼层
        else
        {
            ToolScript.DisActiveObj(titleLabel.gameObject);
            // On other floors the title is hidden and the text takes the title's position.
            textLabel.transform.SetPositionY(theWidgetSize - 20 - 65 - 15);
            ImageParent.SetPositionY(theWidgetSize - 20 - 65 - 15 - height - 15 + imageY);
        }
        #endregion

        #region 图片
        SetImageList(signId);
        #endregion
    }

    /// <summary>
    /// 设置图片列表
    /// </summary>
    private void SetImageList(string signId)
    {
        int count = imageList.Count;
        // Only the difference is created or destroyed, so after any call imageList.Count equals
        // the reply's image count.
        if (tempReplyInfoClass.imageList.Count >= count)
        {
            //创建
            count = tempReplyInfoClass.imageList.Count - count;
            for (int i = 0; i < count; i++)
            {
                CreateImage();
            }
        }
        else
        {
            //删除
            int offSet = count - tempReplyInfoClass.imageList.Count;
            for (int i = 0; i < offSet; i++)
            {
                // Removes from the tail, both the GameObject and the list entry, so list indexes
                // stay aligned with the reply's image urls.
                ToolScript.DestoryGameobjectList(imageList[imageList.Count - 1].gameObject);
                imageList.RemoveAt(imageList.Count - 1);
            }
        }

        //开始设置
        count = imageList.Count;
        float tempY = 0;
        for (int i = 0; i < count; i++)
        {
            // hList and wList are read in parallel with imageList. A missing entry defaults to 560
            // × 560.
            int hh = 560;
            int ww = 560;
            if (i < tempReplyInfoClass.hList.Count)
            {
                hh = tempReplyInfoClass.hList[i];
            }
            if (i < tempReplyInfoClass.wList.Count)
            {
                ww = tempReplyInfoClass.wList[i];
            }
            // With a TopLeft pivot, the y set next is the image's top edge and x -280 is the left
            // edge of a 560-wide column.
            imageList[i].pivot = UIWidget.Pivot.TopLeft;
            SetImagePosition(imageList[i], tempY, ww, hh);
            SetImageInfo(imageList[i], tempReplyInfoClass.imageList[i], signId);
            // Each image starts 15 below the previous one. Heights 300 and 200 put the images at
            // 0, -315 and -530.
            tempY = tempY - hh - 15;
        }
    }

    /// <summary>
    /// 创建图片列表中的图片
    /// </summary>
    private void CreateImage()
    {
        GameObject tempImage = GameObject.Instantiate(ImagePrefab) as GameObject;
        tempImage.transform.parent = ImageParent;
        tempImage.transform.localPosition = Vector3.zero;
        tempImage.transform.localEulerAngles = Vector3.zero;
        tempImage.transform.localScale = Vector3.one;

        // Names the new object after its index at creation time.
        tempImage.name = imageList.Count.ToString();

        imageList.Add(tempImage.GetComponent<UITexture>());
    }

    /// <summary>
    /// 设置图片位置
    /// </summary>
    /// <param name="temp"></param>
    /// <param name="Y"></param>
    /// <param name="h"></param>
    private void SetImagePosition(UITexture temp, float Y, int w, int h)
    {
        temp.transform.SetPositionX(-280);
        temp.transform.SetPositionY(Y);
        temp.width = w;
        temp.height = h;
    }

    /// <summary>
    /// 设置图片信息
    /// </summary>
    /// <param name="tempImage"></param>
    /// <param name="url"></param>
    private void SetImageInfo(UITexture tempImage, string url, string signId)
    {
        ToolScript.AddTextureToDownloadList(tempImage, url, DownloadImageType.Thumbnail, signId, true);
    }

    public void OnClickHead(GameObject go)
    {
        //自己点击无反应
        if (tempReplyInfoClass.userId == MyUserInfoManager.sInstance.uuId)
        {
            return;
        }
        // userType is parsed and shifted by one to get the UserType value, so "1" becomes enum
        // value 2. A non-numeric type makes int.Parse throw.
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempReplyInfoClass.userId, tempReplyInfoClass.userHead, tempReplyInfoClass.userHeadVersion, tempReplyInfoClass.userName, tempReplyInfoClass.userLv, (UserType)(int.Parse(tempReplyInfoClass.userType) + 1), tempReplyInfoClass.userKind, tempReplyInfoClass.animationHeadId, tempReplyInfoClass.outFrameId);
        // Only types "0" and "1" open a window, which matches the only types given this handler.
        if (tempReplyInfoClass.userType == "0")
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
        }
        else if (tempReplyInfoClass.userType == "1")
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
        }
    }

    public void OnClickDeleteCard()
    {
        // Passes the reply id followed by the card id. Nothing happens before SetInfo has stored
        // both a reply and a callback.
        if (callback != null && tempReplyInfoClass != null)
        {
            callback(new List<string>() { tempReplyInfoClass.id, tempReplyInfoClass.cardId });
        }
    }

    /// <summary>
    /// No-op head handler for user types that open no profile.
    /// </summary>
    public void NotJump(GameObject go)
    {

    }
}
