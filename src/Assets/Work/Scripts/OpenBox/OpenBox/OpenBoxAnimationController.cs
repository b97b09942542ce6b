/*
 * Drives a box-opening window, choosing at start between a plain prize display and an exchange
 * display depending on whether WindowManager is in its active state. The plain path fills a money
 * row and a ticket row, instantiates one grid item per other prize from PrizeManager.infoList, and
 * then places the background and rows. Both paths run PlatAnimation, which flips the box sprite
 * through three frames and then reveals the prize grid's parent. The exchange path also runs
 * ShowPrizeList, which spawns items from the current active's box prize list and queues
 * PrizeMoveClass slides. Update advances those slides and, once every one has arrived, writes the
 * prize totals into the count labels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpenBoxAnimationController : TipWindowParent
{
    public AudioSource audioSource;

    public UIGrid prizeParent;
    /// <summary>
    /// Grid items that SetUI creates for prizes whose type is neither "1" nor "2"; each SetUI call
    /// destroys and clears the previous ones first.
    /// </summary>
    public List<GameObject> prizeObjList = new List<GameObject>();
    public GameObject prizeObjPrefab;

    public UISprite bigBox;
    public TweenScale bigLightBox;

    public Transform prizeBackground;
    public UILabel moneyPrizeLabel;
    public UILabel ticketPrizeLabel;

    public Transform BoxPrizeParent;
    public GameObject boxPrizeItem;
    public UILabel countTicketLabel;
    public UILabel countActiveTicketLabel;

    public UITexture activeTicketTex;

    public GameObject CountObj;
    /// <summary>
    /// Totals of boxPrizeList numbers: countT sums type "1" entries and countAT sums type "0"
    /// entries. ShowPrizeList computes them, but they reach the labels only through SetAllValue
    /// after the slides finish.
    /// </summary>
    int countT = 0;
    int countAT = 0;

    private static Dictionary<string, int> gv;

    /// <summary>
    /// Slides queued by ShowPrizeList, only when the box prize list has more than one item; Update
    /// moves every entry in this list each frame.
    /// </summary>
    private List<PrizeMoveClass> moveList = new List<PrizeMoveClass>();
    /// <summary>
    /// Gap between spawns in ShowPrizeList and also the per-step slide length, so item i of count
    /// slides for 0.25 * (count - i - 1) seconds; with 3 items that is 0.5, 0.25 and 0.
    /// </summary>
    private float createMaxTime = 0.25f;
    
    /// <summary>
    /// Reset to true at the start of each frame and cleared by any slide still in progress, so it
    /// stays true only when every queued slide has finished.
    /// </summary>
    private bool allIsOk = true;

	void Start () 
    {
        // Active window state means the exchange layout with the sliding box prize list; any other
        // state gets the plain prize layout.
        if (WindowManager.sInstance.CurrentState == WindowManagerState.WMS_Active)
        {
            SetExchangeUI();
        }
        else
        {
            SetUI();
        }
	}
	
	void Update () 
    {
        // Starts as "all arrived" and is disproved by any entry still moving.
        allIsOk = true;

        for (int i = 0; i < moveList.Count; i++)
        {
            if (moveList[i].nowValue < moveList[i].maxValue)
            {
                // nowValue counts elapsed seconds, and nowValue / maxValue is the lerp fraction.
                // Mathf.Lerp clamps that fraction to 1, so an overshoot on the last frame still
                // lands exactly on end.y. Only Y moves; X and Z keep whatever the transform
                // already had.
                moveList[i].nowValue += Time.deltaTime;
                moveList[i].trans.SetPositionY(Mathf.Lerp(moveList[i].begin.y, moveList[i].end.y, moveList[i].nowValue / moveList[i].maxValue));
                
                allIsOk = false;
            }
            else
            {
                // Finished entries are pinned to their end Y every frame. An entry with maxValue 0
                // comes straight here because 0 < 0 is false, so no division by zero happens.
                moveList[i].trans.SetPositionY(Mathf.Lerp(moveList[i].begin.y, moveList[i].end.y, 1));
            } 
        }

        // Fires only after at least one slide exists and all are done. moveList is not emptied, so
        // it then repeats on every later frame with the same values.
        if (moveList.Count > 0 && allIsOk)
        {
            SetAllValue();
        }
	}

    //set the ui 
    public void SetUI()
    {
        //not exchange
        ToolScript.DisActiveObj(BoxPrizeParent.gameObject);
        // The prize grid's parent stays hidden until PlatAnimation finishes its frames and
        // reactivates it.
        ToolScript.DisActiveObj(prizeParent.transform.parent.gameObject);

        //box 
        bigBox.spriteName = "icon_bxgb1_kbx";
        // Rewinds the light tween so that PlayForward in PlatAnimation replays it from the start
        // on every SetUI call.
        bigLightBox.ResetToBeginning();

        //chest 
        ToolScript.DestoryGameobjectList(prizeObjList);
        prizeObjList.Clear();

        bool havemoney = false;
        bool haveTicket = false;

        // First pass: type "1" fills the money row and type "2" fills the ticket row. If several
        // entries share a type, the last one's values win.
        for (int i = 0, imax = PrizeManager.infoList.Count; i < imax; i++)
        {
            if (PrizeManager.infoList[i].type == "1")
            {
                havemoney = true;
                SetPrizeInfo(moneyPrizeLabel.transform.parent.gameObject, PrizeManager.infoList[i]);
            }
            else if (PrizeManager.infoList[i].type == "2")
            {
                haveTicket = true;
                SetPrizeInfo(ticketPrizeLabel.transform.parent.gameObject, PrizeManager.infoList[i]);
            }
        }

        // Second pass builds grid items for every other type. Each item is named after its index
        // in infoList, so names can skip numbers where money or ticket entries were.
        for (int i = 0, imax = PrizeManager.infoList.Count; i < imax; i++)
        {
            if (PrizeManager.infoList[i].type == "1" || PrizeManager.infoList[i].type == "2")
            {
                continue;
            }

            // With no prefab assigned, no grid items are made, prizeObjList stays empty, and the
            // background goes to Y = -7.
            if (prizeObjPrefab != null)
            {
                var prizeObj = CoroutineProvider.sInstance.CreateObj(prizeObjPrefab, prizeParent.transform, i.ToString());

                prizeObj.ActiveObj();

                if (i < PrizeManager.infoList.Count)
                {
                    SetPrizeInfo(prizeObj, PrizeManager.infoList[i]);
                }
                else
                {
                    prizeObj.DisActiveObj();
                }

                prizeObjList.Add(prizeObj);
            }
        }

        prizeParent.Reposition();

        //have to reposition the BackGround
        prizeBackground.SetPositionY(prizeObjList.Count * 90 - 7);

        //set the money and ticket pos
        if (havemoney && haveTicket)
        {
            moneyPrizeLabel.transform.parent.SetPositionX(-160);
            ticketPrizeLabel.transform.parent.SetPositionX(100);

            List<GameObject> activeGOList = new List<GameObject>();
            activeGOList.Add(prizeBackground.gameObject);
            activeGOList.Add(moneyPrizeLabel.transform.parent.gameObject);
            activeGOList.Add(ticketPrizeLabel.transform.parent.gameObject);
            activeGOList.ActiveObj();
        }
        else if (havemoney)
        {
            moneyPrizeLabel.transform.parent.SetPositionX(-35);

            List<GameObject> activeGOList = new List<GameObject>();
            activeGOList.Add(ticketPrizeLabel.transform.parent.gameObject);
            activeGOList.DisActiveObj();

            activeGOList = new List<GameObject>();
            activeGOList.Add(prizeBackground.gameObject);
            activeGOList.Add(moneyPrizeLabel.transform.parent.gameObject);
            activeGOList.ActiveObj();
        }
        else if (haveTicket)
        {
            ticketPrizeLabel.transform.parent.SetPositionX(-35);

            List<GameObject> activeGOList = new List<GameObject>();
            activeGOList.Add(moneyPrizeLabel.transform.parent.gameObject);
            activeGOList.DisActiveObj();

            activeGOList = new List<GameObject>();
            activeGOList.Add(prizeBackground.gameObject);
            activeGOList.Add(ticketPrizeLabel.transform.parent.gameObject);
            activeGOList.ActiveObj();
        }
        else
        {
            List<GameObject> activeGOList = new List<GameObject>();
            activeGOList.Add(prizeBackground.gameObject);
            activeGOList.DisActiveObj();
        }

        //put all to start
        StartCoroutine(PlatAnimation());

    }

    //set all the value
    public void SetAllValue()
    {
        countTicketLabel.text = countT.ToString();
        countActiveTicketLabel.text = countAT.ToString();
    }

    //exchange ui
    public void SetExchangeUI()
    {
        ToolScript.ActiveObj(BoxPrizeParent.gameObject);

        StartCoroutine(ShowPrizeList());
        //put all to start 
        StartCoroutine(PlatAnimation());
    }

    //play all
    IEnumerator PlatAnimation()
    {
        // The box sprite is blank for the first 0.1 s while the light tween starts.
        bigBox.spriteName = string.Empty;
        bigLightBox.PlayForward();


        string frame0 = string.Empty;
        string frame1 = string.Empty;
        string frame2 = string.Empty;
        // AllTempData.sInstance.huod "1" selects one three-frame sprite set; every other value,
        // including empty, uses the default set.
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

        // Timeline: 0.1 s blank, then sound plus frame0, 0.2 s later frame1, 0.1 s later frame2,
        // so the grid appears about 0.4 s after start. MakePixelPerfect resizes the widget to each
        // frame's native size.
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

        prizeParent.transform.parent.gameObject.ActiveObj();
    }

    /// <summary>
    /// Does nothing when NowActiveManager has no active to show.
    /// </summary>
    IEnumerator ShowPrizeList()
    {
        ActiveBaseInfo temp = NowActiveManager.GetNowShowActive();
        if (temp != null)
        {
            // Uses the active's loaded ticket texture when present; otherwise starts the active's
            // own download coroutine to fill the texture.
            if (temp.theTicket != null)
            {
                activeTicketTex.mainTexture = temp.theTicket;
            }
            else {
                StartCoroutine(temp.MakeDownloadImage(activeTicketTex));
            }

            countT = 0;
            countAT = 0;

            for (int i = 0, count = temp.boxPrizeList.Count; i < count; i++)
            {
                // Only types "0" and "1" are counted; any other type adds to neither total.
                if (temp.boxPrizeList[i].type == "0")
                {
                    countAT += temp.boxPrizeList[i].number;
                }
                else if (temp.boxPrizeList[i].type == "1")
                {
                    countT += temp.boxPrizeList[i].number;

                }
            }

            // Labels stay blank until Update sees every slide finished and calls SetAllValue.
            countTicketLabel.text = string.Empty;
            countActiveTicketLabel.text = string.Empty;

            // CountObj is turned on only in the multi-item branch, so with a single box prize the
            // totals area stays hidden.
            CountObj.DisActiveObj();
            yield return new WaitForEndOfFrame();
            for (int i = 0, count = temp.boxPrizeList.Count; i < count; i++)
            {

                // A lone item is placed at (0, -32) with no slide and an empty title number.
                if (count == 1)
                {
                    GameObject go = CoroutineProvider.sInstance.CreateObj(boxPrizeItem, BoxPrizeParent, i.ToString());
                    go.transform.localPosition = new Vector3(0, -32, 0);
                    go.ActiveObj();
                    SetBoxPrizeInfo(go, temp, temp.boxPrizeList[i], string.Empty);
                }
                else
                {
                    GameObject go = CoroutineProvider.sInstance.CreateObj(boxPrizeItem, BoxPrizeParent, i.ToString());
                    go.transform.localPosition = new Vector3(0, -32, 0);
                    go.ActiveObj();

                    PrizeMoveClass tempPrizeMoveClass = new PrizeMoveClass();
                    tempPrizeMoveClass.trans = go.transform;
                    tempPrizeMoveClass.begin = go.transform.localPosition;
                    // Items start stacked at Y -32 and slide up, lower indexes going higher: with
                    // count 3, items 0, 1 and 2 end at 116, 42 and -32. Item 0 spawns at 0 s and
                    // slides for 0.5 s, while item 1 spawns at 0.25 s and slides for 0.25 s. So
                    // all of them settle at about 0.5 s, and the last one never moves.
                    tempPrizeMoveClass.end = new Vector3(0, -32 + 74 * (count - i - 1), 0);
                    tempPrizeMoveClass.maxValue = createMaxTime * (count - i - 1);
                    moveList.Add(tempPrizeMoveClass);

                    // Titles are numbered from 1, so item 0 is titled "1.".
                    SetBoxPrizeInfo(go, temp, temp.boxPrizeList[i], (i + 1).ToString());

                    CountObj.ActiveObj();
                }

                yield return new WaitForSeconds(createMaxTime);
            }
        }
    }

    //set prize info
    private void SetPrizeInfo(GameObject obj, PrizeManager.prizeInfo info)
    {
        UILabel title = obj.transform.FindChild("title").GetComponent<UILabel>();

        if (info.type == "1" || info.type == "2")
        {
            title.text = string.Empty;
            title.MakePixelPerfect();

            UILabel countLabel = obj.transform.FindChild("info").GetComponent<UILabel>();
            countLabel.text = "×" + info.number;
            countLabel.transform.SetPositionX(40);
        }
        else
        {
            title.text = info.name;
            title.MakePixelPerfect();

            UILabel countLabel = obj.transform.FindChild("info").GetComponent<UILabel>();
            countLabel.text = "×" + info.number;
            countLabel.transform.SetPositionX(title.transform.localPosition.x + title.width);
        }

        UISprite icon = obj.transform.FindChild("icon").GetComponent<UISprite>();
        // The icon is shown only for a non-empty sprite name and is otherwise disabled, not
        // cleared.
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
    /// Expects children "title", "money" with "info" and "icon", and "ticket" with "info". Type "0"
    /// shows the money child with the active's ticket texture, and type "1" shows the ticket child.
    /// Any other type leaves both children as the prefab had them.
    /// </summary>
    private void SetBoxPrizeInfo(GameObject obj, ActiveBaseInfo temp, ActiveBaseInfo.boxPrizeInfo info, string title)
    {
        UILabel titleLabel = obj.transform.FindChild("title").GetComponent<UILabel>();

        if (titleLabel!=null)
        {
            // The passed title number always gets a trailing dot, including the empty title for a
            // single item.
            titleLabel.text = title + ".";
        }

        if (info.type == "0")
        {
            obj.transform.FindChild("ticket").gameObject.DisActiveObj();
            obj.transform.FindChild("money").gameObject.ActiveObj();

            UILabel countLabel = obj.transform.FindChild("money/info").GetComponent<UILabel>();
            if (countLabel!=null)
            {
                countLabel.text = "×" + info.number.ToString();
            }

            UITexture tex = obj.transform.FindChild("money/icon").GetComponent<UITexture>();
            if (tex!=null)
            {
                if (temp.theTicket != null)
                {
                    tex.mainTexture = temp.theTicket;
                }
                else {
                    StartCoroutine(temp.MakeDownloadImage(tex));
                }
            }
        }
        else if (info.type == "1")
        {
            obj.transform.FindChild("money").gameObject.DisActiveObj();
            obj.transform.FindChild("ticket").gameObject.ActiveObj();

            UILabel countLabel = obj.transform.FindChild("ticket/info").GetComponent<UILabel>();
            if (countLabel!=null)
            {
                countLabel.text = "×" + info.number.ToString();
            }
        }
    }
}

/// <summary>
/// Slide state for one box prize item: nowValue is elapsed seconds, maxValue is the slide's length
/// in seconds, and Update uses only the Y of begin and end.
/// </summary>
public class PrizeMoveClass
{
    public Transform trans;
    public float nowValue = 0.0f;
    public float maxValue = 0.0f;
    public Vector3 begin = Vector3.zero;
    public Vector3 end = Vector3.zero;
}
