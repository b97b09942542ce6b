/*
 * Fills a user's home-page header and runs its follow button. SetWriterHeadInit stores the user id
 * and follow state, queues the picture downloads and ends with RefreshCareState, which shows at
 * most one of the three buttons. A click sends a follow or unfollow request and ignores further
 * clicks until CareOrCancelSuccess or CareOrCancelFail clears the lock.
 */
using UnityEngine;

// The head of a user's home page (HomePageWindow.HeadItem): head picture and frame, cover picture, name,
// follow and fans numbers, level, and the follow button (careState: 0 following, 1 each other, 2 not following).
public class HomePageHeadInit : MonoBehaviour
{
	public UITexture headTexture;
	public UITexture frameTexture;
	public UITexture mainBackground;
	public UILabel nameLabel;
	public UILabel careNumberLabel;
	public UILabel fansNumberLabel;
	public UILabel lvLabel;
	public GameObject followButton;	//关注
	public GameObject overButton;	//已关注
	public GameObject eachButton;	//互相关注

	private string userId = string.Empty;
	private string careState = "2";
	private bool sendFollow;
	/// <summary>
	/// Set on click and cleared only by the success or fail callback, so clicks stay ignored until
	/// one of them runs.
	/// </summary>
	private bool sendLock;

	void Start()
	{
		UIEventListener.Get(followButton).onClick = OnClickCare;
		UIEventListener.Get(overButton).onClick = OnClickCare;
		UIEventListener.Get(eachButton).onClick = OnClickCare;
	}

	public void SetWriterHeadInit(bool isAuthor, string careState, string headUrl, string name, string mainImage, int careNumber, int fansNumber,
		string lv, string uuId, string headVersion, string animationHeadId, string outFrameId)
	{
		userId = uuId;
		this.careState = careState;
		nameLabel.text = name;
		careNumberLabel.text = ToolScript.FormatNumber(careNumber);
		fansNumberLabel.text = ToolScript.FormatNumber(fansNumber);
		// Non-authors, or a null lv, leave lvLabel with whatever text it already had.
		if (isAuthor && lv != null)
		{
			lvLabel.text = lv;
		}
		ToolScript.AddTextureToDownloadList(mainBackground, mainImage, DownloadImageType.Thumbnail);

		//头像：动态头像优先
		ChangeUserBaseInfoHeadInfo animationHead = ChangeUserBaseInfoManager.GetConfigAnimationHead(animationHeadId);
		// A configured animated head wins; otherwise the static head is fetched by user id, url
		// and version.
		if (animationHead != null)
		{
			ToolScript.AddTextureToDownloadList(headTexture.gameObject.GetComponent<AnimationHeadController>(), animationHead, string.Empty);
		}
		else
		{
			ToolScript.AddTextureToDownloadList(headTexture, uuId, headUrl, headVersion, DownloadImageType.HeadImage);
		}

		//头像框
		ChangeUserBaseInfoHeadInfo frame = ChangeUserBaseInfoManager.GetConfigFrame(outFrameId);
		if (frame != null)
		{
			ToolScript.AddTextureToDownloadList(frameTexture, frame.url, DownloadImageType.frame);
			ToolScript.ActiveObj(frameTexture.gameObject);
		}
		else
		{
			ToolScript.DisActiveObj(frameTexture.gameObject);
		}

		RefreshCareState();
	}

	private void RefreshCareState()
	{
		// No button shows on the user's own page, nor for a state other than "0", "1" or "2".
		bool mine = userId == MyUserInfoManager.sInstance.uuId;
		followButton.SetActive(!mine && careState == "2");
		overButton.SetActive(!mine && careState == "0");
		eachButton.SetActive(!mine && careState == "1");
	}

	private void OnClickCare(GameObject go)
	{
		if (AllTempData.sInstance.isVisitor)
		{
			WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
			return;
		}
		if (sendLock || string.IsNullOrEmpty(userId))
		{
			return;
		}
		sendLock = true;
		// Only state "2" follows (sends "0"); "0" or "1" unfollows (sends "1").
		sendFollow = careState == "2";
		GetServerDataControler.GDC.FollowOrNot(gameObject, sendFollow ? "0" : "1", userId);
	}

	public void CareOrCancelSuccess()
	{
		sendLock = false;
		// The cached server state wins; otherwise it falls back to "0" after a follow and "2"
		// after an unfollow.
		if (OtherUserInfoManager.sInstance.tempUserInfo.ContainsKey(userId))
		{
			careState = OtherUserInfoManager.sInstance.tempUserInfo[userId].careState;
		}
		else
		{
			careState = sendFollow ? "0" : "2";
		}
		RefreshCareState();
	}

	public void CareOrCancelFail()
	{
		sendLock = false;
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
	}
}
