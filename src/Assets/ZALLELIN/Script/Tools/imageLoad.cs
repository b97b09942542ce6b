/*
 * Shows or hides this object and, when shown, starts loading a URL into its UITexture, remembering
 * the last URL for GetUrl.
 */
using UnityEngine;
/// <summary>
/// 图片加载控制
/// </summary>
public class imageLoad : MonoBehaviour {

    //ui控件图片
    private UITexture tex;

    private string tempUrl;
    void Start () {
        tex = this.GetComponent<UITexture>();
	}

    void Update () {
	
	}


    public void SetInfo(bool enable,string url)
    {
        if (enable)
        {
            ToolScript.ActiveObj(this.gameObject);

            // SetInfo may run before Start, so the texture is looked up here when needed.
            if (tex == null)
            {
                tex = this.GetComponent<UITexture>();
            }
            // Repeating the same URL does not queue another download.
            if (tex != null && tempUrl != url)
            {
                tempUrl = url;
                ToolScript.AddTextureToDownloadList(tex, url);
            }

        }
        else
        {
            ToolScript.DisActiveObj(this.gameObject);
        }
    }

    public string GetUrl()
    {
        return tempUrl;
    }
}
