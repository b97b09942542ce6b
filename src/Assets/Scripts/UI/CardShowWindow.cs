/*
 * Shows one post and its reply floors in a recycled NGUI scroll list, and handles collect, share,
 * like, reply and quick-reply actions for it. Start waits half a second, then InitWindowItem sets
 * up the refresh tool and wrap-content callbacks and requests the card detail. Public success and
 * failure methods re-read info from CardDetailInfoManager by idInfo and rebuild or rebind the
 * pooled items in itemObjList. Each pooled item is named by its zero-padded reply index, and
 * LoopWidget.realIndex holds the same index; the refresh code parses that name to map an item back
 * to info.replayList. Flags such as replySending, canSendLike, waitLikeState and CanOnclick block
 * repeated or invalid actions, and DeleHotOrNew records deleted entries for the refresh routines
 * to reindex around.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardShowWindow : LoopAndRefreshBase
{
	/// <summary>
	/// Topic on display, replaced from CardDetailInfoManager whenever new data is applied;
	/// replayList[0] is used as the post's own floor, and its userId as the owner in every server
	/// call.
	/// </summary>
	public TopicInfoClass info;

	public GameObject BtnCollect;

	public UIButton Btnshare;

	public GameObject cardTipsBtn;

	public GameObject likes;

	public UILabel Title;

	public UILabel ReplyNum;

	public UITexture MainImage;

	public GameObject grid;

	/// <summary>
	/// Item that started the last floor reply in ReplyOver; ResetWindow re-renders it.
	/// </summary>
	private GameObject card;

	/// <summary>
	/// Floor id from the last ReplyOver; ResetWindow matches items and replies against it.
	/// </summary>
	private string mfloorID;

	private WindowManager.CallBackIn call;

	public UILabel MainImgtipInfo;

	public GameObject quickReplyPrefab;

	/// <summary>
	/// Created at most once in GetDetailInfoSuccess; the null check there stops a second bar from
	/// being instantiated on later detail loads.
	/// </summary>
	private QuickReplyController quickReplyController;

	/// <summary>
	/// Quick-reply image currently chosen; null means nothing is selected, and OnClickSendMessage
	/// then refuses to send.
	/// </summary>
	private QuicklyReplyImageInfo tempQuicklyReplyImageInfo;

	public GameObject doubleInputUI;

	public UILabel doubleLabel;

	public UIInput doubleInput;

	public UITexture doubleHead;

	public LoopWidget doubleLoopWidget;

	/// <summary>
	/// Counter used both as the preview download key and as doubleLoopWidget.id; it rises on each
	/// image change and returns to 0 when the panel closes.
	/// </summary>
	private int doubleChangeNumber;

	public GameObject replayButton;

	public GameObject kolTalkTip;

	public GameObject GoToHistoryObj;

	public UILabel gotoHistoryLabel;

	/// <summary>
	/// Set by GotoAllReply so that the next GetDetailInfoSuccess rebuilds the list and resets its
	/// position.
	/// </summary>
	private bool isgotoAllReply;

	/// <summary>
	/// True from OnClickSendMessage until ReplySuccess or ReplyFail; while set,
	/// OnClickQuicklyReplyFloor refuses to open a new quick reply.
	/// </summary>
	private bool replySending;

	/// <summary>
	/// Label handed in by GotoAllReply; its prompt text is restored on a detail failure or when the
	/// card is found deleted.
	/// </summary>
	private UILabel loadResetLabel;

	/// <summary>
	/// Set when the quick-reply bar starts a like and cleared in LikeSuccess, so repeated taps in
	/// the bar send only one request.
	/// </summary>
	private bool waitLikeState;

	/// <summary>
	/// Card id used as the TopicInfoList key and in every server request; chosen in InitWindowItem,
	/// with sId preferred over id.
	/// </summary>
	private string idInfo = string.Empty;

	/// <summary>
	/// Cleared by CardByDelete; after that, BtnReply does nothing and SetLikesState no longer
	/// changes the like button.
	/// </summary>
	private bool CanOnclick = true;

	private string tempQuicklyReplyType = string.Empty;

	/// <summary>
	/// Goes false after a successful like so the card cannot be liked again from this window;
	/// LikeFail sets it back to true.
	/// </summary>
	private bool canSendLike = true;

	/// <summary>
	/// Sum of the heights of the entries DeleHotOrNew matched; RefreshItemNew shifts the scroll
	/// view by this amount.
	/// </summary>
	private float Deleheight;

	/// <summary>
	/// Number of entries DeleHotOrNew matched; the refresh switches handle 1 as well as 2 and 3,
	/// using only the first two indices.
	/// </summary>
	private int DeleCount;

	/// <summary>
	/// Indices in replayList of the matched entries, in ascending order, read by the refresh
	/// routines to decide which item names move down.
	/// </summary>
	private List<int> deleCardList = new List<int>();

	/// <summary>
	/// Heights of the matched entries, parallel to deleCardList, used by RefreshItemNew2 to
	/// compensate scroll position.
	/// </summary>
	private List<float> deleHeightList = new List<float>();

	/// <summary>
	/// While true, LateUpdate pins the scroll view's spring target to the origin; it turns false
	/// once, after one second, and is never set again.
	/// </summary>
	private bool isReset = true;

	/// <summary>
	/// Whether the last floor reply came from a hot/new copy of a floor; ResetWindow uses it to
	/// decide which item copies to re-render.
	/// </summary>
	private bool isreplyNewOrHot;

	public UILabel MainTitle;

	private float resetTime;

	private void Start()
	{
		StartCoroutine(InitWindowItem());
	}

	/// <summary>
	/// Sets up the recycler with a pool of at most 9 items and 6 per page, hooks the refresh tool
	/// callbacks, shows the loading indicator and asks the server for page "1" of the card detail.
	/// </summary>
	private IEnumerator InitWindowItem()
	{
		yield return new WaitForSeconds(0.5f);
		itemMaxNumber = 9;
		singlePageMaxNumber = 6;
		mFirst = true;
		// Wrap content stays off until CreateItemList decides whether the reply count needs
		// recycling.
		myUIWrapContent.enabled = false;
		GetRefreshTool();
		refreshTool.NewsCallback = NewsCallback;
		refreshTool.MoreOldsCallback = MoreOldsCallback;
		refreshTool.SetBaseInfo(myUIScrollView, true, false);
		refreshTool.cloudMakeDownPush = true;
		myUIWrapContent.onInitializeItem = OnInitializeItem;
		CardDetailInfoManager.sInstance.showImageList.Clear();
		WindowManager.sInstance.ShowFish();
		MainImage.gameObject.SetActive(false);
		// A sample card with a non-empty sId is looked up by sId; otherwise its id is used.
		if (!string.IsNullOrEmpty(CardDetailInfoManager.sInstance.tempSampleCard.sId))
		{
			idInfo = CardDetailInfoManager.sInstance.tempSampleCard.sId;
		}
		else
		{
			idInfo = CardDetailInfoManager.sInstance.tempSampleCard.id;
		}
		GetServerDataControler.GDC.GetCardDetailInfo(base.gameObject, idInfo, "1");
		// info is taken from TempTopic until GetDetailInfoSuccess replaces it with the
		// TopicInfoList entry.
		info = CardDetailInfoManager.sInstance.TempTopic;
		GuideManager.CheckGuid();
		// Bound only while the card is still usable; CardByDelete clears CanOnclick.
		if (CanOnclick)
		{
			UIEventListener.Get(cardTipsBtn).onClick = ShowTipBtn;
		}
		// A saved read position for this card makes the resume prompt appear.
		if (!string.IsNullOrEmpty(idInfo) && AllTempData.sInstance.GetReadCardHistory(idInfo) != null)
		{
			ShowGoToHistory();
		}
	}

	/// <summary>
	/// Resets the reply timing lists, hides the loading indicator, installs the back handler and
	/// closes any open quick-reply panel each time the window is shown.
	/// </summary>
	private void OnEnable()
	{
		AllTempData.sInstance.SameSendReplyTimeList.Clear();
		AllTempData.sInstance.SendReplyAddTime();
		WindowManager.sInstance.HideFish();
		CoroutineProvider.sInstance.theBack = OnClickBackButton;
		OnClickCloseDoubleUI();
		// refreshTool can still be null on the first enable, because InitWindowItem has not yet
		// called GetRefreshTool.
		if (refreshTool != null)
		{
			refreshTool.MoveBack(true);
		}
	}

	/// <summary>
	/// Applies a fresh card detail: reloads info, rebuilds the list, then sets button visibility,
	/// the panel clip, the title, the main image and the collect state by card type and viewer.
	/// </summary>
	public void GetDetailInfoSuccess()
	{
		// Reached through GotoAllReply; the list is rebuilt and scrolled back to the top.
		if (isgotoAllReply)
		{
			CreateItemList(true);
			isgotoAllReply = false;
		}
		info = CardDetailInfoManager.sInstance.TopicInfoList[idInfo];
		// FirstLogin leads to LoadMoreOldsFinished, which creates or rebinds the pooled items for
		// the new info.
		FirstLogin();
		SetLikesState();
		GameObject gameObject = null;
		// All three action buttons are shown and the kol tip hidden first, then narrowed by the
		// branches below.
		List<GameObject> list = new List<GameObject>();
		list.Add(replayButton);
		list.Add(Btnshare.gameObject);
		list.Add(likes);
		ToolScript.ActiveObj(list);
		ToolScript.DisActiveObj(kolTalkTip);
		// Ordinary cards, or any card viewed by a kol user, keep the full controls; a kolTalk card
		// seen by anyone else loses the reply button, shows the tip and gets a 640x960 clip.
		if (info.cardType != CardType.kolTalk || MyUserInfoManager.sInstance.userType == UserType.kol)
		{
			list = new List<GameObject>();
			list.Add(replayButton);
			list.Add(likes);
			list.Add(Btnshare.gameObject);
			ToolScript.ActiveObj(list);
			ToolScript.DisActiveObj(kolTalkTip);
			// The quick-reply bar is placed at y -435 and is not created for forum "2" or
			// one-by-one cards.
			if (quickReplyController == null && info != null && info.forumId != "2" && info.cardType != CardType.oneByOneCard)
			{
				gameObject = UnityEngine.Object.Instantiate(quickReplyPrefab);
				gameObject.transform.parent = base.transform;
				gameObject.transform.localPosition = new Vector3(0f, -435f, 0f);
				gameObject.transform.localEulerAngles = Vector3.zero;
				gameObject.transform.localScale = Vector3.one;
				quickReplyController = gameObject.GetComponent<QuickReplyController>();
				if (quickReplyController != null)
				{
					quickReplyController.clickCallback = OnClickQuicklyReplyFloor;
					quickReplyController.likeCallback = OnClickSendLike;
				}
				if (quickReplyController != null && info != null)
				{
					// Passes whether the card is not yet liked and whether the post's own floor is
					// the only entry.
					quickReplyController.SetValue(info.likeState == "0", info.replayList.Count == 1);
				}
			}
		}
		else
		{
			myUIScrollView.GetComponent<UIPanel>().SetRect(0f, 0f, 640f, 960f);
			ToolScript.DisActiveObj(replayButton);
			ToolScript.ActiveObj(kolTalkTip);
		}
		// In forum "2", a viewer who is not the author of floor 0 loses all three buttons and gets
		// a 1050-tall clip at -44; the author keeps only the reply button.
		if (info != null && info.forumId == "2")
		{
			if (info.replayList[0].userId != MyUserInfoManager.sInstance.uuId)
			{
				myUIScrollView.GetComponent<UIPanel>().SetRect(0f, -44f, 640f, 1050f);
				list = new List<GameObject>();
				list.Add(replayButton);
				list.Add(likes);
				list.Add(Btnshare.gameObject);
				ToolScript.DisActiveObj(list);
			}
			else
			{
				ToolScript.ActiveObj(replayButton);
				list = new List<GameObject>();
				list.Add(likes);
				list.Add(Btnshare.gameObject);
				ToolScript.DisActiveObj(list);
				myUIScrollView.GetComponent<UIPanel>().SetRect(0f, -10f, 640f, 960f);
			}
		}
		// The listed card types have no main image, so the grid starts at y 470; the else branch
		// shows the main image thumbnail and lowers the grid to 115 to make room for it.
		if (info.cardType == CardType.theme || info.cardType == CardType.oneByOneCard)
		{
			Title.text = "主题帖";
			MainImage.gameObject.SetActive(false);
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
			grid.transform.localPosition = new Vector3(0f, 470f, 0f);
		}
		else if (info.cardType == CardType.kolTalk)
		{
			Title.text = "污师交流帖";
			MainImage.gameObject.SetActive(false);
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
			grid.transform.localPosition = new Vector3(0f, 470f, 0f);
		}
		else if (info.cardType == CardType.video)
		{
			Title.text = "高清无码";
			MainImage.gameObject.SetActive(false);
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
			grid.transform.localPosition = new Vector3(0f, 470f, 0f);
		}
		else if (info.cardType == CardType.vote)
		{
			Title.text = "投票帖";
			MainImage.gameObject.SetActive(false);
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
			grid.transform.localPosition = new Vector3(0f, 470f, 0f);
		}
		else if (info.cardType == CardType.storyIntroduce)
		{
			Title.text = "污推漫画单";
			MainImage.gameObject.SetActive(false);
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
			grid.transform.localPosition = new Vector3(0f, 470f, 0f);
		}
		else
		{
			MainImage.gameObject.SetActive(true);
			ToolScript.AddTextureToDownloadList(MainImage, info.mainImage, DownloadImageType.Thumbnail, false, ImageCallback, null);
			UIEventListener.Get(MainImage.gameObject).onClick = BtnMainImage;
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
			grid.transform.localPosition = new Vector3(0f, 115f, 0f);
		}
		// Candidates and relation cards override the title and the caption under the main image,
		// which BtnMainImage opens.
		if (info.cardType == CardType.candidates)
		{
			Title.text = "应征帖";
			MainImgtipInfo.text = "查看征集令原帖";
		}
		else if (info.cardType == CardType.relation)
		{
			Title.text = "漫画评论帖";
			MainImgtipInfo.text = "查看原漫画";
		}
		if (info != null)
		{
			ReplyNum.text = "回复:";
		}
		BtnCollect.SetActive(true);
		// A collectState of "0" means not collected; any other value shows the collected sprite
		// and binds the cancel handler.
		if (info.collectState != "0")
		{
			BtnCollect.GetComponent<UISprite>().spriteName = "posts_icon_collected";
			UIEventListener.Get(BtnCollect.gameObject).onClick = OnBtnCancelCollect;
		}
		else
		{
			BtnCollect.GetComponent<UISprite>().spriteName = "posts_icon_collect";
			UIEventListener.Get(BtnCollect.gameObject).onClick = OnBtnCollect;
		}
		UIEventListener.Get(Btnshare.gameObject).onClick = OnBtnshare;
	}

	public void ImageCallback()
	{
	}

	public void GotoLast()
	{
		WindowManager.sInstance.GoToLastState();
	}

	/// <summary>
	/// Flips the sprite and handler right away, without waiting for the server result; visitors
	/// only get the login tip.
	/// </summary>
	public void OnBtnCollect(GameObject go)
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else
		{
			// The card type is sent as its integer enum value in string form.
			GetServerDataControler.GDC.CollectCard(base.gameObject, info.replayList[0].userId, info.id, ((int)info.cardType).ToString());
			BtnCollect.GetComponent<UISprite>().spriteName = "posts_icon_collected";
			UIEventListener.Get(BtnCollect.gameObject).onClick = OnBtnCancelCollect;
		}
	}

	public void OnBtnCancelCollect(GameObject go)
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else
		{
			GetServerDataControler.GDC.DeleteCollectCard(base.gameObject, info.replayList[0].userId, info.id, ((int)info.cardType).ToString(), string.Empty);
			BtnCollect.GetComponent<UISprite>().spriteName = "posts_icon_collect";
			UIEventListener.Get(BtnCollect.gameObject).onClick = OnBtnCollect;
		}
	}

	/// <summary>
	/// Builds the share payload: a type code ("y" for candidates, which also carries id:mainId, "v"
	/// for votes, "t" otherwise), floor 0's first image or the default "share/h5.jpg", the title,
	/// the author name and a read/like summary.
	/// </summary>
	public void OnBtnshare(GameObject go)
	{
		if (info != null && info.replayList[0] != null)
		{
			if (info.cardType == CardType.candidates)
			{
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Share, new List<string>
				{
					"y",
					info.id + ":" + info.mainId,
					(info.replayList[0].imageList.Count <= 0) ? "share/h5.jpg" : info.replayList[0].imageList[0],
					info.replayList[0].pTitle,
					info.replayList[0].userName,
					ToolScript.GetShareLikeAndReadInfo(info.readNumber.ToString(), info.likeNumber.ToString())
				}, ShareSuccessForThree);
			}
			else if (info.cardType == CardType.vote)
			{
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Share, new List<string>
				{
					"v",
					info.id,
					(info.replayList[0].imageList.Count <= 0) ? "share/h5.jpg" : info.replayList[0].imageList[0],
					info.replayList[0].pTitle,
					info.replayList[0].userName,
					ToolScript.GetShareLikeAndReadInfo(info.readNumber.ToString(), info.likeNumber.ToString())
				}, ShareSuccessForThree);
			}
			else
			{
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Share, new List<string>
				{
					"t",
					info.id,
					(info.replayList[0].imageList.Count <= 0) ? "share/h5.jpg" : info.replayList[0].imageList[0],
					info.replayList[0].pTitle,
					info.replayList[0].userName,
					ToolScript.GetShareLikeAndReadInfo(info.readNumber.ToString(), info.likeNumber.ToString())
				}, ShareSuccessForThree);
			}
		}
	}

	/// <summary>
	/// Called with the platform the share went to, and reports the share to the server for this
	/// card.
	/// </summary>
	public void ShareSuccessForThree(string Platform)
	{
		if (info != null)
		{
			GetServerDataControler.GDC.Share(base.gameObject, ((int)info.cardType).ToString(), Platform, info.id, string.Empty);
		}
	}

	/// <summary>
	/// When not liked, shows the grey sprite and binds the like handler; otherwise shows the liked
	/// sprite at full white. Skipped once the card is marked deleted.
	/// </summary>
	public void SetLikesState()
	{
		if (CanOnclick)
		{
			if (info.likeState == "0")
			{
				likes.GetComponent<UISprite>().spriteName = "posts_icon_like0";
				likes.GetComponent<UISprite>().color = new Color32(127, 127, 127, byte.MaxValue);
				UIEventListener.Get(likes).onClick = BtnlikeOrCancel;
			}
			else
			{
				likes.GetComponent<UISprite>().spriteName = "posts_icon_liked";
				likes.GetComponent<UISprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			}
		}
	}

	/// <summary>
	/// Only sends a like, never a cancel: an existing likeState of "1" or a cleared canSendLike
	/// blocks the request.
	/// </summary>
	public void BtnlikeOrCancel(GameObject go)
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else if (canSendLike && info.likeState != "1")
		{
			GetServerDataControler.GDC.SetLike(base.gameObject, idInfo, string.Empty, info.cardType, info.likeState);
		}
	}

	/// <summary>
	/// Updates the state locally after the server accepts: likeState "1", likeNumber plus one and
	/// the liked sprite; canSendLike stays false from then on.
	/// </summary>
	public void LikeSuccess()
	{
		waitLikeState = false;
		canSendLike = false;
		info.likeState = "1";
		likes.GetComponent<UISprite>().spriteName = "posts_icon_liked";
		likes.GetComponent<UISprite>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		info.likeNumber++;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.likeSuccess);
		if (info != null)
		{
			BoxOpenManager.SetActiveItemState("4", info.id);
		}
	}

	/// <summary>
	/// Rebinds the button and allows another attempt.
	/// </summary>
	public void LikeFail()
	{
		UIEventListener.Get(likes).onClick = BtnlikeOrCancel;
		canSendLike = true;
	}

	/// <summary>
	/// Relation cards open the story reader at chapter mainId. Candidates cards open the candidates
	/// window with a sample card whose sId is mainId, matching the sId-first lookup in
	/// InitWindowItem. Other types do nothing.
	/// </summary>
	public void BtnMainImage(GameObject go)
	{
		if (info.cardType == CardType.relation)
		{
			CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = info.mainId;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
		}
		else if (info.cardType == CardType.candidates)
		{
			CardSampleInfoClass cardSampleInfoClass = new CardSampleInfoClass();
			cardSampleInfoClass.sId = info.mainId;
			CardDetailInfoManager.sInstance.tempSampleCard = cardSampleInfoClass;
			WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
		}
	}

	/// <summary>
	/// One-by-one cards first ask the server whether the user may speak; ICanSpeak then opens the
	/// same native reply as the else branch.
	/// </summary>
	public void BtnReply()
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
		}
		else if (CanOnclick && info != null)
		{
			if (info.cardType == CardType.oneByOneCard)
			{
				GetServerDataControler.GDC.ICouldTalkToOneByOne(base.gameObject, idInfo);
			}
			else
			{
				AndroidAndIos.sInstance.OpenReply(MyUserInfoManager.sInstance.uuId, idInfo, info.replayList[0].userId, string.Empty, string.Empty, info.rmy, replyCallBack);
			}
		}
	}

	public void ICanSpeak()
	{
		AndroidAndIos.sInstance.OpenReply(MyUserInfoManager.sInstance.uuId, idInfo, info.replayList[0].userId, string.Empty, string.Empty, info.rmy, replyCallBack);
	}

	public void ICanNotSpeak()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
		{
			"请等待其它用户的发言。"
		});
	}

	public void ICanSpeakNetError()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}

	/// <summary>
	/// Guards against double taps from the quick-reply bar; null is passed because BtnlikeOrCancel
	/// ignores its argument.
	/// </summary>
	public void OnClickSendLike()
	{
		if (!waitLikeState && info.likeState == "0")
		{
			waitLikeState = true;
			BtnlikeOrCancel(null);
		}
	}

	/// <summary>
	/// Checks, in order: visitor, a reply still sending, a locked device, then the send cooldown.
	/// Only after all pass does it pick an image for the type, fill the panel and start the preview
	/// download.
	/// </summary>
	public void OnClickQuicklyReplyFloor(string type)
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		if (replySending)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
			{
				"上一个回复还在发送途中，稍等一下下哦~"
			});
			return;
		}
		if (AllTempData.sInstance.deceivedLock)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
			{
				"该设备已被锁定，无法发帖及回复，请更换！"
			});
			return;
		}
		// Example: with sendReplyMaxTime 30 and sendReplyNeedWaitTime 12, the reply is blocked and
		// the tip cites 30 seconds.
		if (AllTempData.sInstance.sendReplyNeedWaitTime < AllTempData.sInstance.sendReplyMaxTime)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
			{
				"距离上一个吐槽发布还没超过" + AllTempData.sInstance.sendReplyMaxTime + "秒诶！喝口水冷静一下再接着来。"
			});
			return;
		}
		tempQuicklyReplyImageInfo = QuicklyReplayManager.GetCellInfo(type);
		if (tempQuicklyReplyImageInfo != null)
		{
			tempQuicklyReplyType = type;
			// Clearing first runs OnChangeDoubleInputText with no image-text mismatch, so the
			// label returns to the light grey default color.
			ClearInputText();
			doubleLabel.text = tempQuicklyReplyImageInfo.text;
			doubleInput.value = tempQuicklyReplyImageInfo.text;
			ToolScript.ActiveObj(doubleInputUI);
			// The widget id and download key use the same counter value, then the counter rises,
			// so successive picks use keys "0", "1", "2" and so on.
			doubleLoopWidget.id = doubleChangeNumber.ToString();
			ToolScript.AddTextureToDownloadList(doubleHead, tempQuicklyReplyImageInfo.url, DownloadImageType.Thumbnail, doubleChangeNumber.ToString(), false, null, null);
			doubleChangeNumber++;
		}
		else
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
			{
				"表情选择错误，请重试！"
			});
		}
	}

	/// <summary>
	/// Dark grey (51) when the label no longer matches the image's default text, lighter grey (125)
	/// when it does.
	/// </summary>
	public void OnChangeDoubleInputText()
	{
		if (tempQuicklyReplyImageInfo != null)
		{
			if (doubleLabel.text != tempQuicklyReplyImageInfo.text)
			{
				doubleLabel.color = new Color32(51, 51, 51, byte.MaxValue);
			}
			else
			{
				doubleLabel.color = new Color32(125, 124, 124, byte.MaxValue);
			}
		}
	}

	/// <summary>
	/// Hides the panel and drops the selection and counter; OnEnable calls this so the panel never
	/// reappears open.
	/// </summary>
	public void OnClickCloseDoubleUI()
	{
		ToolScript.DisActiveObj(doubleInputUI);
		tempQuicklyReplyType = string.Empty;
		tempQuicklyReplyImageInfo = null;
		doubleChangeNumber = 0;
		doubleLabel.color = new Color32(125, 124, 124, byte.MaxValue);
	}

	public void ClearInputText()
	{
		doubleLabel.text = string.Empty;
		doubleInput.value = string.Empty;
		OnChangeDoubleInputText();
	}

	/// <summary>
	/// Draws another cell for the current type and starts its preview under a fresh key; on failure
	/// it shows a tip and closes the panel.
	/// </summary>
	public void OnClickChangeImage()
	{
		tempQuicklyReplyImageInfo = QuicklyReplayManager.GetCellInfo(tempQuicklyReplyType);
		if (tempQuicklyReplyImageInfo != null)
		{
			doubleLoopWidget.id = doubleChangeNumber.ToString();
			ToolScript.AddTextureToDownloadList(doubleHead, tempQuicklyReplyImageInfo.url, DownloadImageType.Thumbnail, doubleChangeNumber.ToString(), false, null, null);
			doubleChangeNumber++;
			OnChangeDoubleInputText();
		}
		else
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
			{
				"表情选择错误，请重试！"
			});
			OnClickCloseDoubleUI();
		}
	}

	/// <summary>
	/// Sends the label text with the one selected image's url, h and w as a floor reply. A type
	/// matching the one looked up by name also triggers a like. The panel closes in every case,
	/// after its values are used.
	/// </summary>
	public void OnClickSendMessage()
	{
		if (tempQuicklyReplyImageInfo != null)
		{
			if (tempQuicklyReplyType == QuicklyReplayManager.GetTypeThoughName("点赞"))
			{
				OnClickSendLike();
			}
			AndroidAndIos.sInstance.UmengSendFloor();
			GetServerDataControler.GDC.ReplyCard(base.gameObject, idInfo, info.replayList[0].userId, string.Empty, string.Empty, doubleLabel.text, info.rmy, new List<string>
			{
				tempQuicklyReplyImageInfo.url
			}, new List<string>
			{
				tempQuicklyReplyImageInfo.h
			}, new List<string>
			{
				tempQuicklyReplyImageInfo.w
			});
			replySending = true;
		}
		else
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>
			{
				"表情选择错误，请重试！"
			});
		}
		OnClickCloseDoubleUI();
	}

	/// <summary>
	/// Clears the sending flag, then handles the message the same way as the native reply callback.
	/// </summary>
	public void ReplySuccess(string msg)
	{
		replySending = false;
		replyCallBack(msg);
	}

	public void ReplyFail()
	{
		replySending = false;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}

	/// <summary>
	/// state is underscore-separated; parts[0] of "-1" means failure and nothing changes. Otherwise
	/// parts[2] must exist and parse as an int. Example "1_x_40_1": remaining money becomes 40, and
	/// parts[3] of "1" raises rmy's index-0 value by one.
	/// </summary>
	public void replyCallBack(string state)
	{
		string[] parts = state.Split('_');
		if (parts[0] != "-1")
		{
			AllTempData.sInstance.SetSendReplyTimeList();
			AllTempData.sInstance.SendReplyAddTime();
			// Resetting the wait time restarts the cooldown that OnClickQuicklyReplyFloor checks.
			AllTempData.sInstance.sendReplyNeedWaitTime = 0f;
			if (parts.Length >= 4 && parts[3] == "1")
			{
				info.rmy = (ToolScript.GetImageWOrH(info.rmy, 0) + 1).ToString();
			}
			if (info != null)
			{
				info.remainMoneyNumber = int.Parse(parts[2]);
			}
			int replyState = int.Parse(parts[0]);
			// Loads later floors so the new reply appears; this does nothing while a load is in
			// progress, because MoreOldsCallback checks canRefresh.
			MoreOldsCallback();
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.replaySuccess);
			if (info != null)
			{
				BoxOpenManager.SetActiveItemState("5", info.id);
			}
		}
	}

	/// <summary>
	/// Reloads info after a floor deletion and refreshes the visible items.
	/// </summary>
	public void DeleCallBack(ReplyInfoClass cardinfo)
	{
		info = CardDetailInfoManager.sInstance.TopicInfoList[idInfo];
		RefreshFloor();
	}

	/// <summary>
	/// Records every replayList entry with the deleted id that is flagged isHotOrNew, since the
	/// same reply can appear more than once. Example: matches at 2 and 7 with heights 100 and 80
	/// give deleCardList [2,7], deleHeightList [100,80], DeleCount 2 and Deleheight 180. The values
	/// stay until the next call.
	/// </summary>
	public void DeleHotOrNew(ReplyInfoClass cardinfo)
	{
		deleCardList.Clear();
		deleHeightList.Clear();
		DeleCount = 0;
		Deleheight = 0f;
		for (int i = 0; i < info.replayList.Count; i++)
		{
			if (info.replayList[i].id == cardinfo.id && info.replayList[i].isHotOrNew)
			{
				Deleheight += info.replayList[i].WidgetSize;
				deleHeightList.Add(info.replayList[i].WidgetSize);
				DeleCount++;
				deleCardList.Add(i);
			}
		}
	}

	/// <summary>
	/// Rebinds and reorders the items, then releases any scroll press two frames later.
	/// </summary>
	public void RefreshFloor()
	{
		RefreshItem();
		ToolScript.SortWidgetList(itemObjList, true);
		StartCoroutine(InvokeSetPress());
	}

	/// <summary>
	/// Press(false) is issued only after two end-of-frame waits, once the reorder has gone through.
	/// </summary>
	private IEnumerator InvokeSetPress()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		myUIScrollView.Press(false);
	}

	/// <summary>
	/// RefreshItemNew2 already sets the line value and sorts; both are repeated here after it.
	/// </summary>
	public void RefreshItem()
	{
		RefreshItemNew2();
		SetRefreshLineValue();
		ToolScript.SortWidgetList(itemObjList, true);
	}

	/// <summary>
	/// Rebinds the pool after a change. With fewer replies than the pool size, items whose index is
	/// out of range are destroyed. Otherwise the scroll view is shifted by the deleted height, the
	/// top is recycled if needed and names after deleted indices are moved down.
	/// </summary>
	public void RefreshItemNew()
	{
		int itemCount = itemObjList.Count;
		int replyCount = info.replayList.Count;
		if (replyCount < itemMaxNumber)
		{
			for (int index = itemCount - 1; index >= 0; index--)
			{
				int realIndex = int.Parse(ToolScript.GetNumberString(itemObjList[index].name));
				if (realIndex < replyCount)
				{
					LoopWidget component = itemObjList[index].GetComponent<LoopWidget>();
					component.id = info.replayList[realIndex].id;
					itemObjList[index].GetComponent<CardShowItem>().SetCardShowWindow(info.replayList[realIndex], info.replayList[0].userId, base.gameObject, 5);
				}
				else
				{
					ToolScript.DestoryGameobjectList(itemObjList[index]);
					itemObjList.RemoveAt(index);
					itemCount = itemObjList.Count;
				}
			}
		}
		else
		{
			Dictionary<int, GameObject> dictionary = new Dictionary<int, GameObject>();
			// -100 marks min and max as not yet set.
			int minIndex = -100;
			int maxIndex = -100;
			for (int i = 0; i < itemCount; i++)
			{
				int itemIndex = int.Parse(ToolScript.GetNumberString(itemObjList[i].name));
				dictionary.Add(itemIndex, itemObjList[i]);
				if (minIndex == -100)
				{
					minIndex = itemIndex;
				}
				else if (minIndex > itemIndex)
				{
					minIndex = itemIndex;
				}
				if (maxIndex == -100)
				{
					maxIndex = itemIndex;
				}
				else if (maxIndex < itemIndex)
				{
					maxIndex = itemIndex;
				}
			}
			myUIScrollView.transform.SetPositionY(myUIScrollView.transform.localPosition.y - Deleheight);
			myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, myUIScrollView.GetComponent<UIPanel>().clipOffset.y + Deleheight);
			// When the replies from minIndex onward are fewer than the items, the highest item
			// moves above the lowest to show index minIndex-1. Its y is the lowest item's top edge
			// plus Deleheight plus half the earlier reply's height, for example -200 + 0 + 50 =
			// -150 for a 100-tall reply.
			if (replyCount - minIndex < itemCount)
			{
				ReplyInfoClass replyInfoClass = info.replayList[minIndex - 1 - DeleCount];
				float positionY = dictionary[minIndex].transform.localPosition.y + dictionary[minIndex].GetComponent<LoopWidget>().WidgetSize * 0.5f;
				positionY = positionY + Deleheight + replyInfoClass.WidgetSize * 0.5f;
				dictionary[maxIndex].transform.SetPositionY(positionY);
				dictionary[maxIndex].name = (minIndex - 1).ToString("d5");
				if (dictionary[maxIndex].GetComponent<LoopWidget>() != null)
				{
					dictionary[maxIndex].GetComponent<LoopWidget>().realIndex = minIndex - 1;
				}
			}
			// With one deletion, names at or after the deleted index drop by one. With two or
			// three, names between the first two deleted indices drop by one and names after the
			// second drop by two.
			switch (DeleCount)
			{
			case 1:
				foreach (KeyValuePair<int, GameObject> item in dictionary)
				{
					int itemIndex = int.Parse(ToolScript.GetNumberString(dictionary[item.Key].name));
					if (itemIndex >= deleCardList[0])
					{
						dictionary[item.Key].name = (itemIndex - 1).ToString("d5");
						if (dictionary[item.Key].GetComponent<LoopWidget>() != null)
						{
							dictionary[item.Key].GetComponent<LoopWidget>().realIndex = itemIndex - 1;
						}
					}
				}
				break;
			case 2:
			case 3:
				foreach (KeyValuePair<int, GameObject> item2 in dictionary)
				{
					int itemIndex = int.Parse(ToolScript.GetNumberString(dictionary[item2.Key].name));
					if (itemIndex >= deleCardList[0])
					{
						if (itemIndex < deleCardList[1])
						{
							dictionary[item2.Key].name = (itemIndex - 1).ToString("d5");
							if (dictionary[item2.Key].GetComponent<LoopWidget>() != null)
							{
								dictionary[item2.Key].GetComponent<LoopWidget>().realIndex = itemIndex - 1;
							}
						}
						else
						{
							dictionary[item2.Key].name = (itemIndex - 2).ToString("d5");
							if (dictionary[item2.Key].GetComponent<LoopWidget>() != null)
							{
								dictionary[item2.Key].GetComponent<LoopWidget>().realIndex = itemIndex - 2;
							}
						}
					}
				}
				break;
			}
			// Rebinds each item with a valid index; index 0 shows tipping info unless the card is
			// a vote.
			for (int j = 0; j < itemCount; j++)
			{
				int realIndex2 = int.Parse(ToolScript.GetNumberString(itemObjList[j].name));
				if (realIndex2 < replyCount)
				{
					LoopWidget component2 = itemObjList[j].GetComponent<LoopWidget>();
					component2.id = info.replayList[realIndex2].id;
					if (realIndex2 == 0 && info.cardType != CardType.vote)
					{
						itemObjList[j].GetComponent<CardShowItem>().SetTippingInfo(info.rewardNumber, info.rewardHeadArray, info.iWasRewardIndex, info.cardType, base.gameObject);
					}
					else
					{
						itemObjList[j].GetComponent<CardShowItem>().TipWidth.SetActive(false);
					}
					itemObjList[j].GetComponent<CardShowItem>().SetRedPacketInfo(info.ownMoney, info.beginMoneyNumber, info.remainMoneyNumber);
					itemObjList[j].GetComponent<CardShowItem>().SetCardShowWindow(info.replayList[realIndex2], info.replayList[0].userId, base.gameObject, 5);
				}
			}
		}
		SetWrapContentMinAndMaxValue();
	}

	/// <summary>
	/// The main refresh. With no replies it only updates the wrap bounds. With more items than
	/// replies, it trims the trailing items and renumbers the rest 0..n-1. Otherwise it reindexes
	/// around the recorded deletions and rebinds every item in range.
	/// </summary>
	public void RefreshItemNew2()
	{
		SetRefreshLineValue();
		int itemCount = itemObjList.Count;
		int replyCount = info.replayList.Count;
		if (replyCount > 0)
		{
			if (itemCount > replyCount)
			{
				int removeCount = itemCount - replyCount;
				for (int i = 0; i < removeCount; i++)
				{
					// Always removes the current last item, so the count shrinks by one on each
					// pass.
					ToolScript.DestoryGameobjectList(itemObjList[itemCount - 1]);
					itemObjList.RemoveAt(itemCount - 1);
					itemCount = itemObjList.Count;
				}
				if (itemCount > 0)
				{
					for (int j = 0; j < replyCount; j++)
					{
						itemObjList[j].name = j.ToString("d5");
						LoopWidget component = itemObjList[j].GetComponent<LoopWidget>();
						component.id = info.replayList[j].id;
						component.realIndex = j;
						itemObjList[j].GetComponent<CardShowItem>().SetCardShowWindow(info.replayList[j], info.replayList[0].userId, base.gameObject, 5);
					}
					// Puts the first item's top edge at 0, for example y -150 for a 300-tall
					// floor.
					itemObjList[0].transform.SetPositionY(-(info.replayList[0].WidgetSize / 2));
				}
			}
			else
			{
				Dictionary<int, GameObject> dictionary = new Dictionary<int, GameObject>();
				List<int> list = new List<int>();
				int minIndex = 0;
				int maxIndex = 0;
				for (int k = 0; k < itemCount; k++)
				{
					// Names are the zero-padded indices, so parsing them recovers each item's
					// reply index.
					int itemIndex = int.Parse(ToolScript.GetNumberString(itemObjList[k].name));
					dictionary.Add(itemIndex, itemObjList[k]);
					list.Add(itemIndex);
				}
				list.Sort();
				minIndex = list[0];
				maxIndex = list[list.Count - 1];
				bool movedLast = false;
				// Same recycle as in RefreshItemNew, without a deletion offset; movedLast records
				// which item is now on top.
				if (replyCount - list[0] < itemCount)
				{
					ReplyInfoClass replyInfoClass = info.replayList[minIndex - 1];
					float positionY = dictionary[minIndex].transform.localPosition.y + dictionary[minIndex].GetComponent<LoopWidget>().WidgetSize * 0.5f;
					positionY = positionY + replyInfoClass.WidgetSize * 0.5f;
					dictionary[maxIndex].transform.SetPositionY(positionY);
					dictionary[maxIndex].name = (minIndex - 1).ToString("d5");
					if (dictionary[maxIndex].GetComponent<LoopWidget>() != null)
					{
						dictionary[maxIndex].GetComponent<LoopWidget>().realIndex = minIndex - 1;
					}
					movedLast = true;
				}
				// Compensation applies only when the lowest shown index is strictly past a deleted
				// index. Example: deleted index 3, 120 tall, lowest item 5: items 5..13 are
				// renamed 4..12, the scroll view moves by 120 and the top item rises 120 so
				// nothing jumps.
				switch (DeleCount)
				{
				case 1:
					if (list[0] > deleCardList[0])
					{
						foreach (KeyValuePair<int, GameObject> item in dictionary)
						{
							int itemIndex = int.Parse(ToolScript.GetNumberString(dictionary[item.Key].name));
							dictionary[item.Key].name = (itemIndex - 1).ToString("d5");
							if (dictionary[item.Key].GetComponent<LoopWidget>() != null)
							{
								dictionary[item.Key].GetComponent<LoopWidget>().realIndex = itemIndex - 1;
							}
						}
						myUIScrollView.transform.SetPositionY(myUIScrollView.transform.localPosition.y - deleHeightList[0]);
						myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, myUIScrollView.GetComponent<UIPanel>().clipOffset.y + deleHeightList[0]);
						if (movedLast)
						{
							dictionary[maxIndex].transform.SetPositionY(dictionary[maxIndex].transform.localPosition.y + deleHeightList[0]);
						}
						else
						{
							dictionary[minIndex].transform.SetPositionY(dictionary[minIndex].transform.localPosition.y + deleHeightList[0]);
						}
					}
					break;
				case 2:
				case 3:
					if (list[0] > deleCardList[0] && list[0] < deleCardList[1])
					{
						foreach (KeyValuePair<int, GameObject> item2 in dictionary)
						{
							int itemIndex = int.Parse(ToolScript.GetNumberString(dictionary[item2.Key].name));
							dictionary[item2.Key].name = (itemIndex - 1).ToString("d5");
							if (dictionary[item2.Key].GetComponent<LoopWidget>() != null)
							{
								dictionary[item2.Key].GetComponent<LoopWidget>().realIndex = itemIndex - 1;
							}
						}
						myUIScrollView.transform.SetPositionY(myUIScrollView.transform.localPosition.y - deleHeightList[0]);
						myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, myUIScrollView.GetComponent<UIPanel>().clipOffset.y + deleHeightList[0]);
						if (movedLast)
						{
							dictionary[maxIndex].transform.SetPositionY(dictionary[maxIndex].transform.localPosition.y + deleHeightList[0]);
						}
						else
						{
							dictionary[minIndex].transform.SetPositionY(dictionary[minIndex].transform.localPosition.y + deleHeightList[0]);
						}
					}
					else if (list[0] > deleCardList[1])
					{
						foreach (KeyValuePair<int, GameObject> item3 in dictionary)
						{
							int itemIndex = int.Parse(ToolScript.GetNumberString(dictionary[item3.Key].name));
							dictionary[item3.Key].name = (itemIndex - 2).ToString("d5");
							if (dictionary[item3.Key].GetComponent<LoopWidget>() != null)
							{
								dictionary[item3.Key].GetComponent<LoopWidget>().realIndex = itemIndex - 2;
							}
						}
						myUIScrollView.transform.SetPositionY(myUIScrollView.transform.localPosition.y - (deleHeightList[0] + deleHeightList[1]));
						myUIScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, myUIScrollView.GetComponent<UIPanel>().clipOffset.y + (deleHeightList[0] + deleHeightList[1]));
						if (movedLast)
						{
							dictionary[maxIndex].transform.SetPositionY(dictionary[maxIndex].transform.localPosition.y + deleHeightList[0] + deleHeightList[1]);
						}
						else
						{
							dictionary[minIndex].transform.SetPositionY(dictionary[minIndex].transform.localPosition.y + deleHeightList[0] + deleHeightList[1]);
						}
					}
					break;
				}
				// Rebinds every in-range item; only index 0 gets tipping info, skipped for votes,
				// and all items get the red packet info.
				for (int l = 0; l < itemCount; l++)
				{
					int realIndex = int.Parse(ToolScript.GetNumberString(itemObjList[l].name));
					if (realIndex < replyCount)
					{
						LoopWidget component2 = itemObjList[l].GetComponent<LoopWidget>();
						component2.id = info.replayList[realIndex].id;
						component2.realIndex = realIndex;
						if (realIndex == 0 && info.cardType != CardType.vote)
						{
							itemObjList[l].GetComponent<CardShowItem>().SetTippingInfo(info.rewardNumber, info.rewardHeadArray, info.iWasRewardIndex, info.cardType, base.gameObject);
						}
						else
						{
							itemObjList[l].GetComponent<CardShowItem>().TipWidth.SetActive(false);
						}
						itemObjList[l].GetComponent<CardShowItem>().SetRedPacketInfo(info.ownMoney, info.beginMoneyNumber, info.remainMoneyNumber);
						itemObjList[l].GetComponent<CardShowItem>().SetCardShowWindow(info.replayList[realIndex], info.replayList[0].userId, base.gameObject, 5);
					}
				}
			}
		}
		SetWrapContentMinAndMaxValue();
		ToolScript.SortWidgetList(itemObjList, true);
	}

	/// <summary>
	/// Restores the prompt so the user can tap to retry, and shows the error tip.
	/// </summary>
	public void GetDetailInfoFail()
	{
		if (loadResetLabel != null)
		{
			loadResetLabel.text = "点击查看全部回复";
		}
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}

	/// <summary>
	/// Finds the item with the largest local y, which is the topmost, and for kolTalk cards saves
	/// its floor id and floor number as the read position that ShowGoToHistory later offers.
	/// </summary>
	private void OnDisable()
	{
		if (info != null)
		{
			float topY = 0f;
			string floorNumber = string.Empty;
			string floorId = string.Empty;
			for (int i = 0; i < itemObjList.Count; i++)
			{
				if (!(itemObjList[i] != null))
				{
					continue;
				}
				CardShowItem component = itemObjList[i].GetComponent<CardShowItem>();
				if (!(component != null))
				{
					continue;
				}
				// A topY of 0 means none found yet, so after the first candidate only items higher
				// than it replace it.
				if (topY != 0f)
				{
					if (!(itemObjList[i].transform.localPosition.y > topY))
					{
						continue;
					}
				}
				topY = itemObjList[i].transform.localPosition.y;
				floorNumber = component.info.floornumber;
				floorId = component.info.id;
			}
			if (info.cardType == CardType.kolTalk)
			{
				AllTempData.sInstance.SetReadCardHistory(idInfo, floorId, floorNumber);
			}
		}
		// Runs whether or not info is set.
		ToolScript.CleanMemery();
	}

	public override void FirstLogin()
	{
		MyCardSampleInfoListSuccess();
	}

	/// <summary>
	/// Sets the pull threshold to minus the content overflow. Example: replies totalling 2000 in a
	/// 900 clip give -1100. For cards with a main image its height plus 20 is added, so a 300 image
	/// gives -1420.
	/// </summary>
	protected override void SetRefreshLineValue()
	{
		if (refreshTool != null)
		{
			if (info.cardType == CardType.theme || info.cardType == CardType.oneByOneCard || info.cardType == CardType.top || info.cardType == CardType.kolTalk || info.cardType == CardType.vote || info.cardType == CardType.vote || info.cardType == CardType.video || info.cardType == CardType.storyIntroduce)
			{
				refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(info.replayList) - myUIScrollView.panel.baseClipRegion.w), 0);
			}
			else
			{
				refreshTool.SetLineValue(-Mathf.RoundToInt(ToolScript.GetAllSize(info.replayList) - myUIScrollView.panel.baseClipRegion.w + MainImage.height + 20f), 0);
			}
		}
	}

	public void ShowTipBtn(GameObject go)
	{
	}

	/// <summary>
	/// Restores the back handler and the tip button handler.
	/// </summary>
	public void CloseEvent()
	{
		CLoseTipBtn(null);
	}

	public void CLoseTipBtn(GameObject go)
	{
		CoroutineProvider.sInstance.theBack = OnClickBackButton;
		UIEventListener.Get(cardTipsBtn).onClick = ShowTipBtn;
	}

	/// <summary>
	/// The wrap range covers every reply; an empty list gives a maxIndex of -1.
	/// </summary>
	protected override void SetWrapContentMinAndMaxValue()
	{
		myUIWrapContent.maxIndex = info.replayList.Count - 1;
		myUIWrapContent.minIndex = 0;
	}

	/// <summary>
	/// Sizes the pool to the replies, capped at itemMaxNumber. Wrap content is on when replies
	/// exceed the pool. Example: 4 items and 20 replies create 5 more, giving 9. Fewer replies than
	/// items destroy the extras from the end.
	/// </summary>
	protected override void CreateItemList(bool needResetPosition)
	{
		int createCount = 0;
		if (info.replayList.Count > itemMaxNumber)
		{
			createCount = itemMaxNumber;
			myUIWrapContent.enabled = true;
		}
		else
		{
			createCount = info.replayList.Count;
			myUIWrapContent.enabled = CheckDownPushState();
		}
		if (info.replayList.Count < itemObjList.Count)
		{
			int removeCount = itemObjList.Count - info.replayList.Count;
			int lastIndex = itemObjList.Count - 1;
			for (int i = 0; i < removeCount; i++)
			{
				UnityEngine.Object.Destroy(itemObjList[lastIndex - i]);
				itemObjList.RemoveAt(lastIndex - i);
			}
		}
		else
		{
			createCount -= itemObjList.Count;
			for (int j = 0; j < createCount; j++)
			{
				CreateItem();
			}
		}
		SetWrapContentMinAndMaxValue();
		// Names are zero-padded to five digits, so alphabetical order matches numeric order.
		myUIWrapContent.SortAlphabetically();
		SetRefreshLineValue();
		CheckDownPushState();
		if (needResetPosition)
		{
			myUIScrollView.ResetPositionZero();
		}
	}

	/// <summary>
	/// Adds one pooled item named one past the highest existing index, so indices stay contiguous;
	/// the first item is "0", which parses the same as "00000".
	/// </summary>
	protected override void CreateItem()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab);
		gameObject.transform.parent = myUIWrapContent.transform;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.name = itemObjList.Count.ToString();
		if (itemObjList.Count == 0)
		{
			gameObject.name = "0";
			gameObject.GetComponent<LoopWidget>().realIndex = 0;
		}
		else
		{
			int maxIndex = 0;
			for (int i = 0; i < itemObjList.Count; i++)
			{
				int itemIndex = int.Parse(itemObjList[i].name);
				if (itemIndex > maxIndex)
				{
					maxIndex = itemIndex;
				}
			}
			gameObject.name = (maxIndex + 1).ToString("d5");
			gameObject.GetComponent<LoopWidget>().realIndex = maxIndex + 1;
		}
		UIEventListener.Get(gameObject).onClick = OnClickItem;
		gameObject.GetComponent<LoopWidget>().parentScrollView = myUIScrollView;
		itemObjList.Add(gameObject);
	}

	/// <summary>
	/// Stamps the send time and remembers the source item and floor. The floor list is re-requested
	/// only when lNum is at most 6 or count is under 6; otherwise just a success tip shows.
	/// Example: lNum "8" and count "10" give the tip only.
	/// </summary>
	public void ReplyOver(string count, string floorID, string lNum, int newremainMoneyNumber, GameObject go, bool isnewOrHot)
	{
		AllTempData.sInstance.sendFloorLastTime = DateTime.Now;
		card = go;
		mfloorID = floorID;
		string replyNewOrHot = "0";
		isreplyNewOrHot = isnewOrHot;
		if (isnewOrHot)
		{
			replyNewOrHot = "1";
		}
		if (int.Parse(lNum) <= 6 || int.Parse(count) < 6)
		{
			GetServerDataControler.GDC.GetCardListInfo(base.gameObject, idInfo, floorID, count, "0", replyNewOrHot);
		}
		else
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.replaySuccess);
		}
		if (info != null)
		{
			info.remainMoneyNumber = newremainMoneyNumber;
		}
	}

	/// <summary>
	/// Marks the card as gone: CanOnclick turns false and the deleted tip shows.
	/// </summary>
	public void CardByDelete()
	{
		if (loadResetLabel != null)
		{
			loadResetLabel.text = "点击查看全部回复";
		}
		CanOnclick = false;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.cardByDelete);
	}

	/// <summary>
	/// Re-renders the replied floor. A reply from a hot/new copy updates that copy through card and
	/// the regular copy through its matching item; otherwise card is updated for the regular entry.
	/// </summary>
	public void ResetWindow()
	{
		info = CardDetailInfoManager.sInstance.TopicInfoList[idInfo];
		for (int i = 0; i < info.replayList.Count; i++)
		{
			if (isreplyNewOrHot)
			{
				for (int j = 0; j < itemObjList.Count; j++)
				{
					// Only items currently showing mfloorID are considered.
					if (!(itemObjList[j].GetComponent<CardShowItem>().info.id == mfloorID))
					{
						continue;
					}
					if (info.replayList[i].id == mfloorID && info.replayList[i].isHotOrNew)
					{
						card.GetComponent<CardShowItem>().ResetCardInfo(info.replayList[i], info.replayList[i].id, base.gameObject, 5);
					}
					if (info.replayList[i].id == mfloorID && !info.replayList[i].isHotOrNew)
					{
						itemObjList[j].GetComponent<CardShowItem>().ResetCardInfo(info.replayList[i], info.replayList[i].id, base.gameObject, 5);
					}
				}
			}
			else if (info.replayList[i].id == mfloorID && !info.replayList[i].isHotOrNew)
			{
				card.GetComponent<CardShowItem>().ResetCardInfo(info.replayList[i], info.replayList[i].id, base.gameObject, 5);
			}
		}
		ToolScript.SortWidgetList(itemObjList, true);
		SetRefreshLineValue();
	}

	public void ReplayFloorSuccess()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.replaySuccess);
		ResetWindow();
	}

	public void ReplayFloorFail()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}

	public void OnClickItem(GameObject go)
	{
	}

	public void OnClickBackButton()
	{
		WindowManager.sInstance.HideFish();
		WindowManager.sInstance.GoToLastState();
	}

	/// <summary>
	/// Called by wrap content as items scroll into view. Mathf.Abs maps a negative realIndex such
	/// as -4 to 4, and out-of-range indices leave the item untouched.
	/// </summary>
	public override void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
	{
		int index = Mathf.Abs(realIndex);
		if (index < 0 || index > info.replayList.Count - 1)
		{
			return;
		}
		go.GetComponent<CardShowItem>().mcardType = info.cardType;
		go.GetComponent<CardShowItem>().idInfo = idInfo;
		if (index == 0 && info.cardType != CardType.vote)
		{
			go.GetComponent<CardShowItem>().SetTippingInfo(info.rewardNumber, info.rewardHeadArray, info.iWasRewardIndex, info.cardType, base.gameObject);
		}
		else
		{
			go.GetComponent<CardShowItem>().TipWidth.SetActive(false);
		}
		go.name = index.ToString("d5");
		go.SetActive(true);
		LoopWidget component = go.GetComponent<LoopWidget>();
		component.id = info.replayList[index].id;
		// The texture height comes from the reply's cached WidgetSize, so spacing matches the
		// content.
		go.GetComponent<UITexture>().height = info.replayList[index].WidgetSize;
		if (info != null && info.replayList[0] != null)
		{
			go.GetComponent<CardShowItem>().SetRedPacketInfo(info.ownMoney, info.beginMoneyNumber, info.remainMoneyNumber);
			go.GetComponent<CardShowItem>().SetCardShowWindow(info.replayList[index], info.replayList[0].userId, base.gameObject, 5);
		}
	}

	/// <summary>
	/// Pulling for newer content only snaps the list back; no request is sent.
	/// </summary>
	public override void NewsCallback()
	{
		refreshTool.MoveBack(false);
	}

	/// <summary>
	/// Asks for floors after the last one, using its refreshTime and id as the cursor. A last floor
	/// numbered "1" sends an empty id, and a trailing entry with id "-1" is skipped in favor of the
	/// one before it. canRefresh blocks overlapping requests.
	/// </summary>
	public override void MoreOldsCallback()
	{
		if (!canRefresh)
		{
			return;
		}
		canRefresh = false;
		if (info != null)
		{
			if (info.replayList[info.replayList.Count - 1].floornumber == "1")
			{
				GetServerDataControler.GDC.GetMoreFloorInfo(base.gameObject, idInfo, info.replayList[info.replayList.Count - 1].refreshTime, string.Empty, "1");
			}
			else if ("-1" == info.replayList[info.replayList.Count - 1].id)
			{
				GetServerDataControler.GDC.GetMoreFloorInfo(base.gameObject, idInfo, info.replayList[info.replayList.Count - 2].refreshTime, info.replayList[info.replayList.Count - 2].id, "1");
			}
			else
			{
				GetServerDataControler.GDC.GetMoreFloorInfo(base.gameObject, idInfo, info.replayList[info.replayList.Count - 1].refreshTime, info.replayList[info.replayList.Count - 1].id, "1");
			}
		}
	}

	/// <summary>
	/// Reloads info and rebinds the pool; kolTalk cards also stop auto refresh.
	/// </summary>
	public void GetMoreFloorSuccess()
	{
		info = CardDetailInfoManager.sInstance.TopicInfoList[idInfo];
		LoadMoreOldsFinished();
		if (info.cardType == CardType.kolTalk)
		{
			refreshTool.StopAutoRefresh();
		}
	}

	/// <summary>
	/// kolTalk cards show the auto-refresh footer instead of the no-more footer.
	/// </summary>
	public void NoMoreInfo()
	{
		if (info.cardType == CardType.kolTalk)
		{
			refreshTool.ShowAutoRefresh();
		}
		else
		{
			refreshTool.ShowNoMore();
		}
		SetRefreshValue();
		WindowManager.sInstance.HideFish();
	}

	public void GetMoreFloorFail()
	{
		WindowManager.sInstance.HideFish();
		SetRefreshValue();
		if (info.cardType == CardType.kolTalk)
		{
			refreshTool.ShowAutoRefresh();
		}
		else
		{
			refreshTool.ShowNoMore();
		}
	}

	/// <summary>
	/// Reactivates hidden pooled items whose index is still within the replies. Example: 15 replies
	/// with the highest active index 10 leave 4 remaining, so items up to index 14 come back. A
	/// full pool then just updates the bounds, and a smaller pool grows, resetting position only
	/// the first time.
	/// </summary>
	public override void LoadMoreOldsFinished()
	{
		bool hasHidden = false;
		for (int i = 0; i < itemObjList.Count; i++)
		{
			if (!itemObjList[i].activeSelf)
			{
				hasHidden = true;
				break;
			}
		}
		if (hasHidden)
		{
			int hiddenCount = 0;
			int minHiddenIndex = 65534;
			int maxActiveIndex = 0;
			for (int j = 0; j < itemObjList.Count; j++)
			{
				if (itemObjList[j].activeSelf)
				{
					int realIndex = itemObjList[j].GetComponent<LoopWidget>().realIndex;
					if (maxActiveIndex < realIndex)
					{
						maxActiveIndex = realIndex;
					}
				}
				else
				{
					int realIndex2 = itemObjList[j].GetComponent<LoopWidget>().realIndex;
					if (minHiddenIndex > realIndex2)
					{
						minHiddenIndex = realIndex2;
					}
					hiddenCount++;
				}
			}
			// maxActiveIndex plus remainCount always equals the last reply index.
			int remainCount = info.replayList.Count - 1 - maxActiveIndex;
			for (int k = 0; k < itemObjList.Count; k++)
			{
				int realIndex3 = itemObjList[k].GetComponent<LoopWidget>().realIndex;
				UnityEngine.Debug.Log(realIndex3);
				if (realIndex3 <= maxActiveIndex + remainCount)
				{
					ToolScript.ActiveObj(itemObjList[k]);
					itemObjList[k].GetComponent<LoopWidget>().id = info.replayList[realIndex3].id;
					if (info != null && info.replayList[0] != null)
					{
						itemObjList[k].GetComponent<CardShowItem>().SetCardShowWindow(info.replayList[realIndex3], info.replayList[0].userId, base.gameObject, 5);
					}
				}
			}
		}
		if (itemObjList.Count >= itemMaxNumber)
		{
			SetWrapContentMinAndMaxValue();
			SetRefreshLineValue();
		}
		else
		{
			// mFirst is true only for the first build, so later growth keeps the scroll position.
			CreateItemList(mFirst);
			mFirst = false;
		}
		SetRefreshValue();
	}

	/// <summary>
	/// Hides the loading indicator and applies the current info to the pool.
	/// </summary>
	public void MyCardSampleInfoListSuccess()
	{
		WindowManager.sInstance.HideFish();
		LoadMoreOldsFinished();
	}

	public void MyCardSampleInfoListFail()
	{
		WindowManager.sInstance.HideFish();
		SetRefreshValue();
	}

	private void LoadOld()
	{
		LoadMoreOldsFinished();
	}

	/// <summary>
	/// Shows the card type's enum name as the main title.
	/// </summary>
	public void SetCardWindow()
	{
		MainTitle.text = info.cardType.ToString();
	}

	/// <summary>
	/// Pins the spring target to the origin every frame for the first second, measured by summed
	/// deltaTime, so the list stays at the top while content loads.
	/// </summary>
	private void LateUpdate()
	{
		if (isReset && myUIScrollView != null)
		{
			if (myUIScrollView.GetComponent<SpringPanel>() != null)
			{
				myUIScrollView.GetComponent<SpringPanel>().target = new Vector3(0f, 0f, 0f);
			}
			resetTime += Time.deltaTime;
			if (resetTime >= 1f)
			{
				isReset = false;
			}
		}
	}

	/// <summary>
	/// Entry 1 of the saved history is shown as the floor number in the resume prompt.
	/// </summary>
	private void ShowGoToHistory()
	{
		ArrayList readCardHistory = AllTempData.sInstance.GetReadCardHistory(idInfo);
		gotoHistoryLabel.text = "上回已看到第" + readCardHistory[1] + "楼，是否接着继续阅读？";
		ToolScript.ActiveObj(GoToHistoryObj);
	}

	/// <summary>
	/// Stores the label, flags the full rebuild and re-requests page "1" of the detail.
	/// </summary>
	public void GotoAllReply(UILabel tempLabel)
	{
		loadResetLabel = tempLabel;
		isgotoAllReply = true;
		GetServerDataControler.GDC.GetCardDetailInfo(base.gameObject, idInfo, "1");
	}

	/// <summary>
	/// Entry 0 of the saved history is passed as the starting point of the history request.
	/// </summary>
	public void GoToHistory()
	{
		ArrayList readCardHistory = AllTempData.sInstance.GetReadCardHistory(idInfo);
		GetServerDataControler.GDC.GetCardHistoryDetailInfo(base.gameObject, idInfo, readCardHistory[0].ToString());
		ToolScript.DisActiveObj(GoToHistoryObj);
	}

	public void CancelGoToHistory()
	{
		ToolScript.DisActiveObj(GoToHistoryObj);
	}

	/// <summary>
	/// Rebuilds the list from the top, then passes the first floor's height to SetPositionValue.
	/// </summary>
	public void GetHistoryDetailInfoSuccess()
	{
		CreateItemList(true);
		if (info != null && info.replayList.Count > 0)
		{
			myUIScrollView.SetPositionValue(info.replayList[0].WidgetSize);
		}
	}
}
