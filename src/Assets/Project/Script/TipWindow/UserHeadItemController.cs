/*
 * A user row that shows the head image, optional frame, name, a user-type badge, the level and an
 * optional extra line in goldInfo, filled from several different user data types. There are two
 * layouts. SetInfo(UserBaseInfo) and SetInfo(sampleUser) use flagRight/lvRight and hide flag.
 * SetInfoNew, SetInfoAndTime and SetInfo(AuthorUserInfo) use flag/lv, hide flagRight and may
 * re-anchor goldInfo. userId always records the shown user; the sampleUser overload does not
 * change tempUserBaseInfo.
 */
using UnityEngine;

public class UserHeadItemController : MonoBehaviour {

	/// <summary>
	/// 用户头像
	/// </summary>
	public UITexture headImage;
	/// <summary>
	/// 框
	/// </summary>
	public UITexture frameTexture;
	/// <summary>
	/// 用户名
	/// </summary>
	public UILabel name;
	/// <summary>
	/// 用户等级
	/// </summary>
	public UILabel lv;
	/// <summary>
	/// 普通用户标识
	/// </summary>
	public GameObject flag;
	/// <summary>
	/// kol 官方用户 标识
	/// </summary>
	public GameObject flagRight;
	/// <summary>
	/// 右侧用户等级
	/// </summary>
	public UILabel lvRight;

	public UILabel goldInfo;
	public UIAnchor goldAnchor;
	/// <summary>
	/// SetInfoAndTime compares this value's uuId to decide whether the row already shows the same
	/// user.
	/// </summary>
	public AuthorUserInfo tempUserBaseInfo;

	[HideInInspector]
	public string userId = string.Empty;
	/// <summary>
	/// 设置UserBaseInfo 数据填充item
	/// </summary>
	/// <param name="temp">Temp.</param>
	public void SetInfo(UserBaseInfo temp,string gold=null){
		tempUserBaseInfo = Factory.CreateAuthorInfo (temp);
		userId = temp.uuId;
		ToolScript.AddTextureToDownloadList(headImage,temp,DownloadImageType.HeadImage);

		// The frame download is queued only when a config entry exists; otherwise frameTexture is
		// left as an earlier fill set it.
		ChangeUserBaseInfoHeadInfo headCador= ChangeUserBaseInfoManager.GetConfigFrame( temp.outFrameId);
		if (headCador!=null) {
			ToolScript.AddTextureToDownloadList(this.frameTexture,headCador.url,DownloadImageType.frame,false);
		}
	
		name.text = temp.otherName;
		ToolScript.ActiveObj (flagRight);
		UISprite flagSprite = flagRight.GetComponent<UISprite> ();
		flagSprite.spriteName = ToolScript.GetUserTypeSpriteName (temp.userType,temp.userKind);
		flagSprite.MakePixelPerfect ();
		// For kol users the level is written to both lv and lvRight, but only lvRight's visibility
		// is changed here. Official and all other types take the same path and hide lvRight.
		if (temp.userType == UserType.kol) {
			ToolScript.ActiveObj (lvRight.gameObject);
			lv.text = temp.lv;
			lvRight.text = temp.lv;
		} else if (temp.userType == UserType.official) {
			ToolScript.DisActiveObj (lvRight.gameObject);
		} else {
			ToolScript.DisActiveObj (lvRight.gameObject);
		}

		// A null gold value hides the line; for example, gold "5" shows the reward text with 5
		// inserted between the fixed words.
		if (gold != null) {
			ToolScript.ActiveObj (goldInfo.gameObject);
			goldInfo.text = "赏赐 "+gold +" 金";
		} else {
			ToolScript.DisActiveObj (goldInfo.gameObject);
		}

		ToolScript.DisActiveObj (flag);
	}
	/// <summary>
	/// 设置UserBaseInfo 数据填充item
	/// </summary>
	/// <param name="temp">Temp.</param>
	public void SetInfoNew(UserBaseInfo temp,string gold)
	{
		tempUserBaseInfo = Factory.CreateAuthorInfo(temp);
		userId = temp.uuId;
		ToolScript.AddTextureToDownloadList(headImage,temp,DownloadImageType.HeadImage);

		ChangeUserBaseInfoHeadInfo headCador= ChangeUserBaseInfoManager.GetConfigFrame( temp.outFrameId);
		if (headCador!=null) {
			ToolScript.AddTextureToDownloadList(this.frameTexture,headCador.url,DownloadImageType.frame,false);
		}
		
		name.text = temp.otherName;
		ToolScript.ActiveObj (flag);
		UISprite flagSprite = this.flag.GetComponent<UISprite> ();
		flagSprite.spriteName = ToolScript.GetUserTypeSpriteName (temp.userType,temp.userKind);
		flagSprite.MakePixelPerfect ();
		if (temp.userType == UserType.kol) {
			ToolScript.ActiveObj (this.lv.gameObject);
			this.lv.text = temp.lv;
			// Anchors goldInfo 10 px to the right of lv's first child so the extra line follows
			// the level. Official users keep whatever anchor an earlier fill set.
			this.goldAnchor.container = this.lv.transform.GetChild(0).gameObject;
			this.goldAnchor.pixelOffset = new Vector2(10f,0f);
		} else if (temp.userType == UserType.official) {
			ToolScript.DisActiveObj (this.lv.gameObject);
		} else {
			ToolScript.DisActiveObj (this.lv.gameObject);
			this.goldAnchor.container = this.flag;
			this.goldAnchor.pixelOffset = new Vector2(10f,0f);
		}
		
		if (gold != null) {
			ToolScript.ActiveObj (goldInfo.gameObject);
			this.goldInfo.text = "赏赐 "+gold +" 金";
		} else {
			ToolScript.DisActiveObj (goldInfo.gameObject);
		}
		
		ToolScript.DisActiveObj (flagRight);
	}
	/// <summary>
	/// 设置UserBaseInfo 数据填充item
	/// </summary>
	/// <param name="temp">Temp.</param>
	public void SetInfoAndTime(UserBaseInfo temp,string time)
	{
		// When the row already shows this uuId, only the time line below is refreshed, so a reused
		// row does not re-queue its image downloads.
		if (this.tempUserBaseInfo == null || this.tempUserBaseInfo.uuId != temp.uuId) {
			this.tempUserBaseInfo = Factory.CreateAuthorInfo (temp);
			this.userId = temp.uuId;
			ToolScript.AddTextureToDownloadList (headImage, temp, DownloadImageType.HeadImage);

			ChangeUserBaseInfoHeadInfo headCador = ChangeUserBaseInfoManager.GetConfigFrame (temp.outFrameId);
			if (headCador != null) {
				ToolScript.AddTextureToDownloadList (this.frameTexture, headCador.url, DownloadImageType.frame, false);
			}

			name.text = temp.otherName;
			ToolScript.ActiveObj (flag);
			UISprite flagSprite = this.flag.GetComponent<UISprite> ();
			flagSprite.spriteName = ToolScript.GetUserTypeSpriteName (temp.userType, temp.userKind);
			flagSprite.MakePixelPerfect ();
			if (temp.userType == UserType.kol) {
				ToolScript.ActiveObj (this.lv.gameObject);
				this.lv.text = temp.lv;
				this.goldAnchor.container = this.lv.transform.GetChild (0).gameObject;
				this.goldAnchor.pixelOffset = new Vector2 (10f, 0f);
			} else if (temp.userType == UserType.official) {
				ToolScript.DisActiveObj (this.lv.gameObject);
			} else {
				ToolScript.DisActiveObj (this.lv.gameObject);
				this.goldAnchor.container = this.flag;
				this.goldAnchor.pixelOffset = new Vector2 (10f, 0f);
			}
		
			ToolScript.DisActiveObj (flagRight);
		}

		// The time string is shown exactly as given; null hides the line.
		if (time != null) {
			ToolScript.ActiveObj (goldInfo.gameObject);
			this.goldInfo.text = time;
		} else {
			ToolScript.DisActiveObj (goldInfo.gameObject);
		}

	}
	
