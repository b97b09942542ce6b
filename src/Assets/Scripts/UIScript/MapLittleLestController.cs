/*
 * Side panel with two modes sharing one object. SetInfo(StoryLine) fills the story scroll view
 * with the title, author heads, the latest story and the earlier chapters. SetInfo(cards, type)
 * fills the activity scroll view with crowdfunding or candidate cards. Each item is named after
 * its id, so click handlers can look up what was hit. Neither SetInfo clears old items;
 * OnClickClose destroys and forgets them all, so it has to run before the panel is filled again.
 */
using UnityEngine;
using System.Collections.Generic;
public class MapLittleLestController : MonoBehaviour 
{
    public UIScrollView storyScrollView;
    public UIScrollView activeScrollView;
    public UILabel STitle;
    public UITable SUITable;
    public UIGrid SUIGrid1;
    public GameObject SUserPrefab1;
    public UITexture SBackground2;
    public UILabel SNumberLabel2;
    public UILabel STitleLabel2;
    public UIGrid SUIGrid3;
    public GameObject SChapterPrefab3;
    public UILabel CTitle;
    public UIGrid CUIGrid;
    public GameObject CInfoPrefab;
    public List<GameObject> SWidgetList = new List<GameObject>();
    private List<GameObject> authorObjList = new List<GameObject>();
    private List<GameObject> chapterObjList = new List<GameObject>();
    private List<GameObject> activeObjList = new List<GameObject>();
    /// <summary>
    /// Cards from the last activity SetInfo, kept so clicks can map an item's name back to its
    /// card.
    /// </summary>
    private List<CardSampleInfoClass> tempCardList;

	void Start () 
    {
	
	}

	void Update () 
    {
	
	}

    public void OnClickClose()
    {
        ToolScript.DestoryGameobjectList(activeObjList);
        ToolScript.DestoryGameobjectList(authorObjList);
        ToolScript.DestoryGameobjectList(chapterObjList);
        activeObjList.Clear();
        authorObjList.Clear();
        chapterObjList.Clear();
        // Both views are reset so the next fill starts from the top.
        activeScrollView.ResetPosition();
        storyScrollView.ResetPosition();
        ToolScript.DisActiveObj(base.gameObject);

    }

    public void OnClickCheapter(GameObject go)
    {
        CardDetailInfoManager.sInstance.NowShowStoryInfoId = go.name;
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
    }

    public void OnClickCand(GameObject go)
    {
        // Finds the card whose id equals the clicked item's name; with no match, tempSampleCard
        // keeps its old value but the screen still opens.
        for (int i = 0, count = tempCardList.Count; i < count; i++)
        {
            if (go.name == tempCardList[i].id)
            {
                CardDetailInfoManager.sInstance.tempSampleCard = tempCardList[i];
                break;
            } 
        }
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
    }

