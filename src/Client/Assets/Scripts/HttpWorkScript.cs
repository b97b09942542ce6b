/*
 * Sends form POSTs to a server as Unity coroutines and passes every outcome to
 * GetServerDataControler.GDC.JsonWork, together with the original post data, the analysis data and
 * the callback lists. The class is not a MonoBehaviour, so a caller must run these methods with
 * StartCoroutine on some component. Each public coroutine copies postData into a WWWForm, returns
 * early when the device reports no network, then polls the request until it finishes or a deadline
 * passes. No network and timeout become a made-up reply carrying cd -2 and the request's ty, and
 * so do transport errors in Post and PostBuy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class HttpWorkScript
{
	private bool overBool = false;
	/// <summary>
	/// Deadline in seconds for Post and PostNotReceive, counted from just before the request is
	/// created.
	/// </summary>
	private float OverTimeMax = 10f;		//超时时间
	/// <summary>
	/// Longer deadline, used only by PostBuy.
	/// </summary>
	private float OverTimeMaxBuy = 20f;		//超时时间
	public HttpWorkScript()
	{
		InitInvoke();
	}

	/// <summary>
	/// The fully reporting variant: every path ends in JsonWork, and a transport error also goes to
	/// ErrorWork first when postData has a ty key.
	/// </summary>
	public IEnumerator Post(GameObject window,string url, Dictionary<string, string> postData,Dictionary<string,string> analysisData,List<WindowManager.CallBack> callBackList = null,List<WindowManager.CallBackIn> callBackStringList = null) {

		WWWForm form = new WWWForm();
		UTF8Encoding utf8 = new UTF8Encoding();
		string TmpValue;
		foreach( KeyValuePair<string,string> postArg in postData ){
			// Decoding the UTF-8 bytes of the value back into a string leaves well-formed text
			// unchanged; only unpaired surrogates would become U+FFFD.
			TmpValue = utf8.GetString(utf8.GetBytes(postArg.Value));//转UTF8编码
			form.AddField( postArg.Key, TmpValue );
		}

		// Checked after the form is built but before any request, so with no network no WWW object
		// is made.
		if(Application.internetReachability == NetworkReachability.NotReachable)	
		{	
			if(window!=null && window.activeSelf)
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
			// This branch reads postData["ty"] without ContainsKey, so callers must include ty or
			// a KeyNotFoundException ends the coroutine; for ty "login" the reply is
			// {"cd":"-2","ty":"login"}.
			GetServerDataControler.GDC.JsonWork(window,
			                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
			                                    postData,
			                                    analysisData,
			                                    callBackList,
			                                    callBackStringList);
			yield break;
		}

		DateTime mTime = DateTime.Now;
		// The deadline is fixed once: a start at t gives t+10 s, and the loop gives up on the
		// first poll after that.
		DateTime endTime = mTime.AddSeconds(OverTimeMax);
		// Sends the form's encoded bytes as the body, while the other two coroutines hand WWW the
		// WWWForm itself.
		WWW www = new WWW(url, form.data);
		
		while (true) {
			// Unity resumes a coroutine that yields a plain value such as this bool on the next
			// frame, so the request is polled once per frame; mTime only feeds this expression.
			yield return DateTime.Now >= mTime.AddSeconds(0.5f);
			
			mTime = mTime.AddSeconds(0.5f);
			// isDone is tested before the deadline, so a request that finishes on the same poll as
			// the timeout counts as a success.
			if (www.isDone)
				break;
			// The comparison is strictly later than the deadline, so a poll landing exactly on it
			// gets one more try.
			if(DateTime.Now > endTime)
			{
				// The tip appears only when the window is still shown, but JsonWork runs either
				// way so the callbacks always hear about the timeout.
				if(window!=null && window.activeSelf)
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
				GetServerDataControler.GDC.JsonWork(window,
				                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
				                                    postData,
				                                    analysisData,
				                                    callBackList,
				                                    callBackStringList);
				
				yield break;
			}
		}
		
		// An error reaches ErrorWork and then JsonWork only when ty exists; without ty nothing is
		// called and the caller's callbacks never run.
		if (www.error != null) {
			if (postData.ContainsKey("ty")) {
				GetServerDataControler.GDC.ErrorWork(www.error, postData["ty"]);
				GetServerDataControler.GDC.JsonWork(window,
				                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
				                                    postData,
				                                    analysisData,
				                                    callBackList,
				                                    callBackStringList);
			}
		} else {
			// On success the response text goes to JsonWork for parsing and dispatch.
			TmpValue = utf8.GetString(utf8.GetBytes(www.text));//转UTF8编码
			GetServerDataControler.GDC.JsonWork(window,
			                                    TmpValue,
			                                    postData,
			                                    analysisData,
			                                    callBackList,
			                                    callBackStringList);
		}
	}

	/// <summary>
	/// Same flow as Post, except that a transport error ends silently with no ErrorWork or JsonWork
	/// call; no network and timeout still report.
	/// </summary>
	public IEnumerator PostNotReceive(GameObject window,string url, Dictionary<string, string> postData,Dictionary<string,string> analysisData,List<WindowManager.CallBack> callBackList = null,List<WindowManager.CallBackIn> callBackStringList = null) {
		
		WWWForm form = new WWWForm();
		UTF8Encoding utf8 = new UTF8Encoding();
		string TmpValue;
		foreach( KeyValuePair<string,string> postArg in postData ){
			TmpValue = utf8.GetString(utf8.GetBytes(postArg.Value));//转UTF8编码
			form.AddField( postArg.Key, TmpValue );
		}

		if(Application.internetReachability == NetworkReachability.NotReachable)	
		{	
			if(window!=null && window.activeSelf)
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
			GetServerDataControler.GDC.JsonWork(window,
			                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
			                                    postData,
			                                    analysisData,
			                                    callBackList,
			                                    callBackStringList);
			yield break;
		}
		
		DateTime mTime = DateTime.Now;
		DateTime endTime = mTime.AddSeconds(OverTimeMax);
		WWW www = new WWW(url, form);
		
		while (true) {
			yield return DateTime.Now >= mTime.AddSeconds(0.5f);
			
			mTime = mTime.AddSeconds(0.5f);
			if (www.isDone)
				break;
			if(DateTime.Now > endTime)
			{
				if(window!=null && window.activeSelf)
					WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
				GetServerDataControler.GDC.JsonWork(window,
				                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
				                                    postData,
				                                    analysisData,
				                                    callBackList,
				                                    callBackStringList);
				
				yield break;
			}
		}
		
		if (www.error != null) {
			yield break;
		} else {
			TmpValue = utf8.GetString(utf8.GetBytes(www.text));//转UTF8编码
			GetServerDataControler.GDC.JsonWork(window,
			                                    TmpValue,
			                                    postData,
			                                    analysisData,
			                                    callBackList,
			                                    callBackStringList);
		}
	}

	/// <summary>
	/// Reports like Post but waits up to OverTimeMaxBuy and hands WWW the form directly.
	/// </summary>
	public IEnumerator PostBuy(GameObject window,string url, Dictionary<string, string> postData,Dictionary<string,string> analysisData,List<WindowManager.CallBack> callBackList = null,List<WindowManager.CallBackIn> callBackStringList = null) {
		
		WWWForm form = new WWWForm();
		UTF8Encoding utf8 = new UTF8Encoding();
		string TmpValue;
		foreach( KeyValuePair<string,string> postArg in postData ){
			TmpValue = utf8.GetString(utf8.GetBytes(postArg.Value));//转UTF8编码
			form.AddField( postArg.Key, TmpValue );
		}

		if(Application.internetReachability == NetworkReachability.NotReachable)	
		{	
			if(window!=null && window.activeSelf)
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
			GetServerDataControler.GDC.JsonWork(window,
			                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
			                                    postData,
			                                    analysisData,
			                                    callBackList,
			                                    callBackStringList);
			yield break;
		}
		
		DateTime mTime = DateTime.Now;
		// With the 20 second limit, a start at t times out on the first poll after t+20 s.
		DateTime endTime = mTime.AddSeconds(OverTimeMaxBuy);
		WWW www = new WWW(url, form);
		
		while (true) {
			yield return DateTime.Now >= mTime.AddSeconds(0.5f);
			
			mTime = mTime.AddSeconds(0.5f);
			if (www.isDone)
				break;
			if(DateTime.Now > endTime)
			{
				if(window!=null && window.activeSelf)
					WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center,TipImageType.error);
				GetServerDataControler.GDC.JsonWork(window,
				                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
				                                    postData,
				                                    analysisData,
				                                    callBackList,
				                                    callBackStringList);
				
				yield break;
			}
		}
		
		if (www.error != null) {
			if (postData.ContainsKey("ty")) {
				GetServerDataControler.GDC.ErrorWork(www.error, postData["ty"]);
				GetServerDataControler.GDC.JsonWork(window,
				                                    "{\"cd\":\"-2\",\"ty\":\"" + postData["ty"] + "\"}",
				                                    postData,
				                                    analysisData,
				                                    callBackList,
				                                    callBackStringList);
			}
		} else {
			TmpValue = utf8.GetString(utf8.GetBytes(www.text));//转UTF8编码
			GetServerDataControler.GDC.JsonWork(window,
			                                    TmpValue,
			                                    postData,
			                                    analysisData,
			                                    callBackList,
			                                    callBackStringList);
		}
	}
	
	IEnumerator MakeTime(float time){
		yield return new WaitForSeconds(time);
		SetOverTimeBreak();
		yield break;
	}

	void InitInvoke(){
		overBool = false;
	}
	
	void SetOverTimeBreak(){
		overBool = true;
	}
}
