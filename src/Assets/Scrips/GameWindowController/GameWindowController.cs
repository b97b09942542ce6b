using UnityEngine;

// The game window (GameWindowNew, WindowManagerState.WMS_Game): shows how far the game's crowdfunding build has got
// (server ty 53, "money/totle") and lets the player support it through the reward tip; the crowdfunding button opens
// the dress-up game of the first crowdfunding that the game config (GameBaseManager) unlocks.
public class GameWindowController : MonoBehaviour {

	public GameObject mainMenuPrefab;
	public UILabel progressLabel;
	public UISlider progress;
	public GameObject supportButton;
	public GameObject crowButton;
	public TweenScale frontTween;

	private GameObject mainMenu;

	void Start () {
		GetMainMenu();
		UIEventListener.Get(supportButton).onClick = OnClickSupport;
		UIEventListener.Get(crowButton).onClick = OnClickCrow;
		GuideManager.CheckGuid();
		Refresh();
	}

	protected void GetMainMenu(){
		if(mainMenu == null){
			mainMenu = Instantiate(mainMenuPrefab) as GameObject;
			mainMenu.transform.parent = this.transform;
			mainMenu.transform.localPosition = Vector3.zero;
			mainMenu.transform.localScale = Vector3.one;
		}
	}

	//重新获取建设进度
	public void Refresh()
	{
		GetServerDataControler.GDC.GetGameWindow(gameObject);
	}

	//播放前景动画（参与成功后）
	public void PlayFront()
	{
		frontTween.ResetToBeginning();
		frontTween.PlayForward();
	}

	private void OnClickSupport(GameObject go)
	{
		if(AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Reward);
	}

	private void OnClickCrow(GameObject go)
	{
		foreach (GameCrowBaseInfoClass crow in GameBaseManager.GameCrowBaseInfoList.Values)
		{
			GameBaseManager.nowShowCrow = crow;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_GameOCrow, true);
			return;
		}
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new System.Collections.Generic.List<string>() { "敬请期待" });
	}

	public void GetGameInfoSuccess(string info)
	{
		string[] values = info.Split('/');
		int money = values[0].GetImageWOrH();
		int total = values.Length > 1 ? values[1].GetImageWOrH() : 0;
		progressLabel.text = money + "/" + total;
		float value = total > 0 ? (float)money / total : 0f;
		progress.value = value > 1f ? 1f : value;
	}

	public void GetGameInfoFail()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}
}
