/*
 * Fills one row of a popular-author list, in either a single large layout or a two-column layout.
 * Each SetInfo overload stores the user records and the list's RefreshTool, names the row by its
 * index, fills the labels, head image and frame textures, then activates one layout and hides the
 * other. The click handlers read the stored records: they ignore clicks while the list is moving,
 * on a missing slot, or on the current user's own entry. Otherwise they place the author info on
 * OtherUserInfoManager and switch to a profile window chosen by user type.
 */
using UnityEngine;

public class hotAuthorItemController : MonoBehaviour {
    #region ui控件
    /// <summary>
    /// singleObj and doubleObj are the two layouts; leftObj and rightObj are the two halves of the
    /// double layout.
    /// </summary>
    public GameObject singleObj;
    public GameObject doubleObj;
    public GameObject leftObj;
    public GameObject rightObj;

    public UITexture bigHeadTexture;
    public UITexture bigFrameTexture;
    public UILabel bigName;
    public UILabel bigHotInfo;
    public UILabel bigInfo;
    public UISprite bigUserTypeImage;
    public UILabel bigLvLabel;
    public UIAnchor bigHotInfoAnchor;

    public UITexture leftHeadTexture;
    public UITexture leftFrameTexture;
    public UILabel leftName;
    public UILabel leftHotInfo;
    public UISprite leftUserTypeImage;
    public UILabel leftLvLabel;

    public UITexture rightHeadTexture;
    public UITexture rightFrameTexture;
    public UILabel rightName;
    public UILabel rightHotInfo;
    public UISprite rightUserTypeImage;
    public UILabel rightLvLabel;

    public LoopWidget theLoopWidget;

    public UISprite icon;
    #endregion

    #region 数据成员
    /// <summary>
    /// Set by the SetInfo overloads and read by the matching click handler; in the double layout,
    /// either side may be null.
    /// </summary>
    private UserBaseInfo tempTheSingle;
    private UserBaseInfo tempTheLeft;
    private UserBaseInfo tempTheRight;

    /// <summary>
    /// Used only to ignore clicks while the list is moving; may be null.
    /// </summary>
    private RefreshTool refreshTool;
    #endregion

