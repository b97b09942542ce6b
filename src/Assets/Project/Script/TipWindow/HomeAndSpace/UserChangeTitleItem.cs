/*
 * A list row for one title. SetTitleInfo maps ids "0", "1" and "2" to fixed sprite names and uses
 * any other id as the sprite name itself, then shows the description text.
 */
using UnityEngine;

public class UserChangeTitleItem : MonoBehaviour {
	public UISprite TitleSprite;
	public UILabel TitleDescription;
	public GameObject BtnUse;
	public UISprite isChoose;
	private ChangeUserBaseInfoKindInfo minfo;

	public void SetTitleInfo(ChangeUserBaseInfoKindInfo info){
		minfo = info;
		
		switch(info.id)
		{
			case "0":
				TitleSprite.spriteName = "icon_mass";
				break;
			case "1":
				TitleSprite.spriteName = "icon_noviciate";
				break;
			case "2":
				TitleSprite.spriteName = "2";
				break;
			default:
			TitleSprite.spriteName = info.id;
			break;
		}
		TitleSprite.MakePixelPerfect ();
		
		TitleDescription.text = info.info;
	}
	
	public string GetTitleName ()
	{
		
		// Relies on SetTitleInfo having run first, since that is the only place minfo is set.
		return minfo.id;
	}
}
