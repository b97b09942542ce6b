/*
 * Share dialog. SetInfo stores the content type, id, link, title, author and callback. Each share
 * button's GameObject name is parsed as the channel number. OnClickShareButton adjusts the text
 * for the channel and type, calls the share function for that type, runs the callback and closes
 * the tip.
 */
using UnityEngine;

public class ShareWindowController : TipWindowParent
{
    private string ty;
    private string id;
    private string url;

    public UILabel infoLabel;

    public UILabel title;

    private WindowManager.CallBackIn theCall;

    public UIPanel BtnClipPanel;
    private float timeValue;

    private float clipoffsetX;

    private string targetTitle = string.Empty;

    private string targetAuthorName = string.Empty;

    private string readAndLikeInfo = string.Empty;

    private string storyId = string.Empty;

    void Start()
    {
        CoroutineProvider.sInstance.tipBack = OnClickClose;
    }

    void FixedUpdate()
    {
        timeValue += Time.deltaTime;
        // In FixedUpdate, Time.deltaTime returns the fixed step. The offset climbs from -560 and
        // reaches 0 after 1 / 3.5 ≈ 0.29 s, then stays clamped at 0.
        clipoffsetX = -560f + (560f * timeValue * 3.5f);
        if (clipoffsetX >= 0)
        {
            clipoffsetX = 0;
        }
        BtnClipPanel.clipOffset = new Vector2(clipoffsetX, 0);
    }
    public void SetInfo(WindowManager.CallBackIn call, string type, string info, string path, string theTitle, string authorName,string tempReadAndLikeInfo = "",string tempStoryId = "")
    {
        theCall = call;
        ty = type;
        id = info;
        url = path;

        targetTitle = theTitle;
        targetAuthorName = authorName;
        readAndLikeInfo = tempReadAndLikeInfo;
        storyId = tempStoryId;

        title.text = "分享到";
        infoLabel.text = "分享链接自带邀请码，成功邀请好友可获得咸钱奖励~";
        ToolScript.ActiveObj(infoLabel.transform.parent.gameObject);
    }

    public void OnClickShareButton(GameObject go)
    {
        AndroidAndIos.sInstance.UmengShareCard(go.name);
        // An empty author name, or one matching the default name, is replaced by a longer default
        // name.
        if (string.IsNullOrEmpty(targetAuthorName) || (targetAuthorName == "污托邦"))
        {
            targetAuthorName = "污托邦新世界";
        }


        // For channel "1", any type other than "ac" and "gc" puts readAndLikeInfo in the author
        // slot. Type "s" also takes its link from ShareImageManager.
        if (go.name == "1" && ty != "ac" && ty != "gc")
        {
            targetAuthorName = readAndLikeInfo;
            if (ty == "s")
            {
                url = ShareImageManager.GetStoryShareInfo(storyId);
            }
        }

        // Each button must be named with an integer, or int.Parse throws.
        if (ty == "ask")
        {
            AndroidAndIos.sInstance.AskShare(int.Parse(go.name), AskManager.shareUrl, id, theCall);

        }
        else if (ty == "ac")
        {
            AndroidAndIos.sInstance.Share(int.Parse(go.name), ty, id, string.Empty, url, targetAuthorName, theCall);
        }
        else if (ty == "gc")
        {
            AndroidAndIos.sInstance.Share(int.Parse(go.name), ty, id, string.Empty, string.Empty, string.Empty, theCall);
        }
        else
        {
            AndroidAndIos.sInstance.Share(int.Parse(go.name), ty, id, url, targetTitle, targetAuthorName, theCall);
        }


        if (ty == "y" || ty == "v" || ty == "t")
        {
            BoxOpenManager.SetActiveItemState("2", id);   
        }

        // A callback bound to a static method has a null Target and is skipped. Otherwise it
        // receives the channel number plus one, so button "1" sends "2".
        if (theCall != null && theCall.Target != null)
        {
            theCall((int.Parse(go.name) + 1).ToString());
        }

        OnClickClose();
    }
}
