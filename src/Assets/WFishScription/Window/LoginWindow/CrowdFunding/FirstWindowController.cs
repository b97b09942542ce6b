/*
 * Runs the startup splash: it plays the intro tweens, then BeginGame loads the story, guide and ad
 * configs in order, shows a short story and requests a version check. NeedShow and DontShow both
 * wait for the story to finish, which is storyShowState reaching "2". NeedShow then shows the
 * version tip and login. DontShow picks a visitor login, or a token check followed by a login from
 * the saved history. begin and nowValue form a 7-second timer in Update that falls back to the
 * login window; each step that waits on the server resets it to 0, and the success and failure
 * handlers stop it.
 */
using System.Collections;
using UnityEngine;

public class FirstWindowController : MonoBehaviour {
	/// <summary>
	/// Seconds the timer may run before Update switches to the login window.
	/// </summary>
	private float maxTime = 7.0f;
	private bool begin;
	private float nowValue;
	
	public TweenPosition tweenP;
	public TweenScale tweenS;
	public TweenScale tweenS2;
	
	public UITexture littleTexture;
	public UITexture bigTexture;
	public UILabel infoLabel;
	
	private bool storyMakeTime = true;
	public Texture2D littleFishTex0;
	public Texture2D littleFishTex1;
	public UITexture littleFishImage;
	
	/// <summary>
	/// "0" means no story has started, "1" means it is playing, and "2" means it finished, which is
	/// set 3 seconds after SetLittleFish.
	/// </summary>
	private string storyShowState = "0";
	private float nowStoryShowTime = 0.0f;
	
	private bool isVistor = false;
	private void Start () {
		tweenP.ResetToBeginning();
		tweenS.ResetToBeginning();
		tweenS2.ResetToBeginning();
		tweenP.PlayForward();
		tweenS.PlayForward();
		tweenS2.PlayForward();
		StartCoroutine(BeginGame());
	}
	
	private IEnumerator BeginGame()
	{	
		yield return BeginLittelStoryManager.LoadConfigInfo();
		yield return new WaitForEndOfFrame();
		
		// Starts the story only if nothing has started it yet.
		if(storyShowState == "0")
		{
			ShowStory(AllTempData.sInstance.littleFishShowId);
		}
		
		yield return new WaitForEndOfFrame();
		yield return GuideManager.LoadGuideInfo();
		yield return new WaitForEndOfFrame();
		yield return ADManager.sInstance.LoadConfigInfo();
		yield return new WaitForEndOfFrame();
		GetServerDataControler.GDC.CheckVersion(gameObject,null,null);
		
		nowValue = 0;
		// The fallback timer starts only after the version check has been requested.
		begin = true;
		yield return new WaitForEndOfFrame();
		CoroutineProvider.sInstance.LoadSomeConfig();
	}
	
