/*
 * Popup for new messages. A noticeSysNumber of 0 means a reply: it picks the reply text, and a
 * click opens the card notice list. Otherwise it shows the notification text and a click opens the
 * notice list.
 */
using UnityEngine;

public class ShowNewTipsItem : TipWindowParent
{

    public TweenPosition tempTween;

    public UILabel infoLabel;

    private int nowNumber = 0;

    // Use this for initialization
    void Start()
    {
        if (MyUserInfoManager.sInstance.noticeSysNumber == 0)
        {
            infoLabel.text = "您收到了新回复";
        }
        else
        {
            infoLabel.text = "您收到了新的通知";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        if (MyUserInfoManager.sInstance.noticeSysNumber == 0)
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardNoticeList, true);
        }
        else
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NoticeList, true);
        }
        OnClickClose();
    }

    /// <summary>
    /// The first call plays the tween in reverse and any later call closes the popup.
    /// </summary>
    public void Finish()
    {
        nowNumber++;
        if (nowNumber == 1)
        {
            tempTween.PlayReverse();
        }
        else
        {
            OnClickClose();
        }
    }
}
