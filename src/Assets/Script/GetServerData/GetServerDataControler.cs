/*
 * Builds the request for each server call as a flat string dictionary and hands it to Send,
 * together with the calling window and the two optional callback lists, which pass through
 * unchanged. Every request carries a "ty" code naming the call. Most also add the current user id
 * from MyUserInfoManager, and many add the device id and a "cid" value from AllTempData, so those
 * singletons must be ready before any method here runs. Some values come from static state in
 * other managers, such as the store order being paid, the box being opened, the active event and
 * the counts of lists already loaded, so callers must fill that state first. Only
 * GetStoryChapterFloorInfo and DeleteChapterReplay pass a second dictionary to Send, holding the
 * chapter id; the rest pass null there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class GetServerDataControler
{

	/// <summary>
	/// Reports how long a chapter was read. readTime is cast to float and rounded with Mathf.Round
	/// before it becomes text, so 12.6 is sent as "13". At an exact half Mathf.Round returns the
	/// even integer, so 12.5 is sent as "12". AllTempData.reBackString goes under "cid", as in most
	/// calls here.
	/// </summary>
	public void SendReadTime (GameObject windows, double readTime, string chapterId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		// Dictionary.Add throws on a repeated key, so each key may be added only once per request;
		// the same holds in every method below.
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "70");
		tempSend.Add ("wid", chapterId);
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("tm", Mathf.Round ((float)readTime).ToString ());
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Requests the floors of a story chapter. "fid" is the id of the last entry already in
	/// temp.floorList, or an empty string when that list is empty; with floors "a", "b" and "c"
	/// held, "fid" is "c". floorList must not be null, since Count is read without a check.
	/// </summary>
	public void GetStoryChapterFloorInfo (GameObject windows, StoryChapterInfoClass temp, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "71");
		tempSend.Add ("pid", temp.pId);
		if (temp.floorList.Count == 0) {
			tempSend.Add ("fid", string.Empty);
		} else {
			tempSend.Add ("fid", temp.floorList [temp.floorList.Count - 1].id);
		}
		// The chapter id is not part of the request body; it reaches Send in the separate
		// dictionary under "chapterId".
		Send (windows, tempSend, new Dictionary<string, string> () { { "chapterId", temp.id } }, callBackList, callBackStringList);
	}




	/// <summary>
	/// isCard decides which key receives id, and the other key is sent empty. With isCard true and
	/// id "42", "pid" is "42" and "fid" is ""; with isCard false it is the other way round. Both
	/// keys are present in either case.
	/// </summary>
	public void SendWidgthInfo (GameObject windows, bool isCard, string id, string wth, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "72");
		tempSend.Add ("pid", isCard ? id : string.Empty);
		tempSend.Add ("fid", isCard ? string.Empty : id);
		tempSend.Add ("wth", wth);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Unlike most calls, this one sends the session token from AllTempData. As in
	/// GetStoryChapterFloorInfo, chapterId goes to Send in the second dictionary rather than in the
	/// request.
	/// </summary>
	public void DeleteChapterReplay (GameObject windows, string id, string chapterId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "73");
		tempSend.Add ("token", AllTempData.sInstance.token);
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("id", id);
		Send (windows, tempSend, new Dictionary<string, string> () { { "chapterId", chapterId } }, callBackList, callBackStringList);
	}

	public void CheckSavePayInfo (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		string tempString = ToolScript.SavePayDataToJson ();
		// When SavePayDataToJson yields null or an empty string, the method returns before Send.
		// No request is made, and the callback lists are never handed on, so callers must not wait
		// on those callbacks in that case.
		if (string.IsNullOrEmpty (tempString)) {
			return;
		}
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "76");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("data", tempString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void CloudSendCardInfo (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "77");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// This call and GetAllStoryList send nothing but the "ty" code, with no user or device id.
	/// </summary>
	public void GetAskInfo (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "79");
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// score and state are sent exactly as given, under "sc" and "data"; nothing here formats or
	/// checks them.
	/// </summary>
	public void SendAskResult (GameObject windows, string score, string state, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "80");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sc", score);
		tempSend.Add ("data", state);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetAllStoryList (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "81");
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetForumState (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "82");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Builds a JSON payload with one entry per config path held in AllTempData. Each entry holds
	/// the loop index as "id" and, as "m5", the value ToolScript.GetMd5Value returns for that path.
	/// The result has the shape {"data":[{"id":"0","m5":...}, ... six entries]}, and this whole
	/// text is then placed under the request's own "data" key.
	/// </summary>
	public void CheckConfigState (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "83");
		ArrayList n = new ArrayList ();
		// The bound 6 must match the number of cases, so a new config path needs both a new case
		// and a higher bound. Ids follow case order, so reordering the cases changes which id a
		// path is reported under. With the current bound the default branch is never reached.
		for (int i = 0; i < 6; i++) {
			string tempString = string.Empty;
			switch (i) {
			case 0:
				tempString = AllTempData.sInstance.adConfigPath;
				break;
			case 1:
				tempString = AllTempData.sInstance.quicklyConfigPath;
				break;
			case 2:
				tempString = AllTempData.sInstance.shareImageConfigPath;
				break;
			case 3:
				tempString = AllTempData.sInstance.BeginLittelStoryConfigPath;
				break;
			case 4:
				tempString = AllTempData.sInstance.HeadAndOutLineConfigPath;
				break;
			case 5:
				tempString = AllTempData.sInstance.GameBaseConfigPath;
				break;
			default:
				break;
			}
			Hashtable i1 = new Hashtable ();
			i1.Add ("id", i.ToString ());
			i1.Add ("m5", ToolScript.GetMd5Value (tempString));
			n.Add (i1);
		}
		Hashtable i2 = new Hashtable ();
		i2.Add ("data", n);
		// MiniJSON.jsonEncode turns the Hashtable and ArrayList tree into text. Hashtable does not
		// define key order, so "id" and "m5" may appear in either order within an entry; the list
		// order 0 to 5 is kept.
		tempSend.Add ("data", MiniJSON.jsonEncode (i2));
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetRecommendHot (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "84");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("nr", AllTempData.sInstance.rewardCardVersion);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void SendRecommendHotReadState (GameObject windows, string type, string id, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "85");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("kd", type);
		tempSend.Add ("id", id);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void SendVoteInfo (GameObject windows, string vid, string pid, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "86");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("vid", vid);
		tempSend.Add ("pid", pid);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Here "cid" is AllTempData.nowThePart converted to text rather than reBackString, and no user
	/// id is sent. "umid" comes from AndroidAndIos.getUmId.
	/// </summary>
	public void SendCountInfo (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "87");
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.nowThePart.ToString ());
		tempSend.Add ("umid", AndroidAndIos.sInstance.getUmId ());
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetBuyCardInfo (GameObject windows, string pId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "88");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("id", pId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Both JoinBuyCard overloads send the same "ty" and keys, and this one uses the current user's
	/// id. The other overload's fourth parameter is a string, so a call with a bare null as its
	/// fourth argument matches both overloads and needs a cast to compile.
	/// </summary>
	public void JoinBuyCard (GameObject windows, string number, string pId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "89");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("pid", pId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("money", number);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Same request as the overload above, except that "uid" is fackUserId as passed in rather than
	/// the id held by MyUserInfoManager.
	/// </summary>
	public void JoinBuyCard (GameObject windows, string number, string pId, string fackUserId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "89");
		tempSend.Add ("uid", fackUserId);
		tempSend.Add ("pid", pId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("money", number);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}


	public void GetBuyCardRefreshInfo (GameObject windows, string pId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "90");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("pid", pId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Asks for more pay items of a buy-card entry. pId is looked up twice in
	/// CardDetailInfoManager.BuyCardInfoList with no check, so the entry must already be loaded.
	/// "rid" is the id of the last pay item held, or empty when none are held; with three items
	/// loaded it is the third item's id.
	/// </summary>
	public void GetBuyCardCellMoreInfo (GameObject windows, string pId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "91");
		tempSend.Add ("pid", pId);
		int tempInt = CardDetailInfoManager.sInstance.BuyCardInfoList [pId].payItemList.Count;
		if (tempInt > 0) {
			string tempString = CardDetailInfoManager.sInstance.BuyCardInfoList [pId].payItemList [tempInt - 1].id;
			tempSend.Add ("rid", tempString);
		} else {
			tempSend.Add ("rid", string.Empty);
		}
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// The device id goes under "sid" here, not "sjid" as in the other calls. Keys are matched
	/// exactly, so each key must stay as written.
	/// </summary>
	public void GetAlipayInfo (GameObject windows, string goodId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "92");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("payId", goodId);
		tempSend.Add ("sid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// "num" is the count of entries in WordMapManager.hotAuthorList at call time; with 20 authors
	/// held the request sends "20". Clearing or refilling that list before the call changes what is
	/// sent.
	/// </summary>
	public void GetWorldHotAuthorList (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "93");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("num", WordMapManager.hotAuthorList.Count.ToString ());
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetWorldHotStoryList (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "94");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// The user and story ids go under "uId" and "pId" with capitals. Dictionary keys here compare
	/// case-sensitively, so these are distinct from the "uid" and "pid" used elsewhere, and
	/// changing the case would send different keys.
	/// </summary>
	public void GetCardHistoryDetailInfo (GameObject windows, string pId, string historyId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "95");
		tempSend.Add ("uId", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("pId", pId);
		tempSend.Add ("fid", historyId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Only the payment type comes from the caller. Every other order field is read from
	/// StoreManager.tempStorePayInfo, so that object must be filled for the current purchase before
	/// the call; otherwise whatever values it still holds are sent.
	/// </summary>
	public void BuyStoreItemPayMoneyOrTicket (GameObject windows, string type, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "96");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("pty", type);
		tempSend.Add ("gdid", StoreManager.tempStorePayInfo.gdid);
		tempSend.Add ("pay", StoreManager.tempStorePayInfo.pay);
		tempSend.Add ("kd", StoreManager.tempStorePayInfo.kd);
		tempSend.Add ("num", StoreManager.tempStorePayInfo.num);
		tempSend.Add ("na", StoreManager.tempStorePayInfo.na);
		tempSend.Add ("addr", StoreManager.tempStorePayInfo.addr);
		tempSend.Add ("ph", StoreManager.tempStorePayInfo.ph);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void MoneyToTicket (GameObject windows, string targetId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "97");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("cgid", targetId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetStoreItemDetailList (GameObject windows, string targetId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "98");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("gdid", targetId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetStoreItemSomeInfoList (GameObject windows, string targetId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "99");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("gdid", targetId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void SaveReadWebStoryInfo (GameObject windows, string targetId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "104");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("ccid", targetId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetStoryInfoNew (GameObject windows, string id, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "105");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("id", id);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// "box" is read from BoxOpenManager.nowActiveId, which must already name the box being opened.
	/// "dt" is Unity's SystemInfo.operatingSystem string, and the session token goes under "tk"
	/// rather than "token".
	/// </summary>
	public void GetOpenBoxResult (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "106");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("tk", AllTempData.sInstance.token);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("dt", SystemInfo.operatingSystem);
		tempSend.Add ("box", BoxOpenManager.nowActiveId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Sends the given URL under "ul" and a fixed "pty" of "0".
	/// </summary>
	public void ReadADCount (GameObject windows, string theUrl, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "107");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("ul", theUrl);
		string state = "0";
		state = "0";
		tempSend.Add ("pty", state);
		// Stores the current local time as text against item "7" in BoxOpenManager before Send
		// runs, so this update does not depend on the reply. DateTime.Now.ToString formats with
		// the device's current culture, so the text layout varies between devices.
		BoxOpenManager.SetActiveItemState ("7", DateTime.Now.ToString ());

		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// "num" is how many card orders OrderManager.payCardOrderInfoList already holds, so the first
	/// request sends "0". GetStorePayOrder does the same with storeOrderInfoList.
	/// </summary>
	public void GetBuyCardOrder (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "108");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("num", OrderManager.payCardOrderInfoList.Count.ToString ());
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetStorePayOrder (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "109");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("num", OrderManager.storeOrderInfoList.Count.ToString ());
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Null arguments are replaced before sending so that every key carries a string. A null name,
	/// head, kind, animated head id or frame id becomes empty, while a null state becomes "0".
	/// Non-null values, empty strings included, pass through unchanged.
	/// </summary>
	public void ChangeMyNameAndHeadUrl (GameObject windows, string newName, string newHead, string state, string userKind, string animationHeadId, string frameId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "110");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		if (newName == null) {
			newName = string.Empty;
		}
		if (newHead == null) {
			newHead = string.Empty;
		}
		if (userKind == null) {
			userKind = string.Empty;
		}
		if (state == null) {
			state = "0";
		}
		if (animationHeadId == null) {
			animationHeadId = string.Empty;
		}
		if (frameId == null) {
			frameId = string.Empty;
		}
		tempSend.Add ("nn", newName);
		tempSend.Add ("hd", newHead);
		tempSend.Add ("kd", userKind);
		tempSend.Add ("hdty", state);
		tempSend.Add ("gif", animationHeadId);
		tempSend.Add ("frm", frameId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// Same request as GetAllStoryList apart from its "ty" code and the added "uid".
	/// </summary>
	public void GetAllStoryList1207 (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "111");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// GetBuyCardOrderDetail and GetStorePayOrderDetail build identical keys and differ only in
	/// "ty"; the same is true of GetMyUserInfo0 and GetMyUserInfo1.
	/// </summary>
	public void GetBuyCardOrderDetail (GameObject windows, string orderId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "112");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("oid", orderId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetStorePayOrderDetail (GameObject windows, string orderId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "113");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("oid", orderId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetMyOwnUserKind (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "114");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetMyUserInfo0 (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "115");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void GetMyUserInfo1 (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "116");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void TestGetUserLoginValue (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
	}

	public void GetIOwnHeadInfoList (GameObject windows, string kd, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "118");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("kd", kd);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// pty, pnum, kd and id are sent exactly as given, with no check here.
	/// </summary>
	public void BuyAnimationHeadOrFrame (GameObject windows, string pty, string pnum, string kd, string id, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "119");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("pty", pty);
		tempSend.Add ("pnum", pnum);
		tempSend.Add ("kd", kd);
		tempSend.Add ("id", id);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	public void ICouldTalkToOneByOne (GameObject windows, string pId, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "120");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("pId", pId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}

	/// <summary>
	/// "aid" is NowActiveManager.nowShowId at call time, so it must already name the event being
	/// shown.
	/// </summary>
	public void GetActiveDetail (GameObject windows, List<WindowManager.CallBack> callBackList = null, List<WindowManager.CallBackIn> callBackStringList = null)
	{
		Dictionary<string, string> tempSend = new Dictionary<string, string> ();
		tempSend.Add ("ty", "121");
		tempSend.Add ("uid", MyUserInfoManager.sInstance.uuId);
		tempSend.Add ("sjid", AllTempData.sInstance.deviceId);
		tempSend.Add ("cid", AllTempData.sInstance.reBackString);
		tempSend.Add ("aid", NowActiveManager.nowShowId);
		Send (windows, tempSend, null, callBackList, callBackStringList);
	}
}