    public void OnClickCrow(GameObject go)
    {
        for (int i = 0, count = tempCardList.Count; i < count; i++)
        {
            if (go.name == tempCardList[i].id)
            {
                CardDetailInfoManager.sInstance.tempSampleCard = tempCardList[i];
                break;
            }
        }
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Crowdfunding, true);
    }

    public void OnClickUserHead(GameObject go)
    {
        OtherUserInfoManager.sInstance.tempNowShowUserInfo = go.GetComponent<UserHeadItemController>().tempUserBaseInfo;
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
    }

    public void SetInfo(StoryLine sl)
    {
        ToolScript.ActiveObj(storyScrollView.gameObject);
        ToolScript.DisActiveObj(activeScrollView.gameObject);
        // The reset is delayed 0.3 s so it runs after the grids flagged with repositionNow below
        // have had time to lay out their items.
        Invoke("ResetStoryScrollView", 0.3f);
        //介绍
        STitle.text = sl.name;
        STitle.MakePixelPerfect();
        // The author block is placed under the title according to its rendered height; a title 60
        // high puts the block at -70.
        SWidgetList[1].transform.SetPositionY(-40 - STitle.height + 30);

        int count = sl.AuList.Count;
        Transform nowT = null;
        for (int i = 0; i < count; i++)
        {
            nowT = CreateAuthorListItem(sl.AuList[i]);
        }
        // Authors sit two to an 80-unit row, with rows = (count - 1) / 2 + 1. So 3 authors take 2
        // rows (160 units), and integer division gives 0 authors one row as well.
        SWidgetList[2].transform.SetPositionY(SWidgetList[1].transform.localPosition.y - (((count - 1) / 2) + 1) * 80);

        // The newest story is the last one in the list and gets its own banner; its part number
        // equals the total count.
        StoryInfo nSI = sl.storyInfoList[sl.storyInfoList.Count - 1];
        ToolScript.AddTextureToDownloadList(SBackground2, nSI.mainImage, DownloadImageType.Thumbnail, false, null);
        SNumberLabel2.text = "第" + sl.storyInfoList.Count.ToString() + "部";
        STitleLabel2.text = nSI.workName;
        // The title label carries the story id as its object name, the same naming rule the click
        // handlers rely on.
        STitleLabel2.name = nSI.id;
        SWidgetList[3].transform.SetPositionY(SWidgetList[2].transform.localPosition.y - 180f);
        // All stories except the last become chapter buttons, numbered from 1.
        count = sl.storyInfoList.Count - 1;
        Transform newT = null;
        for (int i = 0; i < count; i++)
        {
            newT = CreateStoryItem(i, sl.storyInfoList[i]);
        }
        ToolScript.ActiveObj(this.gameObject);
    }

    public void SetInfo(List<CardSampleInfoClass> cardList, string type)
    {
        tempCardList = cardList;
        ToolScript.ActiveObj(activeScrollView.gameObject);
        ToolScript.DisActiveObj(storyScrollView.gameObject);
        Invoke("ResetActiveScrollView", 0.3f);
        // type "0" means crowdfunding; any other value is treated as candidates, for the title and
        // also for item states and clicks.
        if (type == "0")
        {
            CTitle.text = "当前众筹";
        }
        else
        {
            CTitle.text = "当前征集";
        }
        for (int i = 0, count = cardList.Count; i < count; i++)
        {
            CreateActiveItem(type, cardList[i], i);
        }
        ToolScript.ActiveObj(this.gameObject);
    }

    private Transform CreateAuthorListItem(UserBaseInfo info)
    {
        GameObject go = Instantiate(SUserPrefab1) as GameObject;
        go.transform.parent = SUIGrid1.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = info.uuId;
        // The cast requires every entry of AuList to be an AuthorUserInfo.
        go.GetComponent<UserHeadItemController>().SetInfo((AuthorUserInfo)info);
        UIEventListener.Get(go).onClick = OnClickUserHead;
        SUIGrid1.repositionNow = true;
        authorObjList.Add(go);
        return go.transform;
    }

    private Transform CreateStoryItem(int i ,StoryInfo info)
    {
        GameObject go = Instantiate(SChapterPrefab3) as GameObject;
        go.transform.parent = SUIGrid3.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = info.id;
        // i is zero-based, so the first chapter shows as part 1.
        go.transform.FindChild("Label").GetComponent<UILabel>().text = "第" + (i+1).ToString() + "部";
        UIEventListener.Get(go).onClick = OnClickCheapter;
        SUIGrid3.repositionNow = true;
        chapterObjList.Add(go);
        return go.transform;
    }

    private void CreateActiveItem(string type, CardSampleInfoClass info, int i)
    {
        GameObject go = Instantiate(CInfoPrefab) as GameObject;
        go.transform.parent = CUIGrid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.name = info.id;
        // The thumbnail comes from the card's first image.
        ToolScript.AddTextureToDownloadList(go.transform.FindChild("background").GetComponent<UITexture>(), info.imageList[0], DownloadImageType.Thumbnail, false, null);
        go.transform.FindChild("Label").GetComponent<UILabel>().text = info.title;
        // The first row hides its separator line so the list does not begin with one.
        if (i == 0)
        {
            ToolScript.DisActiveObj(go.transform.FindChild("line").gameObject);
        }
        if (type == "0")
        {
            // nowState "0" to "2" picks a status text; other values leave the prefab's text
            // unchanged.
            switch (info.nowState)
            {
                case "0":
                    go.transform.FindChild("number/Label").GetComponent<UILabel>().text = "众筹中";
                    break;
                case "1":
                    go.transform.FindChild("number/Label").GetComponent<UILabel>().text = "抽奖中";
                    break;
                case "2":
                    go.transform.FindChild("number/Label").GetComponent<UILabel>().text = "已抽奖";
                    break;
            }
            UIEventListener.Get(go).onClick = OnClickCrow;
        }
        else
        {
            switch (info.nowState)
            {
                case "0":
                    go.transform.FindChild("number/Label").GetComponent<UILabel>().text = "征集中";
                    break;
                case "1":
                    go.transform.FindChild("number/Label").GetComponent<UILabel>().text = "评审中";
                    break;
                case "2":
                    go.transform.FindChild("number/Label").GetComponent<UILabel>().text = "已评奖";
                    break;
            }
            UIEventListener.Get(go).onClick = OnClickCand;
        }
        activeObjList.Add(go);
        CUIGrid.repositionNow = true;
    }

    private void ResetActiveScrollView()
    {
        activeScrollView.ResetPosition();
    }

    private void ResetStoryScrollView()
    {
        storyScrollView.ResetPosition();
    }
}