    #region start,update,set,on

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 设置Single
    /// </summary>
    /// <param name="index"></param>
    /// <param name="temp"></param>
    public void SetInfo(UserBaseInfo temp, int index, RefreshTool tempRefreshTool)
    {
        refreshTool = tempRefreshTool;
        // Both overloads give the row a size of 160 and name it by its index.
        theLoopWidget.WidgetSize = 160;
        this.gameObject.name = index.ToString();
        tempTheSingle = temp;
        // Frames are downloaded only when GetConfigFrame finds a config for the user's frame id.
        ToolScript.AddTextureToDownloadList(bigHeadTexture, temp, DownloadImageType.HeadImage);
        var tempA = ChangeUserBaseInfoManager.GetConfigFrame(temp.outFrameId);
        if (tempA != null)
        {
            ToolScript.AddTextureToDownloadList(bigFrameTexture, tempA.url, DownloadImageType.frame);
        }
        bigName.text = temp.otherName;
        // hotValue must parse as an int, because int.Parse throws otherwise.
        bigHotInfo.text = "热度：" + ToolScript.GetSampleNumber(int.Parse(temp.hotValue));
        bigInfo.text = temp.sampleIntroduct;
        bigLvLabel.text = temp.lv;
        bigUserTypeImage.spriteName = ToolScript.GetUserTypeSpriteName(temp.userType, temp.userKind);
        bigUserTypeImage.MakePixelPerfect();
        // kol and official users anchor the heat text to the level label's "background" child,
        // even though official users hide that label; other users anchor to the user-type sprite.
        if (temp.userType == UserType.kol)
        {
            ToolScript.ActiveObj(bigLvLabel.gameObject);
            bigHotInfoAnchor.container = bigLvLabel.transform.FindChild(@"background").gameObject;
        }
        else if (temp.userType == UserType.official)
        {
            ToolScript.DisActiveObj(bigLvLabel.gameObject);
            bigHotInfoAnchor.container = bigLvLabel.transform.FindChild(@"background").gameObject;
        }
        else
        {
            ToolScript.DisActiveObj(bigLvLabel.gameObject);
            bigHotInfoAnchor.container = bigUserTypeImage.gameObject;
        }

        // index 0 gives "icon_medal_1", index 1 gives "icon_medal_2", and so on.
        icon.spriteName = @"icon_medal_" + (index + 1);

        // Only the single layout stays active; the double overload does the reverse.
        ToolScript.DisActiveObj(doubleObj);
        ToolScript.ActiveObj(singleObj);
    }
    /// <summary>
    /// 设置double
    /// </summary>
    /// <param name="temp1"></param>
    /// <param name="temp2"></param>
    /// <param name="index"></param>
    public void SetInfo(UserBaseInfo temp1, UserBaseInfo temp2, int index, RefreshTool tempRefreshTool)
    {
        refreshTool = tempRefreshTool;
        theLoopWidget.WidgetSize = 160;
        this.gameObject.name = index.ToString();
        tempTheLeft = temp1;
        tempTheRight = temp2;
        SetLeft();
        SetRight();

        ToolScript.ActiveObj(doubleObj);
        ToolScript.DisActiveObj(singleObj);
    }
    /// <summary>
    /// 设置文案左侧
    /// </summary>
    private void SetLeft()
    {
        // A null left user hides the left half, as happens with an odd count in the last row.
        if (tempTheLeft == null)
        {
            ToolScript.DisActiveObj(leftObj);
            return;
        }
        ToolScript.ActiveObj(leftObj);
        ToolScript.AddTextureToDownloadList(leftHeadTexture, tempTheLeft, DownloadImageType.HeadImage);
        var tempA = ChangeUserBaseInfoManager.GetConfigFrame(tempTheLeft.outFrameId);
        if (tempA != null)
        {
            ToolScript.AddTextureToDownloadList(leftFrameTexture, tempA.url, DownloadImageType.frame);
        }
        leftName.text = tempTheLeft.otherName;
        leftHotInfo.text = "热度：" + ToolScript.GetSampleNumber(int.Parse(tempTheLeft.hotValue));
        leftLvLabel.text = tempTheLeft.lv;
        leftUserTypeImage.spriteName = ToolScript.GetUserTypeSpriteName(tempTheLeft.userType, tempTheLeft.userKind);
        leftUserTypeImage.MakePixelPerfect();
        // Only kol users show the level label; official users and all others hide it.
        if (tempTheLeft.userType == UserType.kol)
        {
            ToolScript.ActiveObj(leftLvLabel.gameObject);
        }
        else if (tempTheLeft.userType == UserType.official)
        {
            ToolScript.DisActiveObj(leftLvLabel.gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(leftLvLabel.gameObject);
        }
    }
    /// <summary>
    /// 设置文案右侧
    /// </summary>
    private void SetRight()
    {
        // A null right user hides the right half and skips filling it.
        if (tempTheRight == null)
        {
            ToolScript.DisActiveObj(rightObj);
            return;
        }
        ToolScript.ActiveObj(rightObj);
        ToolScript.AddTextureToDownloadList(rightHeadTexture, tempTheRight, DownloadImageType.HeadImage);
        var tempA = ChangeUserBaseInfoManager.GetConfigFrame(tempTheRight.outFrameId);
        if (tempA != null)
        {
            ToolScript.AddTextureToDownloadList(rightFrameTexture, tempA.url, DownloadImageType.frame);
        }
        rightName.text = tempTheRight.otherName;
        rightHotInfo.text = "热度：" + ToolScript.GetSampleNumber(int.Parse(tempTheRight.hotValue));
        rightLvLabel.text = tempTheRight.lv;
        rightUserTypeImage.spriteName = ToolScript.GetUserTypeSpriteName(tempTheRight.userType, tempTheRight.userKind);
        rightUserTypeImage.MakePixelPerfect();
        if (tempTheRight.userType == UserType.kol)
        {
            ToolScript.ActiveObj(rightLvLabel.gameObject);
        }
        else if (tempTheRight.userType == UserType.official)
        {
            ToolScript.DisActiveObj(rightLvLabel.gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(rightLvLabel.gameObject);
        }
    }

    /// <summary>
    /// 点击左侧文案
    /// </summary>
    public void OnClickLeft()
    {
        // Clicks during a list drag or scroll are ignored, so moving the list does not open a
        // profile.
        if (refreshTool != null && refreshTool.nowMove)
        {
            return;
        }
        // A missing slot or the viewer's own entry does nothing.
        if (tempTheLeft == null || tempTheLeft.uuId == MyUserInfoManager.sInstance.uuId)
        {
            return;
        }
        // The author info is stored on the shared OtherUserInfoManager before the window state
        // changes.
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempTheLeft.uuId, tempTheLeft.headUrl, tempTheLeft.headVersion, tempTheLeft.otherName, tempTheLeft.lv, tempTheLeft.userType, tempTheLeft.userKind, tempTheLeft.animationHeadId, tempTheLeft.outFrameId);

        // Only normal and kol users switch windows; for other types, such as official users, the
        // info is stored and nothing else happens.
        if (tempTheLeft.userType == UserType.normal)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo);
        }
        else if (tempTheLeft.userType == UserType.kol)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo);
        }
    }
    /// <summary>
    /// 点击右侧文案
    /// </summary>
    public void OnClickRight()
    {
        // Same move guard as OnClickLeft, applied to the right slot.
        if (refreshTool != null && refreshTool.nowMove)
        {
            return;
        }
        if (tempTheRight == null || tempTheRight.uuId == MyUserInfoManager.sInstance.uuId)
        {
            return;
        }
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempTheRight.uuId, tempTheRight.headUrl, tempTheRight.headVersion, tempTheRight.otherName, tempTheRight.lv, tempTheRight.userType, tempTheRight.userKind, tempTheRight.animationHeadId, tempTheRight.outFrameId);

        if (tempTheRight.userType == UserType.normal)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo);
        }
        else if (tempTheRight.userType == UserType.kol)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo);
        }
    }
    /// <summary>
    /// 点击中间文案
    /// </summary>
    public void OnClickSingle()
    {
        // Same move guard as the other handlers, for the single layout.
        if (refreshTool != null && refreshTool.nowMove)
        {
            return;
        }
        if (tempTheSingle == null || tempTheSingle.uuId == MyUserInfoManager.sInstance.uuId)
        {
            return;
        }
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(tempTheSingle.uuId, tempTheSingle.headUrl, tempTheSingle.headVersion, tempTheSingle.otherName, tempTheSingle.lv, tempTheSingle.userType, tempTheSingle.userKind, tempTheSingle.animationHeadId, tempTheSingle.outFrameId);

        if (tempTheSingle.userType == UserType.normal)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo);
        }
        else if (tempTheSingle.userType == UserType.kol)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo);
        }
    }
    #endregion
}
