/*
 * A selectable head-image or frame option cell: each setup method stores the passed info for
 * Getinfo, shows its name, queues an image download and hides the price row unless prices are
 * requested. The dynamic and frame variants also rename the GameObject to the item id.
 * PlayMultiples re-queues the animation from the stored info, so a setup method must run first.
 */
using UnityEngine;

public class UserInfoHeadImg : MonoBehaviour {

	private ChangeUserBaseInfoHeadInfo minfo;
	public UITexture frame;
	public UITexture headImg;
	public UILabel ImgName;

	public GameObject priceItem;
	public UILabel coinPrice;
	public UILabel wudianPrice;
	public GameObject background;

	public void SetHeadImgInfo(ChangeUserBaseInfoHeadInfo info){
		minfo = info;
		priceItem.SetActive(false);
		// Both the price row and the background start hidden for a plain head image, and the
		// GameObject keeps its name.
		background.SetActive(false);
		ImgName.text = info.name;
		ToolScript.AddTextureToDownloadList(headImg,info.url,DownloadImageType.headBase,false);
		headImg.height = 150;
		headImg.width = 150;
	}
	//设置动态图片
	public void SetDynamicImage(ChangeUserBaseInfoHeadInfo info, bool isShowPrice = false){
		minfo = info;
		ImgName.text = info.name;
		Extend.SetPositionY(ImgName.transform, -80f);
		headImg.height = 150;
		headImg.width = 150;
		ToolScript.AddTextureToDownloadList(headImg.gameObject.GetComponent<AnimationHeadController>(),info,string.Empty,true);
		headImg.gameObject.GetComponent<AnimationHeadController>().PlaySingle();

		priceItem.SetActive(false);
		name = minfo.id;
		// With prices shown the name label sits at -70 instead of the default -80.
		if(isShowPrice){
			priceItem.SetActive(true);
			Extend.SetPositionY(ImgName.transform, -70f);
			// The NGUI color tag appends a dark-gray slash after the coin price.
			coinPrice.text = info.needMoney.ToString() + "[292929]/[-]";
			wudianPrice.text = info.needTicket.ToString();
		}
	}
	//设置相框
	public void SetOutFrameInfo(ChangeUserBaseInfoHeadInfo info, bool isShowPrice = false){
		minfo = info;
		background.GetComponent<UISprite>().spriteName = "grxx_txk_bg";
		ImgName.text = info.name;
		Extend.SetPositionY(ImgName.transform, -80f);
		headImg.height = 150;
		headImg.width = 150;
		// The download targets the frame texture, while headImg is still resized to 150 by 150.
		ToolScript.AddTextureToDownloadList(frame,info.url,DownloadImageType.frame,false);

		priceItem.SetActive(false);
		name = minfo.id;
		if(isShowPrice){
			Extend.SetPositionY(ImgName.transform, -70f);
			priceItem.SetActive(true);
			coinPrice.text = info.needMoney.ToString() + "[292929]/[-]";
			wudianPrice.text = info.needTicket.ToString();
		}
	}

	public ChangeUserBaseInfoHeadInfo Getinfo(){
		return minfo;
	}

	public void PlayMultiples(){
		ToolScript.AddTextureToDownloadList(headImg.gameObject.GetComponent<AnimationHeadController>(),minfo);
	}
}
