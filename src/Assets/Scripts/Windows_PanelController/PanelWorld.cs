/*
 * Shows the world map as a scroll of season pages. Each page is built from
 * WordMapManager.SeasonList, and the list is fetched from the server if it is empty. Centering a
 * page, by drag or by the next and last buttons, updates nowValue, the title and the button
 * visibility through OnCenter. Page callbacks open a season's story line, either cached or
 * requested, or request the candidate or crowdfunding card lists. The results go to
 * tempMapLittleLestController unless a story line has exactly one story.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelWorld : MonoBehaviour {
	
	public UIScrollView mainScrollView;
	public UILabel title;
	public UIGrid mapParent;
	public UICenterOnChild centerController;
	public GameObject MapPrefab;
	public GameObject mainMenuPrefab;
	public GameObject nextButton;
	public GameObject lastButton;
	public MapLittleLestController tempMapLittleLestController;

	private List<GameObject> objList = new List<GameObject>();
	private int nowValue;
	protected GameObject mainMenu;

	// Use this for initialization
	private void Start () {
		// Hooked up before SetUI, which may run right away and calls OnCenter itself.
		centerController.onCenter = OnCenter;
		if(WordMapManager.SeasonList.Count==0){
			GetServerDataControler.GDC.GetSeasonInfo(this.gameObject,null,null);
		}else{
			SetUI();
		}
		GetMainMenu();
		GuideManager.CheckGuid();
	}
	// Update is called once per frame
	private void Update () {
	
	}
	
	private void OnEnable(){
		CoroutineProvider.sInstance.RunBackground();
		// Re-centers on the saved page after a short delay when the panel comes back. The check in
		// ResetSCPos skips this if the pages have not been built.
		Invoke("ResetSCPos",0.1f);
	}
	
	private void ResetSCPos(){
		if(centerController!=null && nowValue<objList.Count){
			centerController.CenterOn(objList[nowValue].transform);
		}
	}
	
	private void OnDisable(){
		ToolScript.CleanMemery();
	}
	
	protected void GetMainMenu(){
		if(mainMenu == null){
			mainMenu = Instantiate(mainMenuPrefab)as GameObject;
			mainMenu.transform.parent = this.transform;
			mainMenu.transform.localPosition = Vector3.zero;
			mainMenu.transform.localScale = Vector3.one;
		}
	}
	
	private void SetButton(){
		int number = WordMapManager.SeasonList.Count;
		// With zero or one season both buttons are off. Otherwise, for 3 seasons: on page 0 only
		// next shows, on page 2 only last shows, and on page 1 both show.
		if(number == 0 ||number == 1){
			List<GameObject> tempObjList = new List<GameObject>();
			tempObjList.Add(lastButton);
			tempObjList.Add(nextButton);
			ToolScript.DisActiveObj(tempObjList);
		}else{
			if(nowValue==0){
				ToolScript.DisActiveObj(lastButton);
			}else{
				ToolScript.ActiveObj(lastButton);
			}
			if(nowValue==number-1){
				ToolScript.DisActiveObj(nextButton);
			}else{
				ToolScript.ActiveObj(nextButton);
			}
		}
	}
	
	private void SetUI(){
		SetButton();
		
		ToolScript.DestoryGameobjectList(objList);
		
		objList.Clear();
		
		for(int i=0,imax = WordMapManager.SeasonList.Count;i<imax;i++){
			CreateMapList(i,WordMapManager.SeasonList[i]);
		}
		
		mapParent.repositionNow = true;

		// Calling OnCenter directly updates the title and buttons for page 0 without moving the
		// scroll view.
		nowValue = 0;
		
		if(objList.Count >0){
			OnCenter(objList[0]);
		}
		
	}
	
	private void CreateMapList(int i,StorySeason info){
		GameObject tempBoxObj = Instantiate(MapPrefab) as GameObject;
		tempBoxObj.transform.parent = mapParent.transform;
		tempBoxObj.transform.localPosition = new Vector3(0,0,0);
		tempBoxObj.transform.localEulerAngles = Vector3.zero;
		tempBoxObj.transform.localScale = Vector3.one;
		// A zero-padded index, e.g. 4 becomes "004". OnCenter turns this name back into nowValue,
		// so renaming a page would break the lookup.
		tempBoxObj.name = i.ToString("000");
		tempBoxObj.GetComponent<MapItemController>().storyCallBack = OnClickStory;
		tempBoxObj.GetComponent<MapItemController>().candidatesCallBack = OnClickCandidates;
		tempBoxObj.GetComponent<MapItemController>().crowdfundingCallBack = OnClickCrowdfunding;
		tempBoxObj.GetComponent<MapItemController>().SetInfo(info);
		objList.Add(tempBoxObj);
	}
	
	public void OnClickForum(){
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BBS,true);
	}
	
	public void OnClickStory(GameObject go){
		// The clicked object's name is the lookup key. A cached line is shown at once; otherwise
		// the same name is sent as the season in the request.
		StoryLine sl = WordMapManager.GetLineByInfoKey(go.name);
		if(sl!=null){
			ShowStoryList(sl);
		}else{
			GetServerDataControler.GDC.GetStoryLineBySeason(this.gameObject,go.name,null,null);
		}
	}
	
	public void OnClickCandidates(){
		GetServerDataControler.GDC.GetSoliInWord(this.gameObject,"1",null,null);
	}
	
	public void OnClickCrowdfunding(){
		GetServerDataControler.GDC.GetSoliInWord(this.gameObject,"0",null,null);
	}
	//	点击切换下一个页面
	public void OnClickNext(){
		if(nowValue<objList.Count-1){
			nowValue++;
			centerController.CenterOn(objList[nowValue].transform);
		}
	}
	//	点击切换上一个页面
	public void OnClickLast(){
		if(nowValue>0){
			nowValue--;
			centerController.CenterOn(objList[nowValue].transform);
		}
	}
	
	public void OnCenter(GameObject centeredObject){
		string tempStr = ToolScript.GetNumberString(centeredObject.name);
		nowValue = int.Parse(tempStr);
		title.text = centeredObject.GetComponent<MapItemController>().tempInfo.name;
		SetButton();
	}
	
	public void GetSeasonListSuccess(){
		SetUI();
	}
	public void GetSeasonListFail(){
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
	}
	
	public void GetStoryLineSuccess(StoryLine sl){
		ShowStoryList(sl);
	}
	
	private void ShowStoryList(StoryLine sl){
		// Exactly one story opens its info state directly. Any other count, including zero, goes
		// to the list controller.
		if(sl.storyInfoList.Count ==1){
			CardDetailInfoManager.sInstance.NowShowStoryInfoId = sl.storyInfoList[0].id;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo,true);
		}else{
			tempMapLittleLestController.SetInfo(sl);
		}
	}
	
	public void GetStoryLineFail(){
		
	}
	
	public void GetCandOrCrowSuccess(string type){
		// Type "1" comes from OnClickCandidates and shows soliCardList. Type "0" comes from
		// OnClickCrowdfunding and shows raiseCardList.
		if(type == "0"){
			tempMapLittleLestController.SetInfo(WordMapManager.raiseCardList,type);
		}else{
			tempMapLittleLestController.SetInfo(WordMapManager.soliCardList,type);
		}
	}
	public void GetCandOrCrowFail(){
		
	}
}
