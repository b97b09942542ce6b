/*
 * Shows the story list as a wrap-around scroll of rows, with three WordMapManager.NewLineList
 * entries per row, beside two other tabs whose parents the click handlers switch. Start hooks
 * OnInitializeItem into the UIWrapContent, builds the main menu once, and requests the story list.
 * GetSeasonListSuccess then sets the wrap index range and rebuilds the row objects, and the wrap
 * content fills each row through OnInitializeItem. The refresh button's rotation tween runs from
 * OnClickRefresh until either result handler stops it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelWorldController1 : MonoBehaviour {
	
	public GameObject mainMenuPrefab;
	public UIWrapContent parentWrapContent;
	public UIPanel theScrollView;
	public GameObject itemPrefab;
	public TweenRotation buttonTween;
	public GameObject storyUpImage;
	public TweenPosition StoryListButtonTweenPosition;
	public UISprite hotAuthorImage;
	public UISprite hotStoryImage;
	public UILabel hotAuthorLabel;
	public UILabel hotStoryLabel;
	
	public GameObject allStoryParent;
	public GameObject hotAuthorParent;
	public GameObject hotStoryParent;
	
	protected GameObject mainMenu;
	private List<GameObject> itemObjList = new List<GameObject>();
	
	private int maxObjNumber = 6;//	当前可用最大控件个数
	
	// Use this for initialization
	void Start () {
		parentWrapContent.onInitializeItem = OnInitializeItem;
		GetMainMenu();
		GuideManager.CheckGuid();
		FirstLogin();
		
		// Opens on the full story-list tab; this only sets tab visuals and leaves the pending
		// request alone.
		OnClickStoryListButton();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnEnable(){
		WindowManager.sInstance.HideFish();
		CoroutineProvider.sInstance.RunBackground();
	}
	
	private void OnDisable(){
		ToolScript.CleanMemery();
	}

//	首次登录
	public void FirstLogin(){
//		随便调用一个接口
		WindowManager.sInstance.ShowFish();
		GetServerDataControler.GDC.GetAllStoryList1207(this.gameObject,null,null);
	}
		
	
	// 	定义WrapContent的两个最大与最小索引值
	protected void SetWrapContentMinAndMaxValue(){
		// Rows are counted downward from 0. With 7 entries, (7-1)/3 = 2 gives rows 0, -1 and -2.
		// With no entries, (-1)/3 truncates to 0 in C#, which leaves a single row.
		parentWrapContent.minIndex = -(WordMapManager.NewLineList.Count-1)/3;
        parentWrapContent.maxIndex = 0;//	由第一个开始顺序后期不需要修改这里
	}
	
	protected void GetMainMenu(){
		if(mainMenu == null){
			mainMenu = Instantiate(mainMenuPrefab)as GameObject;
			mainMenu.transform.parent = this.transform;
			mainMenu.transform.localPosition = Vector3.zero;
			mainMenu.transform.localScale = Vector3.one;
		}
	}
	
	private void SetUI(){
		ToolScript.DestoryGameobjectList(itemObjList);
		theScrollView.clipOffset = Vector2.zero;
		theScrollView.transform.localPosition = Vector3.zero;
		// Uses the same (Count-1)/3+1 row count as OnInitializeItem, so 7 entries give 3 objects
		// named "0" to "2".
		for(int i=0,imax = (WordMapManager.NewLineList.Count-1)/3+1;i<imax;i++){
			itemObjList.Add(CreateItem(i.ToString(),itemPrefab,parentWrapContent.transform));
		}
		parentWrapContent.SortAlphabetically();
	}
	
	// 创建一个作品节选
	private GameObject CreateItem(string name,GameObject tempPrefab,Transform tempParent){
		GameObject tempBoxObj = Instantiate(tempPrefab)as GameObject;
		tempBoxObj.transform.parent = tempParent;
		tempBoxObj.transform.localPosition = Vector3.zero;
		tempBoxObj.transform.localEulerAngles = Vector3.zero;
		tempBoxObj.transform.localScale = Vector3.one;
		tempBoxObj.name = name;
		return tempBoxObj;
	}
	
	/// <summary>
	/// Resetting as well as disabling makes the next PlayForward in OnClickRefresh start from the
	/// beginning.
	/// </summary>
	private void StopButtonTween(){
		buttonTween.enabled = false;
		buttonTween.ResetToBeginning();
	}
	
	public void OnClickRefresh(){
		buttonTween.ResetToBeginning();
		buttonTween.PlayForward();
		GetServerDataControler.GDC.GetAllStoryList1207(this.gameObject,null,null);
	}
	
	public void OnClickStoryListButton(){
		// Each tab handler gives its own button the "comic_button_on" sprite and color (212,78,4),
		// and gives the others "comic_button_off" and gray (141,141,141). Here the full-list tab
		// has no button of its own, so both are off.
		hotAuthorImage.spriteName = "comic_button_off";
		hotStoryImage.spriteName = "comic_button_off";
		hotAuthorLabel.color = new Color32(141,141,141,255);
		hotStoryLabel.color = new Color32(141,141,141,255);
		List<GameObject> newTempList = new List<GameObject>();
		newTempList.Add(hotAuthorParent);
		newTempList.Add(hotStoryParent);
		ToolScript.DisActiveObj(newTempList);
		newTempList.Clear();
		newTempList.Add(allStoryParent);
		newTempList.Add(storyUpImage);
		ToolScript.ActiveObj(newTempList);
	}
	public void OnClickHotAuthorButton(){
		StoryListButtonTweenPosition.PlayReverse();
		hotAuthorImage.spriteName = "comic_button_on";
		hotStoryImage.spriteName = "comic_button_off";
		hotAuthorLabel.color = new Color32(212,78,4,255);
		hotStoryLabel.color = new Color32(141,141,141,255);
		List<GameObject> newTempList = new List<GameObject>();
		newTempList.Add(allStoryParent);
		newTempList.Add(hotStoryParent);
		newTempList.Add(storyUpImage);
		ToolScript.DisActiveObj(newTempList);
		newTempList.Clear();
		newTempList.Add(hotAuthorParent);
		ToolScript.ActiveObj(newTempList);
	}
	public void OnClickHotStoryButton(){
		StoryListButtonTweenPosition.PlayReverse();
		hotAuthorImage.spriteName = "comic_button_off";
		hotStoryImage.spriteName = "comic_button_on";
		hotAuthorLabel.color = new Color32(141,141,141,255);
		hotStoryLabel.color = new Color32(212,78,4,255);
		List<GameObject> newTempList = new List<GameObject>();
		newTempList.Add(hotAuthorParent);
		newTempList.Add(allStoryParent);
		newTempList.Add(storyUpImage);
		ToolScript.DisActiveObj(newTempList);
		newTempList.Clear();
		newTempList.Add(hotStoryParent);
		ToolScript.ActiveObj(newTempList);
	}
	
	
	public void OnInitializeItem(GameObject go,int wrapIndex,int realIndex){
		// The wrap range runs from a negative minIndex up to 0, so realIndex is 0 or negative and
		// its absolute value is the row number.
		realIndex = Mathf.Abs(realIndex);
		int lineNum = (WordMapManager.NewLineList.Count-1)/3+1;
		// The remainder matters only for the last row: 0 means three entries, 2 means two, and 1
		// means one. With 7 entries, the last row, row 2, shows only entry 6.
		int year = WordMapManager.NewLineList.Count%3;
		// Rows past the data, and any row when the list is empty, get no SetInfo call; only their
		// name is updated below.
		if(realIndex < lineNum && WordMapManager.NewLineList.Count > 0){
			if(realIndex != lineNum-1){
					go.GetComponent<StoryLineItemNewController>().SetInfo(WordMapManager.NewLineList[realIndex*3],WordMapManager.NewLineList[realIndex*3+1],WordMapManager.NewLineList[realIndex*3+2]);
			}else{
				if(year ==0){
					go.GetComponent<StoryLineItemNewController>().SetInfo(WordMapManager.NewLineList[realIndex*3],WordMapManager.NewLineList[realIndex*3+1],WordMapManager.NewLineList[realIndex*3+2]);
				}else if(year == 2){
					go.GetComponent<StoryLineItemNewController>().SetInfo(WordMapManager.NewLineList[realIndex*3],WordMapManager.NewLineList[realIndex*3+1]);
				}else{
					go.GetComponent<StoryLineItemNewController>().SetInfo(WordMapManager.NewLineList[realIndex*3]);
				}
			}
		}
		
		go.name = realIndex.ToString();

	}
	
	/// <summary>
	/// The range is set before SetUI so the wrap limits and the rebuilt rows come from the same
	/// list count.
	/// </summary>
	public void GetSeasonListSuccess(){
		WindowManager.sInstance.HideFish();
		StopButtonTween();
//		初始化作品最小和最大个数
		SetWrapContentMinAndMaxValue();
		SetUI();
	}
	
	/// <summary>
	/// Both result handlers undo FirstLogin's ShowFish and stop the refresh tween.
	/// </summary>
	public void GetSeasonListFail(){
		WindowManager.sInstance.HideFish();
		StopButtonTween();
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}
}
