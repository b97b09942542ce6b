/*
 * Shows one tier the user has supported. It grows its own background texture to make room for an
 * optional image below the detail text.
 */
using UnityEngine;

public class GameCrowMyJoinItem : MonoBehaviour
{
    public UILabel LabelTitle;
    public UILabel LabelDetail;
    public UITexture specialTexture;

    /// <summary>
    /// 设置内容
    /// </summary>
    public void SetItemInfo(GameCrowBaseInfoClass.preLvInfo info)
    {
        LabelTitle.text = info.num + "咸钱支持";
        LabelDetail.text = info.PreInfo;
        specialTexture.gameObject.SetActive(false);
        if (string.IsNullOrEmpty(info.url) == false)
        {
            // The background height is added to, not set, so each call grows it. A url adds
            // info.h, and every call adds 10 more.
            gameObject.GetComponent<UITexture>().height += (int)info.h;
            // The image is placed 58 plus the detail label's height below the item's origin.
            specialTexture.transform.localPosition = new Vector3(0, -58 - LabelDetail.height, 0);

            specialTexture.height = (int)info.h;
            specialTexture.gameObject.SetActive(true);
            ToolScript.AddTextureToDownloadList(specialTexture, info.url);
        }

        gameObject.GetComponent<UITexture>().height += 10;
    }
}
