/*
 * Bottom menu bar. Each tab button calls HideFish and then switches WindowManager to its screen.
 * Start slides the kep marker under the tab that matches the current state, and SetNotice shows or
 * hides the unread-count badge.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    public Transform kep;

    public UILabel numberLabel;
    private int nowValue;
    void Start()
    {
        if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Recommend || WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Care)
        {
            // The five tabs are spaced 128 units apart, from -256 to 256, and nowValue holds the
            // matching index 0 to 4. States not listed leave kep where it is.
            kep.SetPositionX(-256f);
            nowValue = 0;
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS || WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS1 || WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS2 || WindowManager.sInstance.CurrentState == WindowManagerState.WMS_BBS3)
        {
            kep.SetPositionX(-128f);
            nowValue = 1;
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_World1)
        {
            kep.SetPositionX(0f);
            nowValue = 2;
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_UserInfo)
        {
            kep.SetPositionX(128f);
            nowValue = 3;
        }
        else if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Game)
        {
            kep.SetPositionX(256f);
            nowValue = 4;
        }
        SetNotice();
    }

    void Update()
    {

    }

    void OnEnable()
    {
        SetNotice();
        // Registers this instance with CoroutineProvider each time it is enabled, so that
        // reference points at the menu most recently shown.
        CoroutineProvider.sInstance.tempMainMenuController = this;
    }

    public void OnClickHistory()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Recommend, true);
    }

    public void OnClickForum()
    {
        WindowManager.sInstance.HideFish();
        // tempShowForumId "1" to "4" selects one of the four forum states; any other value hides
        // the fish but switches nothing.
        switch (AllTempData.sInstance.tempShowForumId)
        {
            case "1":
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS, true);
                break;
            case "2":
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS1, true);
                break;
            case "3":
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS2, true);
                break;
            case "4":
                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS3, true);
                break;
            default:
                break;
        }
    }

    public void OnClickWorld()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_World1, true);
    }

    public void OnClickMe()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_UserInfo, true);
    }

    public void OnClickGame()
    {
        WindowManager.sInstance.HideFish();
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Game, true);
    }
    /// <summary>
    /// 设置通知红点
    /// </summary>
    public void SetNotice()
    {
        // The badge is the label's parent object, and it is shown with the count only when
        // noticeNumber is above zero.
        if (MyUserInfoManager.sInstance.noticeNumber > 0)
        {
            numberLabel.text = MyUserInfoManager.sInstance.noticeNumber.ToString();
            ToolScript.ActiveObj(numberLabel.transform.parent.gameObject);
        }
        else
        {
            ToolScript.DisActiveObj(numberLabel.transform.parent.gameObject);
        }
    }
}
