/*
 * Reads the input box, then calls the image upload with empty arguments. The callback ignores the
 * returned url.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReplyItem : MonoBehaviour
{
	public UIInput inputBox;

	private List<UITexture> textures;

	public void SendReply()
	{
		string value = inputBox.value;
		Texture tex = Resources.Load<Texture>("Texture/ImageFile/error");
		ToolScript.UpLoadImage(string.Empty, string.Empty, UpLoadCallBack);
	}

	public void UpLoadCallBack(string url)
	{
	}
}
