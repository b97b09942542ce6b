/*
 * Reads a post title and body from two NGUI inputs and logs them. It then shows an error texture
 * from Resources and starts an image upload whose callback does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BBSPostWindowController : MonoBehaviour {

	public UIInput inputTitle;
	public UIInput inputDetails;
	private List<UITexture> BBStextures;

	void Start () {
	
	}

	public UITexture image;



	public void PostBBS()
	{
		string title = inputTitle.value;
		string details = inputDetails.value;
		Debug.Log (title);
		Debug.Log (details);
		//标题和详情是NGUI组件 
		BBStextures = new List<UITexture>();

		Texture tex = Resources.Load<Texture>("Texture/ImageFile/error");
		image.mainTexture = tex;
		ToolScript.UpLoadImage(string.Empty,string.Empty,UpLoadCallBack);
		Debug.LogWarning ("开始上传帖子信息");
	}
	public void UpLoadCallBack(string url)
	{
	}
}