	public void SetInfo(AuthorUserInfo temp){
		tempUserBaseInfo = temp;
		userId = temp.uuId;
		ToolScript.AddTextureToDownloadList(headImage,temp,DownloadImageType.HeadImage);
		
		ChangeUserBaseInfoHeadInfo headCador= ChangeUserBaseInfoManager.GetConfigFrame( temp.outFrameId);
		if (headCador!=null) {
			ToolScript.AddTextureToDownloadList(this.frameTexture,headCador.url,DownloadImageType.frame,false);
		}
		
		name.text = temp.otherName;
		ToolScript.ActiveObj (flag);
		UISprite flagSprite = this.flag.GetComponent<UISprite> ();
		flagSprite.spriteName = ToolScript.GetUserTypeSpriteName (temp.userType,temp.userKind);
		flagSprite.MakePixelPerfect ();
		if (temp.userType == UserType.kol) {
			ToolScript.ActiveObj (this.lv.gameObject);
			this.lv.text = temp.lv;
			// Unlike SetInfoNew, a non-kol, non-official user here leaves goldAnchor unchanged,
			// because goldInfo is hidden below in every case.
			this.goldAnchor.container = this.lv.transform.GetChild(0).gameObject;
			this.goldAnchor.pixelOffset = new Vector2(10f,0f);
		} else if (temp.userType == UserType.official) {
			ToolScript.DisActiveObj (this.lv.gameObject);
		} else {
			ToolScript.DisActiveObj (this.lv.gameObject);
		}
		
		ToolScript.DisActiveObj (goldInfo.gameObject);
		
		ToolScript.DisActiveObj (flagRight);
	}
	
	public void SetInfo(CrowdfundingInfoClass.sampleUser temp,string gold=null){
		userId = temp.uuid;
		// The head image is requested by uuid, URL and version, because this data type is not
		// passed whole as in the other overloads.
		ToolScript.AddTextureToDownloadList(headImage,temp.uuid,temp.headUrl,temp.headVersion,DownloadImageType.HeadImage);
		name.text = temp.name;

		if (gold != null) {
			ToolScript.ActiveObj (goldInfo.gameObject);
			goldInfo.text = "赏赐 "+gold +" 金";
		} else {
			ToolScript.DisActiveObj (goldInfo.gameObject);
		}

		ToolScript.ActiveObj (flagRight);
		UISprite flagSprite = flagRight.GetComponent<UISprite> ();
		flagSprite.spriteName = ToolScript.GetUserTypeSpriteName (temp.uTy,temp.userKind);
		flagSprite.MakePixelPerfect ();
		if (temp.uTy == UserType.kol) {
			ToolScript.ActiveObj (lvRight.gameObject);
			lv.text = temp.lv;
			lvRight.text = temp.lv;
		} else if (temp.uTy == UserType.official) {
			ToolScript.DisActiveObj (lvRight.gameObject);
		} else {
			ToolScript.DisActiveObj (lvRight.gameObject);
		}

	
		ToolScript.DisActiveObj (flag);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
