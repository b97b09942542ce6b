/*
 * Handles the action buttons shown for one card: delete, share, collect or uncollect, and report.
 * Each action goes through WindowManager tips or GetServerDataControler calls. Delete, collect,
 * uncollect and report first send visitors to the visitor-login tip. Collect and uncollect rebind
 * the same button to each other, so it toggles. Share opens the share tip with card details, and
 * its success callback reports the chosen platform to the server. All card data is read from the
 * info field.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardShowTips: MonoBehaviour {
	public UIButton Btnshare;
	public UIButton BtnCollect;
	public GameObject BtnReportOrDel;
	/// <summary>
	/// Card whose id, type and first reply feed every handler; only the share paths test it for
	/// null, the others read it directly.
	/// </summary>
	TopicInfoClass info;

	public void SetCardShowTips(TopicInfoClass temp) {
	}
	public void OnBtnDel(GameObject go) {
		if(AllTempData.sInstance.isVisitor == true) {
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else {
			// The card id is stored on the shared manager before the confirm tip opens, and
			// GotoLast is handed over as the callback that returns to the previous window state.
			CardDetailInfoManager.sInstance.deleteCardId = CardDetailInfoManager.sInstance.tempSampleCard.id;
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_DeleteCard, GotoLast);
		}
	}
	public void GotoLast()
	{
		WindowManager.sInstance.GoToLastState();
	}
	public void OnBtnshare(GameObject go) {
		// Sharing needs a card and a first reply, because that reply supplies the image, title and
		// user name.
		if(info != null && info.replayList[0] != null) {
			if(info.cardType == CardType.candidates) {
				// Candidate cards send "y" and id and mainId joined by a colon, e.g. id "12" and
				// mainId "5" give "12:5"; the fixed image path is used when the reply has no
				// images.
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShareControler, new List<string>(new string[] {"y",info.id + ":" + info.mainId, info.replayList[0].imageList.Count > 0? info.replayList[0].imageList[0]: "share/w/103.jpg", info.replayList[0].pTitle, info.replayList[0].userName}), ShareSuccessForThree);
			}
			else {
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShareControler, new List<string>(new string[] {"t",info.id, info.replayList[0].imageList.Count > 0? info.replayList[0].imageList[0]: "share/w/103.jpg", info.replayList[0].pTitle, info.replayList[0].userName}), ShareSuccessForThree);
			}
		}
	}
	public void OnBtnCollect(GameObject go) {
		if(AllTempData.sInstance.isVisitor == true) {
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else {
			// The card type enum is sent as its integer value in string form.
			GetServerDataControler.GDC.CollectCard(gameObject, info.replayList[0].userId, info.id , ((int)info.cardType).ToString());
			BtnCollect.normalSprite = "posts_icon_collected";
			// Replacing onClick makes the next tap uncollect; the sprite changes at once, without
			// waiting for a server reply.
			UIEventListener.Get(BtnCollect.gameObject).onClick = OnBtnCancelCollect;
		}
	}
	public void OnBtnCancelCollect(GameObject go) {
		if(AllTempData.sInstance.isVisitor == true) {
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else {
			GetServerDataControler.GDC.DeleteCollectCard(gameObject, info.replayList[0].userId, info.id , ((int)info.cardType).ToString());
			BtnCollect.normalSprite = "posts_icon_collect";
			UIEventListener.Get(BtnCollect.gameObject).onClick = OnBtnCollect;
		}
	}
	public void OnBtnReport(GameObject go) {
		if(AllTempData.sInstance.isVisitor == true) {
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else {
			// The report list is "0", the card id, an empty string, and then the reply author's id
			// only when a first reply exists, so it holds three or four entries.
			List<string> tempList = new List<string>();
			tempList.Add("0");
			tempList.Add(info.id);
			tempList.Add("");
			if(info.replayList != null && info.replayList[0] != null) {
				tempList.Add(info.replayList[0].userId);
			}
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Report, tempList);
		}
	}
	public void DeleteCardSuccess() {
		WindowManager.sInstance.GoToLastState();
	}
	
	public void CloseOwn () {
		gameObject.SetActive(false);
	}

	public void ShareSuccessForThree(string Platform) {
		if(info != null) {
			// Platform comes from the share tip's callback; the last argument is always empty
			// here.
			GetServerDataControler.GDC.Share(gameObject, ((int)info.cardType).ToString() , Platform, info.id, string.Empty);
		}
	}
	public void ShareReceived() {
	}
}
