/*
 * Bridges the game to the native Android activity, iOS native functions and the ShareSDK component
 * for social login, sharing, payments, posting, clipboard, image saving and analytics. Most
 * Android calls fetch the current activity from UnityPlayer and invoke a named Java method, with
 * results coming back through public methods such as RefreshCard, SaveImgCallBack or PayResult.
 * Posting and replying are two-step: OpenNewTopic or OpenReply stores its arguments and asks the
 * server for a mute check, then CanTalk starts the matching coroutine or NoTalk shows the reason.
 * Sharing waits on the image path that ShowImageName fills in. The single `call` field holds the
 * callback of whichever request came last.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using cn.sharesdk.unity3d;
using System.Runtime.InteropServices;
public class AndroidAndIos : MonoBehaviour
{
	/// <summary>
	/// Callback shared by SaveImage, OpenNewTopic, OpenReply, Share and AskShare; each request
	/// overwrites it, so RefreshCard, RefreshFloor and SaveImgCallBack report to whichever of these
	/// ran last.
	/// </summary>
	private WindowManager.CallBackIn call;
	private WindowManager.CallBack callWithoutPara;
	[HideInInspector]
	public GameObject window;
	private ShareSDK ssdk;

	/// <summary>
	/// Login overwrites this; LogOut and AuthResultHandler read it, so a successful authorization
	/// fetches user info for the last platform passed to Login.
	/// </summary>
	public PlatformType platform = PlatformType.SinaWeibo;//默认通过微博登陆

	/// <summary>
	/// Set while a mute check is pending on the server; a further post or reply request stores
	/// nothing until CanTalk or NoTalk clears it.
	/// </summary>
	private bool waitSendCheck;
	/// <summary>
	/// The temp fields hold the arguments of the pending post or reply between the request and
	/// CanTalk, which passes them to SendCard or SendReply.
	/// </summary>
	private string tempuid = string.Empty;
	private string tempkind = string.Empty;
	private string tempsubid = string.Empty;
	private string tempsmImg = string.Empty;
	private string tempForumId = string.Empty;
	private string defaultTitle = string.Empty;
	private bool isSendCard;//判断是先发帖还是先回复
	private string tempcardId = string.Empty;
	private string tempcardAuth = string.Empty;
	private string tempfloorId = string.Empty;
	private string tempfloorAuth = string.Empty;
	private string tempGetRedpackageNum = string.Empty;
	/// <summary>
	/// Recomputed every fixed step from waitTime; false until about one second has passed since
	/// waitTime was last set to 1.
	/// </summary>
	private bool canReply;
	[DllImport("__Internal")]
	public static extern void _OpenWebPage(string url);
	[DllImport("__Internal")]
	public static extern void _CopyText(string text);
	[DllImport("__Internal")]
	private static extern int _IOSBuyGold(string id);
	[DllImport("__Internal")]
	private static extern int _IOSSaveImage(string path, string id);
	[DllImport("__Internal")]
	private static extern void _OpenNewTopic(string args);
	[DllImport("__Internal")]
	private static extern void _OpenReply(string args);
	private int Friendcursor;
	private string umId = string.Empty;
	/// <summary>
	/// Starts at 1, so posting and replying are rejected for roughly the first second after the
	/// component starts.
	/// </summary>
	private float waitTime = 1f;


	private string[] buyInfo;

	/// <summary>
	/// Empty while the share image is still pending; "0" means a remote image URL is used, "-1"
	/// means the download failed, anything else is a local file path.
	/// </summary>
	private string shareFilePath = string.Empty;
    /// <summary>
    /// Reply kind passed to the Java OpenReply call: 0 for a reply to the post itself, 1 for a
    /// reply to a floor.
    /// </summary>
    public int type;
	
	/// <summary>
	/// Set in Awake; the last instance to wake is the one other code reaches through this field.
	/// </summary>
	public static AndroidAndIos sInstance = null;

	/// <summary>
	/// Requires a ShareSDK component on the same GameObject and an existing AllTempData.sInstance;
	/// the three ShareSDK handlers must be registered here so auth, share and user-info results
	/// reach this class.
	/// </summary>
	private void Awake()
	{
		getPhoneUuid ();
		sInstance = this;
		ssdk = gameObject.GetComponent<ShareSDK>();

		ssdk.authHandler = AuthResultHandler;
		ssdk.shareHandler = ShareResultHandler;
		ssdk.showUserHandler = GetUserInfoResultHandler;
		SetUrl (AllTempData.sInstance.imgUrl, AllTempData.sInstance.workUrl, AllTempData.sInstance.aliUrl);

		//清理手机上的Mob文件夹缓存
		DelSDcache("/Mob/com.Brirofen.WOOOH");
	}

	/// <summary>
	/// 发表间隔计时
	/// </summary>
	private void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so waitTime falls by
		// about one second per second of game time.
		if (waitTime > 0)
		{
			waitTime -= Time.deltaTime;
			canReply = false;
		}
		else
		{
			canReply = true;
		}
	}
	/// <summary>
	/// Passing false to DisableSSO lets the SDK use the installed client app for authorization;
	/// CloseWBSSO passes true to turn that off.
	/// </summary>
	public void OpenWBSSO()
	{
		ssdk.DisableSSO(false);
	}
	public void CloseWBSSO()
	{
		ssdk.DisableSSO(true);
	}


	public void OnGUI()
	{
	}
	/// <summary>
	/// Asks the Java activity's OpenWebView method to show the URL; the using blocks release the
	/// JNI references after the call.
	/// </summary>
	public void GotoWebpage(string url)
	{

		Debug.Log("打开网页" + url);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OpenWebView", url);
			}
		}
	}
	/// <summary>
	/// 登录接口
	/// </summary>
	/// <param name="go">弹出登录窗口的GameObject</param>
	/// <param name="type">弹出登录窗口的类型（QQ,微博,微信）</param>

	public void Login(GameObject go, PlatformType type)
	{
		window = go;
		platform = type;
		ssdk.Authorize(type);
	}

	/// <summary>
	/// 获取用户信息接口
	/// </summary>
	/// <param name="go">弹出登录窗口的GameObject</param>
	/// <param name="type">弹出登录窗口的类型（QQ,微博,微信）</param>
	public void GetUserInfo(GameObject go, PlatformType type)
	{
		window = go;
		ssdk.GetUserInfo(type);
	}
	/// <summary>
	/// 清除登录信息 和禁用SDK登陆
	/// </summary>
	public void LogOut()
	{
		ssdk.CancelAuthorize(platform); //清除登录信息
		ssdk.DisableSSO(true);          //禁用SDK登陆
	}
	/// <summary>
	/// 获取手机唯一识别号
	/// </summary>
	public void getPhoneUuid()
	{
		// Stores Unity's device identifier in AllTempData; Awake calls this first, and the ID is
		// later sent with posts, replies and WeChat payments.
		AllTempData.sInstance.deviceId = SystemInfo.deviceUniqueIdentifier;
	}
	/// <summary>
	/// 复制文字
	/// </summary>
	/// <param name="text">文本</param>
	public void CopyText(string text)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("CopyText", text);
			}
		}
	}
	/// <summary>
	/// 设置url
	/// </summary>
	/// <param name="imgUrl">图片链接</param>
	/// <param name="serverUrl">服务器链接</param>
	/// <param name="aliUrl">支付宝链接</param>
	public void SetUrl(string imgUrl, string serverUrl, string aliUrl)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("SetUrl", imgUrl, serverUrl, aliUrl);
			}
		}
	}
	/// <summary>
	/// 购买金币（内购）
	/// </summary>
	public void BuyGold(string id, string plat = null)
	{
		// int.Parse throws on a non-numeric id; an id outside 0–4 matches no branch and leaves the
		// buyInfo entries null.
		buyInfo = new string[5];
		int idNumber = int.Parse(id);
		Debug.Log(idNumber);
		//支付宝支付
		if (plat == "0")
		{
			buyInfo = new string[5];
			if (idNumber == 0)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "购买金币";
				buyInfo[2] = "6";
				buyInfo[3] = "购买6个金币";
				buyInfo[4] = "1000000101";
			}
			if (idNumber == 1)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "购买金币";
				buyInfo[2] = "12";
				buyInfo[3] = "购买12个金币";
				buyInfo[4] = "1000000102";
			}
			if (idNumber == 2)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "购买金币";
				buyInfo[2] = "30";
				buyInfo[3] = "购买30个金币";
				buyInfo[4] = "1000000103";
			}
			if (idNumber == 3)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "购买金币";
				buyInfo[2] = "98";
				buyInfo[3] = "购买100个金币";
				buyInfo[4] = "1000000104";
			}
			if (idNumber == 4)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "购买金币";
				buyInfo[2] = "998";
				buyInfo[3] = "购买1100个金币";
				buyInfo[4] = "1000000105";
			}

			Debug.LogWarning(buyInfo[4]);
			GetServerDataControler.GDC.GetAlipayInfo(gameObject, buyInfo[4]);
		}
		//微信支付
		else if (plat == "1")
		{
			buyInfo = new string[5];
			if (idNumber == 0)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "1000000101";
				buyInfo[2] = "6";
			}
			if (idNumber == 1)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "1000000102";
				buyInfo[2] = "12";
			}
			if (idNumber == 2)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "1000000103";
				buyInfo[2] = "30";
			}
			if (idNumber == 3)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "1000000104";
				buyInfo[2] = "98";
			}
			if (idNumber == 4)
			{
				buyInfo[0] = MyUserInfoManager.sInstance.uuId;
				buyInfo[1] = "1000000105";
				buyInfo[2] = "998";
			}
			Debug.LogWarning(buyInfo[4]);
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("WXPay", buyInfo[0], buyInfo[1], AllTempData.sInstance.deviceId, AllTempData.sInstance.reBackString, buyInfo[2]);
				}
			}
		}
	}
	//安卓支付宝支付的获取情况
	public void AliPayInfoSuccess()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("AliPay", AllTempData.sInstance.AliPayInfo, AllTempData.sInstance.outTradeNo, AllTempData.sInstance.Price);
			}
		}
	}
	public void AliPayInfoFailed()
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}
	//阿里支付统计
	public void PayAnyly(string count)
	{
		AnalyticEvent("阿里支付购买", count);
		TalkingDataPlugin.TrackEventWithLabel("阿里支付购买", count);
	}
	//微信支付统计
	public void WXPayAnyly(string count)
	{
		AnalyticEvent("微信支付", count);
		TalkingDataPlugin.TrackEventWithLabel("微信支付", count);
	}
	//清理SD卡缓存
	public void DelSDcache(string filePath)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("DelMobFile", filePath);
			}
		}
	}

	/// <summary>
	/// 保存图片
	/// </summary>
	/// <param name="path">图片路径</param>
	/// <param name="msg">保存成功后返回的信息</param>
	/// <param name="SaveImgCall">保存图片后的回调函数</param>
	public void SaveImage(string path, string msg, WindowManager.CallBackIn SaveImgCall)
	{
		call = SaveImgCall;
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("SaveImage", path, msg);
			}
		}
	}

	/// <summary>
	/// 发表主题接口
	/// </summary>
	/// <param name="uid">用户id</param>
	/// <param name="kind">发卡方向类型（drawer,coser等）</param>
	/// <param name="subid">主方向id</param>
	/// <param name="smImg">头像小图地址</param>
	/// <param name="forumId">发卡论坛类型</param>
	public void OpenNewTopic(string uid, string kind, string subid, string smImg, string forumId, WindowManager.CallBackIn NewTopicCall, string DefaultTitle = null)
	{
		waitTime = 1;
		if (!canReply)
		{
			return;
		}
		if (AllTempData.sInstance.deceivedLock)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { "该设备已被锁定，无法发帖及回复，请更换！" });
			return;
		}
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		// Outside forum "2", a normal user whose userKind is "0" is sent to the ask tip instead of
		// posting.
		if (forumId != "2" && MyUserInfoManager.sInstance.userType == UserType.normal && MyUserInfoManager.sInstance.userKind == "0")
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_GoToAskTip);
			return;
		}
		if (AllTempData.sInstance.sendCardNeedWaitTime > 0)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { "上一个帖子还没捂热乎就又来了？先让我歇" + ToolScript.GetTimeFormat(AllTempData.sInstance.sendCardNeedWaitTime) + "的。" });
			return;
		}

		// Only the first request while no check is pending stores its arguments; the callback is
		// replaced even when a check is already pending.
		call = NewTopicCall;
		if (!waitSendCheck)
		{
			waitSendCheck = true;
			isSendCard = true;
			tempuid = uid;
			tempkind = kind;
			tempsubid = subid;
			tempsmImg = smImg;
			tempForumId = forumId;
			if (DefaultTitle != null)
			{ defaultTitle = DefaultTitle; }
			else
			{ defaultTitle = string.Empty; }
			GetServerDataControler.GDC.CloudSendCardInfo(gameObject);
		}
	}

	/// <summary>
	/// Waits one frame end before calling Java, then sends the stored post fields along with the
	/// device ID, reBackString, saved draft history and coin balance.
	/// </summary>
	private IEnumerator SendCard(string uid, string kind, string subid, string smImg, string fid, string defaultTitle)
	{
		yield return new WaitForEndOfFrame();

		Debug.LogWarning("UID" + uid + "       kind" + kind + "        subid" + subid + "         smImg" + smImg);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OpenNewTopic", kind, uid, subid, smImg, fid, AllTempData.sInstance.deviceId, AllTempData.sInstance.reBackString, AllTempData.sInstance.GetSendCardHistory(), MyUserInfoManager.sInstance.moneyNumber.ToString(), defaultTitle);
			}
		}
	}




	/// <summary>
	/// 发表回复接口
	/// </summary>
	/// <param name="uid">用户id</param>
	/// <param name="cardId">帖子id</param>
	/// <param name="cardAuth">帖子作者</param>
	/// <param name="floorId">为空是回复帖子，否则是回复楼</param>
	/// <param name="floorAuth"> 被回复用户的用户id</param>
	/// <param name="getRedPackage"> 包含红包金额'.'志工金额</param>
	public void OpenReply(string uid, string cardId, string cardAuth, string floorId, string floorAuth, string getRedPackage, WindowManager.CallBackIn NewTopicCall)
	{
		waitTime = 1;
		if (!canReply)
		{
			return;
		}
		if (AllTempData.sInstance.deceivedLock)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { "该设备已被锁定，无法发帖及回复，请更换！" });
			return;
		}
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		if (floorId == string.Empty)
		{
			if (AllTempData.sInstance.sendReplyNeedWaitTime < AllTempData.sInstance.sendReplyMaxTime)
			{
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { "距离上一个吐槽发布还没超过" + AllTempData.sInstance.sendReplyMaxTime + "秒诶！喝口水冷静一下再接着来。" });
				return;
			}
		}
		else
		{
			if ((System.DateTime.Now - AllTempData.sInstance.sendFloorLastTime).TotalSeconds < AllTempData.sInstance.sendReplyMaxTimeValueCopy)
			{
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { "距离上一个吐槽发布还没超过" + AllTempData.sInstance.sendReplyMaxTime + "秒诶！喝口水冷静一下再接着来。" });
				return;
			}
		}

		call = NewTopicCall;

		if (!waitSendCheck)
		{
			waitSendCheck = true;
			isSendCard = false;
			tempuid = uid;
			tempcardId = cardId;
			tempcardAuth = cardAuth;
			tempfloorId = floorId;
			tempfloorAuth = floorAuth;
			tempGetRedpackageNum = getRedPackage;

			GetServerDataControler.GDC.CloudSendCardInfo(gameObject);
		}
	}

	/// <summary>
	/// Picks reply kind 0 or 1 from whether floorId is empty, stores it in the public type field
	/// and passes it to the Java OpenReply method with the device ID and reBackString.
	/// </summary>
	private IEnumerator SendReply(string uid, string cardId, string cardAuth, string floorId, string floorAuth, string getRedpackage)
	{
		yield return new WaitForEndOfFrame();
		if (floorId == string.Empty)
		{
			type = 0;
		}
		else
		{
			type = 1;
		}
		Debug.LogWarning("发表的类型:" + type);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OpenReply", uid, cardId, cardAuth, floorId, floorAuth, type, AllTempData.sInstance.deviceId, AllTempData.sInstance.reBackString, getRedpackage);
			}
		}
	}




	/// <summary>
	/// Anlyticsevent的封装方法，接收参数（string）eventID 和 （string）eventValue
	/// </summary>
	/// <param name="eventID">Event ID.</param>
	/// <param name="eventValue">Event value.</param>
	public	void	AnalyticEvent(string eventID,string eventValue)
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("UmengEventLabel", eventID, eventValue);
			}
		}
	}

	/// <summary>
	/// 支付后的接口，传参为订单号
	/// </summary>
	/// <param name="orderID">Order I.</param>
	public void PayResult(string orderID)
	{
		GetServerDataControler.GDC.PayForResult(orderID);
	}

	public void WXPayResult(string orderID)
	{
		GetServerDataControler.GDC.PayForWXResult(orderID);
	}

	/// <summary>
	/// Expects two parts joined by '_', for example "A_B" gives A and B; with no underscore msg[1]
	/// throws IndexOutOfRangeException.
	/// </summary>
	public void IOSPayResult(string orderInfo)
	{
		string[] msg = orderInfo.Split('_');
		GetServerDataControler.GDC.IOSPayForResult(msg[0], msg[1]);
	}
	/// <summary>
	/// 注册ID
	/// </summary>
	/// <param name="umid">umm.</param>
	public void SetUmId(string umid)
	{
		umId = umid;
		AllTempData.sInstance.SaveData();
	}
	/// <summary>
	/// 获取ID
	/// </summary>
	/// <returns>The uminfo.</returns>
	public string getUmId()
	{
		// Returns the empty string instead of null when SetUmId was given null.
		Debug.LogWarning(umId);
		if (umId != null)
			return umId;
		return string.Empty;
	}
	/// <summary>
	/// 分享接口
	/// 平台参数0为微博，1为微信好友，2为微信朋友圈，3为QQ好友，4为QQ空间
	/// type：0为帖子，1为会员，2为活动
	/// id：帖子或会员id
	/// url：分享图片地址
	/// cardTitle：分享帖子标题
	/// writer：帖子作者ID
	/// </summary>
	public void Share(int Plat, string type, string id, string url, string cardTitle, string writer, WindowManager.CallBackIn shareCall)
	{
		StartCoroutine(testShareFile(Plat, type, id, url, cardTitle, writer, shareCall));
	}

	/// <summary>
	/// Builds the share content for the chosen platform, starts any image download, then polls
	/// shareFilePath every half second until ShowImageName or a fixed URL sets it. A value outside
	/// 0–4 sets nothing, so the poll would never end.
	/// </summary>
	private IEnumerator testShareFile(int Plat, string type, string id, string url, string cardTitle, string writer, WindowManager.CallBackIn shareCall)
	{
		Debug.LogWarning(type);
		Debug.LogWarning(id);
		Debug.Log(AllTempData.sInstance.downloadImageUrl + url);
		ShareContent content = new ShareContent();
		PlatformType[] platforms = new PlatformType[5] { PlatformType.SinaWeibo, PlatformType.WeChat, PlatformType.WeChatMoments, PlatformType.QQ, PlatformType.QZone };
		call = shareCall;
		shareFilePath = string.Empty;
		if (Plat == 0)
		{
			// An empty writer, or one equal to the first literal, is replaced by the second
			// literal before it goes into the Weibo @ mention.
			if (writer == "污托邦" || writer == string.Empty)
				writer = "污托邦新世界";
			// Link format is shareUrl + type + "/" + id + ":" + inviteCode. Example: type "s", id
			// "42", inviteCode "AB" gives shareUrl followed by "s/42:AB".
			content.SetText(cardTitle + AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode + "  @" + writer);
			content.SetShareType(2);

			// With no image URL a fixed remote image is used and shareFilePath is set to "0" at
			// once, so the wait loop exits without a download.
			if (url == string.Empty)
			{
				content.SetImageUrl("http://cdn.example/share/h5.jpg");
				shareFilePath = "0";
			}
			else if (type=="ac")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));
				content.SetText(cardTitle + AllTempData.sInstance.shareUrl + type + "/" + id + ":"+cardTitle+":" + MyUserInfoManager.sInstance.inviteCode + "  @污托邦新世界");
			}
			else if(type=="gc")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));
				content.SetText(cardTitle + AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode + "  @污托邦新世界");
			}
			else
			{
				StartCoroutine(ToolScript.DownLoadShareImage(AllTempData.sInstance.downloadImageUrl + url, type + id + ".jpg", ShowImageName));
			}
		}
		else if (Plat == 1)
		{
			// For WeChat both branches download a random share image, whatever the type, and the
			// post image url is not used.
			content.SetText(writer);
			if (type != "s")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));//分享的时候把图片下载到本地
			}
			else
			{ StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName)); }
			content.SetTitle(cardTitle);
			content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetSite("污托邦");
			content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetComment(writer);
			// Activity shares replace the title and text and insert cardTitle into every link;
			// crowdfunding shares use fixed title and text with the standard link.
			if(type=="ac")
			{
				content.SetTitle("污托邦新世界");
				content.SetComment("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetText("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			else if(type=="gc")
			{
				content.SetTitle("参与薇薇安游戏众筹,一起冒险");
				content.SetComment("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetText("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			content.SetShareType(4);
		}
		else if (Plat == 2)
		{
			content.SetText(writer);
			if (type != "s")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));//分享的时候把图片下载到本地
			}
			else
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));
			}
			content.SetTitle(cardTitle);
			content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetSite("污托邦");
			content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetComment(writer);
			if(type=="ac")
			{
				content.SetTitle("污托邦新世界");
				content.SetComment("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetText("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			else if(type=="gc")
			{
				content.SetTitle("参与薇薇安游戏众筹,一起冒险");
				content.SetComment("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetText("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			content.SetShareType(4);
		}
		else if (Plat == 3)
		{
			content.SetText(writer);
			// For QQ a type "s" share with an image URL downloads the post image, and every other
			// type downloads a random share image.
			if (url == string.Empty)
			{
				content.SetImageUrl("http://cdn.example/share/h5.jpg");
				shareFilePath = "0";
			}
			else if (type == "s")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(AllTempData.sInstance.downloadImageUrl + url, type + id + ".jpg", ShowImageName));
			}
			if (type != "s")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));//分享的时候把图片下载到本地
			}
			content.SetTitle(cardTitle);
			content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetSite("污托邦");
			content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetComment(writer);
			if(type=="ac")
			{
				content.SetTitle("污托邦新世界");
				content.SetComment("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetText("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			else if(type=="gc")
			{
				content.SetTitle("参与薇薇安游戏众筹,一起冒险");
				content.SetComment("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetText("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			content.SetShareType(4);
		}
		else if (Plat == 4)
		{
			content.SetText(writer);
			if (url == string.Empty)
			{
				content.SetImageUrl("http://cdn.example/share/h5.jpg");
				shareFilePath = "0";
			}
			else if (type == "s")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(AllTempData.sInstance.downloadImageUrl + url, type + id + ".jpg", ShowImageName));
			}
			if (type != "s")
			{
				StartCoroutine(ToolScript.DownLoadShareImage(ShareImageManager.GetRandomShareInfo(), type + id + ".jpg", ShowImageName));//分享的时候把图片下载到本地
			}
			content.SetTitle(cardTitle);
			content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetSite("污托邦");
			content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id + ":" + MyUserInfoManager.sInstance.inviteCode);
			content.SetComment(writer);
			if(type=="ac")
			{
				content.SetTitle("污托邦新世界");
				content.SetComment("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetText("我参与活动获得了"+writer+",邀请你一起来玩！");
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id+":"+cardTitle + ":" + MyUserInfoManager.sInstance.inviteCode);
				content.SetSite("污托邦");
			}
			else if(type=="gc")
			{
				content.SetTitle("参与薇薇安游戏众筹,一起冒险");
				content.SetComment("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				content.SetText("与薇薇安相遇相知，相亲相爱，一切尽在污托邦大冒险——《神之宝库》");
				// Unlike the other platforms, QQ zone crowdfunding links leave out the ":" and
				// invite code.
				content.SetTitleUrl(AllTempData.sInstance.shareUrl + type + "/" + id );
				content.SetSiteUrl(AllTempData.sInstance.shareUrl + type + "/" + id );
				content.SetUrl(AllTempData.sInstance.shareUrl + type + "/" + id );
				content.SetSite("污托邦");
			}
			content.SetShareType(4);
		}

		// shareFilePath was cleared at the start, so this waits for ShowImageName or the
		// fixed-image branch to fill it.
		while (string.IsNullOrEmpty(shareFilePath))
		{
			yield return new WaitForSeconds(0.5f);
		}
		switch (shareFilePath)
		{
			case "0":
				break;

			// A failed download shows the error tip and ends the coroutine without sharing.
			case "-1":
				WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
				yield break;

			default:
				content.SetImagePath(shareFilePath);
				break;
		}

		// Weibo opens the SDK's editor so the user can change the text; the other platforms share
		// directly.
		if (Plat == 0)
		{
			ssdk.ShowShareContentEditor(platforms[Plat], content);
		}
		else
		{
			ssdk.ShareContent(platforms[Plat], content);
		}
		Debug.Log("开启分享功能");
		yield return new WaitForEndOfFrame();

	}



	/// <summary>
	/// Shares a test-result message with a fixed image and needs no download, so it runs
	/// synchronously; plat 0 opens the Weibo editor and 1–4 share directly as in Share.
	/// </summary>
	public void AskShare(int plat, string url, string lv, WindowManager.CallBackIn shareCall)
	{
		ShareContent content = new ShareContent();
		PlatformType[] platforms = new PlatformType[5] { PlatformType.SinaWeibo, PlatformType.WeChat, PlatformType.WeChatMoments, PlatformType.QQ, PlatformType.QZone };
		call = shareCall;
		if (plat == 0)
		{
			content.SetText("经污托邦污力检测中心鉴定，我的污力级别达到了" + lv + "，快来挑战下吧！" + url);
			content.SetShareType(2);
			content.SetImageUrl("http://cdn.example/post/20170120/b78e7d1b69364c6bb9d618a8969f1ffc.png");
		}
		else
		{
			content.SetText("经污托邦污力检测中心鉴定，我的污力级别达到了" + lv + "，快来挑战下吧！" + url);
			content.SetTitle("污力测试");
			content.SetTitleUrl(url);
			content.SetSite("污托邦");
			content.SetSiteUrl(url);
			content.SetUrl(url);
			content.SetComment("经污托邦污力检测中心鉴定，我的污力级别达到了" + lv + "，快来挑战下吧！");
			content.SetImageUrl("http://cdn.example/post/20170120/b78e7d1b69364c6bb9d618a8969f1ffc.png");
			content.SetShareType(4);
		}

		if (plat == 0)
		{
			ssdk.ShowShareContentEditor(platforms[plat], content);
		}
		else
		{
			ssdk.ShareContent(platforms[plat], content);
		}
	}



	/// <summary>
	/// 分享图片下载完成后调用的方法
	/// </summary>
	/// <param name="name">图片路径</param>
	public void ShowImageName(string name)
	{
		// Completes the wait in testShareFile; the value is a local file path, or "-1" when the
		// download failed.
		shareFilePath = name;
	}
	/// <summary>
	/// 安卓内存不足时调用的方法
	/// </summary>
	public void MemoryWarning()
	{
	}
	/// <summary>
	/// anyly统计接口
	/// 调用接口：anyly
	/// 传参：渠道名
	/// </summary>
	/// <param name="channel">Channel.</param>
	public	void	UmengAny(string channel)
	{
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("UmengAnyly",channel);
			}
		}
		//来自TalkingData

		TalkingDataPlugin.SessionStarted("YOUR_TALKINGDATA_APP_ID", channel);
		ReYunTrack.Instance.Track_Init("YOUR_REYUN_APP_KEY", channel);
	}
	/// <summary>
	/// 统计渠道
	/// </summary>
	/// <param name="EventID">Event I.</param>
	/// <param name="EventValue">Event value.</param>
	public	void	UmengEventAnyly(string EventID,string EventValue)
	{
		AnalyticEvent(EventID, EventValue);
		TalkingDataPlugin.TrackEventWithLabel(EventID, EventValue);
		ReYunTrack.Instance.Track_SetEvent(EventID);
	}
	public void UmengReward(string channel)
	{
		AnalyticEvent("打赏", channel);
		TalkingDataPlugin.TrackEventWithLabel("打赏", channel);
		ReYunTrack.Instance.Track_SetEvent("打赏");
	}
	/// <summary>
	/// 众筹1统计
	/// </summary>
	/// <param name="channel">Channel.</param>
	public void UmengJoinCrow1(string channel)
	{
		AnalyticEvent("众筹1", channel);
		TalkingDataPlugin.TrackEventWithLabel("众筹1", channel);
		ReYunTrack.Instance.Track_SetEvent("众筹1");
	}
	/// <summary>
	/// 众筹2统计
	/// </summary>
	/// <param name="channel">Channel.</param>
	public void UmengJoinCrow2(string channel)
	{
		AnalyticEvent("众筹2", channel);
		TalkingDataPlugin.TrackEventWithLabel("众筹2", channel);
		ReYunTrack.Instance.Track_SetEvent("众筹2");
	}
	public void UmengSendCard()
	{
		AnalyticEvent("发帖", "发帖成功");
		TalkingDataPlugin.TrackEventWithLabel("发帖", "发帖成功");
		ReYunTrack.Instance.Track_SetEvent("发帖");
	}
	public void UmengSendFloor()
	{
		AnalyticEvent("回复", "回复成功");
		TalkingDataPlugin.TrackEventWithLabel("回复", "回复成功");
		ReYunTrack.Instance.Track_SetEvent("回复");
	}
	/// <summary>
	/// 分享增加平台统计
	/// </summary>
	/// <param name="targetId">Target I.</param>
	public	void	UmengShareCard(string targetId)
	{
		AnalyticEvent("分享", targetId);
		TalkingDataPlugin.TrackEventWithLabel("分享", targetId);
		ReYunTrack.Instance.Track_SetEvent("分享");
	}
	/// <summary>
	/// 发表回调
	/// </summary>
	/// <param name="msg">Msg.</param>
	public void RefreshCard(string msg)
	{
		// "0" means the post succeeded: the posting cooldown is restarted at its maximum and the
		// event is tracked. In every case user info is refreshed, the saved draft cleared and the
		// stored callback given msg.
		if (msg == "0")
		{
			AllTempData.sInstance.sendCardNeedWaitTime = AllTempData.sInstance.sendCardMaxTime;
			UmengSendCard();
		}
		GetServerDataControler.GDC.GetMyUserInfo(gameObject);
		DeleteSendCardInfo(string.Empty);
		call(msg);
	}

	public void GetMyUserInfoSuccess()
	{
	}

	public void GetMyUserInfoFail()
	{
	}
	/// <summary>
	/// 回复回调
	/// </summary>
	/// <param name="msg">Msg.</param>
	public void RefreshFloor(string msg)
	{
		// Any result other than "-1" counts as a successful reply for statistics; the callback
		// always gets msg.
		if (msg != "-1")
		{
			UmengSendFloor();
		}
		call(msg);
	}
	/// <summary>
	/// 保存图片回调
	/// </summary>
	/// <param name="msg">Msg.</param>
	public void SaveImgCallBack(string msg)
	{
		call(msg);
	}

	public void CopyTextCallBack(string state)
	{
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.copySuccess);
	}

	/// <summary>
	/// The saved text is later sent with the next post by SendCard through GetSendCardHistory;
	/// RefreshCard clears it.
	/// </summary>
	public void SaveSendCardInfo(string msg)
	{ AllTempData.sInstance.SetSendCardHistory(msg); }

	public void DeleteSendCardInfo(string msg)
	{ AllTempData.sInstance.SetSendCardHistory(string.Empty); }

	/// <summary>
	/// Only a success is shown to the user; failure and cancel are only printed, and the stored
	/// callback is not invoked from here.
	/// </summary>
	private void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		if (state == ResponseState.Success)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.shareSuccess);

			print("share result :");
			print(MiniJSON.jsonEncode(result));
		}
		else if (state == ResponseState.Fail)
		{
			print("fail! error code = " + result["error_code"] +
				"; error msg = " + result["error_msg"]);
		}
		else if (state == ResponseState.Cancel)
		{
			print("cancel !");
		}
	}

	private void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable Userdata)
	{
		if (state == ResponseState.Success)
		{
			// Re-enables client-app SSO after success, then requests user info for the platform
			// stored by Login, not the type reported here.
			ssdk.DisableSSO(false);
			print("**AUTH**" + Userdata);
			GetUserInfo(window, platform);
		}
		else if (state == ResponseState.Fail)
		{
			// Failure and cancel both tell the login window, if it has a LoginWindowController,
			// that login failed.
			if (window != null && window.GetComponent<LoginWindowController>() != null)
				window.GetComponent<LoginWindowController>().LoginFail();
		}
		else if (state == ResponseState.Cancel)
		{
			if (window != null && window.GetComponent<LoginWindowController>() != null)
				window.GetComponent<LoginWindowController>().LoginFail();
		}
	}
	/// <summary>
	/// Maps each platform's profile fields onto MyUserInfoManager and sets loginType "0" Weibo, "1"
	/// WeChat, "2" QQ. An avatar URL ending in ".gif" with more than four characters is swapped for
	/// a local placeholder path, for example "a.gif" is replaced while ".gif" is kept. Any other
	/// platform type changes nothing except the visitor flag.
	/// </summary>
	private void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
	{
		Debug.logger.logEnabled = true;
		if (state == ResponseState.Success)
		{
			AllTempData.sInstance.isVisitor = false;

			if (type == PlatformType.SinaWeibo)
			{
				MyUserInfoManager.sInstance.loginType = "0";
				MyUserInfoManager.sInstance.uuId = result["id"].ToString();
				MyUserInfoManager.sInstance.otherName = ToolScript.removeNonBmpUnicode(result["screen_name"].ToString());
				MyUserInfoManager.sInstance.sex = result["gender"].ToString();
				string urlString = result["avatar_large"].ToString();
				if (urlString.Length > 4 && urlString.Substring(urlString.Length - 4, 4) == ".gif")
					urlString = "head/loading_gif.jpg";
				MyUserInfoManager.sInstance.headUrl = urlString;

			}
			else if (type == PlatformType.WeChat)
			{
				MyUserInfoManager.sInstance.loginType = "1";
				MyUserInfoManager.sInstance.otherName = ToolScript.removeNonBmpUnicode(result["nickname"].ToString());
				MyUserInfoManager.sInstance.uuId = result["openid"].ToString();
				// WeChat sends sex as "1" or "2", mapped to "m" and "f"; any other value becomes
				// "n". Weibo's gender is stored unchanged.
				if (result["sex"].ToString() == "1")
				{
					MyUserInfoManager.sInstance.sex = "m";
				}
				else if (result["sex"].ToString() == "2")
				{
					MyUserInfoManager.sInstance.sex = "f";
				}
				else
					MyUserInfoManager.sInstance.sex = "n";
				string urlString = result["headimgurl"].ToString();
				if (urlString.Length > 4 && urlString.Substring(urlString.Length - 4, 4) == ".gif")
					urlString = "head/loading_gif.jpg";
				MyUserInfoManager.sInstance.headUrl = urlString;
			}
			else if (type == PlatformType.QQ)
			{
				if (result["gender"].ToString() == "男")
				{
					MyUserInfoManager.sInstance.sex = "m";
				}
				else if (result["gender"].ToString() == "女")
				{ MyUserInfoManager.sInstance.sex = "f"; }
				else
				{ MyUserInfoManager.sInstance.sex = "n"; }
				MyUserInfoManager.sInstance.loginType = "2";
				print(gameObject.name);
				MyUserInfoManager.sInstance.otherName = ToolScript.removeNonBmpUnicode(result["nickname"].ToString());
				// QQ's user id comes from the stored authorization info, not from the profile
				// result.
				MyUserInfoManager.sInstance.uuId = ssdk.GetAuthInfo(type)["userID"].ToString();
				string urlString = result["figureurl_qq_2"].ToString();
				if (urlString.Length > 4 && urlString.Substring(urlString.Length - 4, 4) == ".gif")
					urlString = "head/loading_gif.jpg";
			
				MyUserInfoManager.sInstance.headUrl = urlString;

			}
			if (!string.IsNullOrEmpty(MyUserInfoManager.sInstance.headUrl))
				AllTempData.sInstance.userWebUrlHistory = MyUserInfoManager.sInstance.headUrl;

			// Registers and logs in the same id with ReYun on every successful login, then tells
			// the login window.
			ReYunTrack.Instance.Track_Register(MyUserInfoManager.sInstance.uuId);
			ReYunTrack.Instance.Track_Login(MyUserInfoManager.sInstance.uuId);
			if (window != null && window.GetComponent<LoginWindowController>() != null)
				window.GetComponent<LoginWindowController>().GetLoginSuccess();
			
		}
		else if (state == ResponseState.Fail)
		{
			if (window != null && window.GetComponent<LoginWindowController>() != null)
				window.GetComponent<LoginWindowController>().LoginFail();
		}
		else if (state == ResponseState.Cancel)
		{
			if (window != null && window.GetComponent<LoginWindowController>() != null)
				window.GetComponent<LoginWindowController>().LoginFail();
		}
	}

	/// <summary>
	/// 发表前的禁言检测
	/// </summary>
	public void NoTalk(string info)
	{
		// Shows the server's reason and clears the pending flag without sending anything, so the
		// stored arguments are simply replaced by the next request.
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, new List<string>() { info });
		waitSendCheck = false;
	}
	/// <summary>
	/// 发表前通过禁言检测
	/// </summary>
	public void CanTalk()
	{
		// Clears the pending flag first so a new request can start, then sends the post or the
		// reply using the arguments stored by the last accepted request.
		waitSendCheck = false;
		if (isSendCard)
		{
            StartCoroutine(SendCard(tempuid, tempkind, tempsubid, tempsmImg, tempForumId, defaultTitle));
		}
		else
		{
            StartCoroutine(SendReply(tempuid, tempcardId, tempcardAuth, tempfloorId, tempfloorAuth, tempGetRedpackageNum));
		}
	}



}