	private void Update () {
		if(begin)
		{
			nowValue += Time.deltaTime;
			// nowValue accumulates frame time while begin is true; at 7.0 seconds or more, the
			// timer stops and the login window opens.
			if(nowValue >= maxTime)
			{
				begin = false;
				WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Login, false);
			}
		}
	}
	
	//版本不对
	public void NeedShow(string targetId)
	{
		StartCoroutine(NeedShowNew(targetId));
	}
	
	private IEnumerator NeedShowNew(string targetId)
	{
		Debug.Log("需要展示");
		// Stops the fallback timer while the story plays.
		begin = false;
		if(storyShowState == "0")
		{
			ShowStory(targetId);
		}
		AllTempData.sInstance.littleFishShowId = targetId;
		
		// Polls every half second until the story has finished.
		while(storyShowState != "2")
		{
			yield return new WaitForSeconds(0.5f);
		}
		
		yield return new WaitForEndOfFrame();
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_VersionTip);
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Login, true);
	}
	
	public void DontShow(string targetId)
	{
		StartCoroutine(DontShowNew(targetId));
	}
	
	private IEnumerator DontShowNew(string targetId)
	{
		yield return new WaitForEndOfFrame();
		Debug.Log("不需要展示");
		begin = false;
		if(storyShowState == "0")
		{
			ShowStory(targetId);
		}
		AllTempData.sInstance.littleFishShowId = targetId;
		
		while(storyShowState != "2")
		{
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForEndOfFrame();
		
		// With no saved login history, the user goes straight to visitor login.
		if(OtherUserInfoManager.sInstance.tempLoginHistory == null)
		{
			Debug.Log("没有历史纪录");
			nowValue = 0;
			MyLogin();
		}
		else
		{
			Debug.Log("有历史纪录");
			//商店
			if(AllTempData.sInstance.nowCheck)
			{
				Debug.Log("商店,游客登录");
				nowValue = 0;
				MyLogin();
			}
			else
			{
				Debug.Log("没在");
				// "11" is the uuId that MyLogin assigns, so a saved visitor login logs in as a
				// visitor again.
				if(OtherUserInfoManager.sInstance.tempLoginHistory.uuId == "11")
				{
					//开启游客登录
					nowValue = 0;
					MyLogin();
					
					Debug.Log("游客登录");
				}
				else
				{
					nowValue = 0;
					// The timer runs during the token check, so a missing reply ends at the login
					// window after 7 seconds.
					begin = true;
                    GetServerDataControler.GDC.CheckToken(gameObject,null,null);
                    Debug.Log("检查token");
				}
			}
		}
       
	}
	
	public void CheckTokenSuccess()
	{
		// Acts only while the splash is still the current window, so a result that arrives after
		// the timer fired is ignored.
		if(WindowManager.sInstance.CurrentState == WindowManagerState.WMS_First)
		{
			begin = false;

			nowValue = 0;
			MyUserInfoManager.sInstance.uuId = OtherUserInfoManager.sInstance.tempLoginHistory.uuId;
            MyUserInfoManager.sInstance.otherName = OtherUserInfoManager.sInstance.tempLoginHistory.otherName;
            MyUserInfoManager.sInstance.headUrl = OtherUserInfoManager.sInstance.tempLoginHistory.headUrl;
            MyUserInfoManager.sInstance.sex = OtherUserInfoManager.sInstance.tempLoginHistory.sex;
			MyUserInfoManager.sInstance.loginType = OtherUserInfoManager.sInstance.tempLoginHistory.loginType;
			nowValue = 0;
			begin = true;
			// Logs in with the profile copied from history, with the timer restarted.
			GetServerDataControler.GDC.Login(gameObject,null,null);
		}
	}
	
	public void CheckTokenFail()
	{
		begin = false;
		nowValue = 0;
		MyLogin();
	}
	
	public void LoginSuccess()
	{
		// A "11" login counts as a visitor except while nowCheck is set.
		if(MyUserInfoManager.sInstance.uuId == "11")
		{
			if(AllTempData.sInstance.nowCheck)
			{
				AllTempData.sInstance.isVisitor = false;
			}
			else
			{
				AllTempData.sInstance.isVisitor = true;
			}
		}
		else
		{
			AllTempData.sInstance.isVisitor = false;
		}
		
		begin = false;
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Recommend, false);
	}
	
	public void LoginFail()
	{
		begin = false;
		nowValue = 0;
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Login, false);
	}
	
	public void MyLogin()
	{
		// Fills a fixed visitor profile, restarts the timer and requests a visitor login.
		isVistor = true;
		string url = "http://assets.example/head/tx_tourist.jpg";
        MyUserInfoManager.sInstance.sex = "m";
        MyUserInfoManager.sInstance.uuId = "11";
        MyUserInfoManager.sInstance.otherName = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes("观光客"));
        MyUserInfoManager.sInstance.headUrl = url;
		MyUserInfoManager.sInstance.loginType = "0";
		nowValue = 0;
		begin = true;
        GetServerDataControler.GDC.VistorLogin(gameObject,null,null);
	}
	
	public void NowStoreCheck()
	{
		// Reuses the DontShow path with an empty id.
		DontShow(string.Empty);
	}
	
	public void StoreCheckOver()
	{
		GetServerDataControler.GDC.CheckVersion(gameObject,null,null);
	}
	
	private IEnumerator SetStoryShowState()
	{
		// Marks the story finished 3 seconds after the fish image switches.
		yield return new WaitForSeconds(3);
		storyShowState = "2";
	}
	
	private void ShowStory(string id)
	{
		storyShowState = "1";
		littleFishImage.mainTexture = littleFishTex0;
		// The id argument is replaced by littleFishShowId; when that is empty, the parameterless
		// story lookup is used.
		id = AllTempData.sInstance.littleFishShowId;
		if(!string.IsNullOrEmpty(id))
		{
			// SetLittleFish is passed as the callback, and it is what starts the countdown to
			// state "2".
			BeginLittelStoryManager.SetInfo(BeginLittelStoryManager.GetLittleStoryInfo(id),bigTexture,littleTexture,infoLabel,SetLittleFish);
		}
		else
		{
			BeginLittelStoryManager.SetInfo(BeginLittelStoryManager.GetLittleStoryInfo(),bigTexture,littleTexture,infoLabel,SetLittleFish);
		}
	}
	
	public void SetLittleFish()
	{
		littleFishImage.mainTexture = littleFishTex1;
		StartCoroutine(SetStoryShowState());
	}
	
}
