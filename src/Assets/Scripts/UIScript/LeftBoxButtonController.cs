/*
 * Drives a treasure-box button that shows one of three exclusive states: normal, ready to open, or
 * already drawn with a countdown. SetUI picks the state from BoxOpenManager. It runs again on
 * enable, on each callback from the open-box tip, and once a second while the countdown runs.
 * FixedUpdate also slides the whole box in or out with boxShowTween as the watched scroll view
 * crosses a fixed height, and nowShow remembers which way the tween last played. For visitors,
 * Start tweens the box out and the scroll logic is skipped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LeftBoxButtonController : MonoBehaviour 
{
    public AudioSource audioSource;
    public Transform targetScrollView;
    //普通状态
    public GameObject normalButton;
    //开启状态
    public GameObject openButton;
    //结束状态
    public GameObject overButton;
    public UISprite normalImage;
    public UISprite openImage;
    public UISprite overImage;
    public UILabel overTimeLabel;
    public UISprite light;
    public GameObject animationObj;
    public GameObject tipObj;
    public UILabel tipLabel;
    public Transform prizeBackground;
    public UILabel moneyPrizeLabel;
    public UILabel ticketPrizeLabel;
    public GameObject prizeObjPrefab;
    public UISprite bigBox;
    public TweenScale bigLightBox;
    public UIGrid prizeParent;
    public TweenPosition boxShowTween;
    /// <summary>
    /// True only in the drawn state; it enables the once-per-second countdown refresh in
    /// FixedUpdate.
    /// </summary>
    private bool makeTime = false;
    private float nowTime;
    public List<GameObject> prizeObjList = new List<GameObject>();
    /// <summary>
    /// Records whether the box was last tweened in, so each crossing of the scroll threshold plays
    /// the tween once rather than on every step.
    /// </summary>
    private bool nowShow = false;
    //是否是游客
    private bool isVisitor = false;
    void Start()
    {
        if (AllTempData.sInstance.isVisitor)
        {
            isVisitor = true;
        }
        // Visitors start with the box tweened out, and FixedUpdate skips them, so it stays out.
        if (isVisitor)
        {
            nowShow = false;
            boxShowTween.enabled = false;
            boxShowTween.PlayReverse();
        }
    }

    void Update()
    {

    }


    /// <summary>
    /// The visitor flag and the box state are read again each time the object is shown, since the
    /// box may have changed while it was disabled.
    /// </summary>
    public void OnEnable()
    {
        if (AllTempData.sInstance.isVisitor)
        {
            isVisitor = true;
        }
        SetUI();
    }

    /// <summary>
    /// Stops the countdown while hidden; the SetUI call in OnEnable restarts it if the box is still
    /// in the drawn state.
    /// </summary>
    void OnDisable()
    {
        makeTime = false;
    }

    void FixedUpdate()
    {
        if (makeTime)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so this adds one
            // physics step per call and the label refreshes roughly once per second.
            nowTime += Time.deltaTime;
            if (nowTime >= 1f)
            {
                nowTime = 0;
                overTimeLabel.text = BoxOpenManager.GetOverTimeInfo();
                // Once the draw window has ended, SetUI switches to normal or ready and clears
                // makeTime, which stops this timer.
                if (!BoxOpenManager.GetBoxOver)
                {
                    SetUI();
                }
            }
        }
        if (targetScrollView != null && !isVisitor)
        {
            // Scrolled past 568 local units, the box tweens out and any tip is hidden; back below
            // that, the box tweens in again.
            if (targetScrollView.localPosition.y > 568f)
            {
                if (nowShow)
                {
                    nowShow = false;
                    boxShowTween.enabled = false;
                    boxShowTween.PlayReverse();
                    HideTip();
                }
            }
            else
            {
                if (!nowShow)
                {
                    nowShow = true;
                    boxShowTween.enabled = false;
                    boxShowTween.PlayForward();
                }
            }
        }
        

    }

    /// <summary>
    /// Leaves exactly one of the three buttons active: drawn if GetBoxOver, else ready if
    /// CheckItemFinish, else normal. Only the ready state turns on the glow, which OnClickOpenBox
    /// switches off again.
    /// </summary>
    private void SetUI()
    {
        if (BoxOpenManager.GetBoxOver)
        {
            List<GameObject> tempList = new List<GameObject>();
            tempList.Add(normalButton);
            tempList.Add(openButton);
            ToolScript.DisActiveObj(tempList);
            overTimeLabel.text = string.Empty;
            ToolScript.ActiveObj(overButton);
            makeTime = true;
            overTimeLabel.text = BoxOpenManager.GetOverTimeInfo();
        }
        else
        {
            if (BoxOpenManager.CheckItemFinish())
            {
                List<GameObject> tempList = new List<GameObject>();
                tempList.Add(normalButton);
                tempList.Add(overButton);
                ToolScript.DisActiveObj(tempList);
                ToolScript.ActiveObj(openButton);
                light.enabled = true;
                makeTime = false;
            }
            else
            {
                List<GameObject> tempList = new List<GameObject>();
                tempList.Add(openButton);
                tempList.Add(overButton);
                ToolScript.DisActiveObj(tempList);
                ToolScript.ActiveObj(normalButton);
                makeTime = false;
            }
        }

        // huod "1" selects an alternate sprite for all three states, and MakePixelPerfect then
        // resizes each sprite to its new image.
        switch (AllTempData.sInstance.huod)
        {
            case "1":
                normalImage.spriteName = "icon_sdbxsy_kbx";
                openImage.spriteName = "icon_sdbxsy_kbx";
                overImage.spriteName = "icon_sdbxsy_kbx";
                break;
            default:
                normalImage.spriteName = "icon_bx_bxtc";
                openImage.spriteName = "icon_bx_bxtc";
                overImage.spriteName = "icon_bx_bxtc";
                break;
        }
        normalImage.MakePixelPerfect();
        openImage.MakePixelPerfect();
        overImage.MakePixelPerfect();
    }

    public void OnClickNormal()
    {
        // The tip reports its outcome through CallBack as "0", "1" or "2".
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_BoxOpenTip, new WindowManager.CallBackIn(CallBack));
    }

    public void OnClickOpenBox()
    {
        light.enabled = false;
        OnClickNormal();
    }

    public void OnClickOverBox()
    {
        ToolScript.ActiveObj(tipObj);
        tipLabel.text = "本次已经抽过了哦,下个时段再来吧";
        // Cancelling first restarts the 3-second timer, so repeated clicks keep the tip up until 3
        // seconds after the last one instead of hiding it early.
        CancelInvoke("HideTip");
        Invoke("HideTip", 3f);
        
    }

    public void HideTip()
    {
        ToolScript.DisActiveObj(tipObj);
    }

    public void OnClickHide()
    {
        ToolScript.DisActiveObj(animationObj);
        SetUI();
    }

    /// <summary>
    /// "0" means the box was opened, so the opening animation tip follows; "1" only refreshes; "2"
    /// refreshes and shows the already-drawn notice for 3 seconds.
    /// </summary>
    public void CallBack(string info)
    {
        switch (info)
        {
            case "0":
                SetUI();
                WindowManager.sInstance.ShowTip(TipManagerState.WMS_OpenBoxAnimationTip);
                break;
            case "1":
                SetUI();
                break;
            case "2":
                SetUI();
                ToolScript.ActiveObj(tipObj);
                tipLabel.text = "本次已经抽过了哦,下个时段再来吧";
                CancelInvoke("HideTip");
                Invoke("HideTip", 3f);
                break;
        }
    }

    /// <summary>
    /// Clears the box sprite, then shows the first frame with the sound at 0.1 s, the second at 0.3
    /// s and the third at 0.4 s, and finally reveals the prize container.
    /// </summary>
    private IEnumerator PlatAnimation()
    {
        //显示箱子动画
        bigBox.spriteName = string.Empty;
        bigLightBox.PlayForward();
        string frame0;
        string frame1;
        string frame2;
        switch (AllTempData.sInstance.huod)
        {
            case "1":
                frame0 = "icon_sdbxgb1_kbx";
                frame1 = "icon_sdbxdk2_kbx";
                frame2 = "icon_sdbxdk3_kbx";
                break;
            default:
                frame0 = "icon_bxgb1_kbx";
                frame1 = "icon_bxbk2_kbx";
                frame2 = "icon_bxqk3_kbx";
                break;
        }
        yield return new WaitForSeconds(0.1f);
        audioSource.Play();
        bigBox.spriteName = frame0;
        bigBox.MakePixelPerfect();
        yield return new WaitForSeconds(0.2f);
        bigBox.spriteName = frame1;
        bigBox.MakePixelPerfect();
        yield return new WaitForSeconds(0.1f);
        bigBox.spriteName = frame2;
        bigBox.MakePixelPerfect();
        
        ToolScript.ActiveObj(prizeParent.transform.parent.gameObject);
    }

    /// <summary>
    /// Fills one prize row from its child objects "title", "info" and "icon". The name label is
    /// resized before its width is read, so the count sits 60 units past the text; a name 100 wide
    /// puts "×3" at x 160. Rows without a sprite name hide the icon.
    /// </summary>
    private void SetPrizeInfo(GameObject obj, PrizeManager.prizeInfo info)
    {
        UILabel nameLabel = obj.transform.FindChild("title").GetComponent<UILabel>();
        nameLabel.text = info.name;
        nameLabel.MakePixelPerfect();
        UILabel numberLabel = obj.transform.FindChild("info").GetComponent<UILabel>();
        numberLabel.text = "×" + info.number;
        numberLabel.transform.SetPositionX(nameLabel.width + 60);
        UISprite icon = obj.transform.FindChild("icon").GetComponent<UISprite>();
        if (!string.IsNullOrEmpty(info.spriteName))
        {
            icon.enabled = true;
            icon.spriteName = info.spriteName;
            icon.MakePixelPerfect();
        }
        else
        {
            icon.enabled = false;
        }
    }

    /// <summary>
    /// Sets nowShow from this object's x position, where anything left of -100 counts as hidden, so
    /// FixedUpdate's next threshold check starts from where the tween actually ended.
    /// </summary>
    public void MoveOver()
    {
        if (transform.localPosition.x < -100f)
        {
            nowShow = false;
        }
        else
        {
            nowShow = true;
        }
    }
}
