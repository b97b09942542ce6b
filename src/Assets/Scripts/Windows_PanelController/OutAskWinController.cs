using UnityEngine;

public class OutAskWinController : TipWindowParent {
	
	private WindowManager.CallBackIn callback;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetInfo(WindowManager.CallBackIn tempCallback){
		callback = tempCallback;
	}
	//	回答问题
	public void OnClickGoOn(){
		// If no callback has been set, nothing happens and the window stays open.
		if(callback != null){
			callback("0");//回答问题
			OnClickClose();
		}
	}
	//	直接退出
	public void OnClickOut(){
		if(callback != null){
			callback("1"); //直接退出
			OnClickClose();
		}
	}
}
