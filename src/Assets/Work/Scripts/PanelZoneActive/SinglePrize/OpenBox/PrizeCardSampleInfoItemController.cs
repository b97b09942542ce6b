/*
 * Fills one card item in the prize list from a PrizeInfo: background height, prize name, author
 * head, name, release time, title, text, image thumbnails and like, speak and share counts. Clicks
 * on the card or its author pass the stored card to the two callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrizeCardSampleInfoItemController : MonoBehaviour {

    public delegate void CallBack(CardSampleInfoClass info);

    public UITexture backgroundTexture;
    public UILabel prizeName;

    public UITexture head;
    public UILabel name;
    public UILabel lv;
    public UISprite flag;
    public UILabel releaseTime;
    public UISprite icon;
    public UILabel title;
    public UILabel info;

    public GameObject imageParent;
    public List<UITexture> imageList;
    public UILabel imageCountLabel;

    public UILabel likeNumber;
    public UILabel readNumberNumber;
    public UILabel shareNumber;

    /// <summary>
    /// Set by the owner of the item; OnClickUser and OnClickCard invoke them with the card from the
    /// last SetInfo.
    /// </summary>
    public CallBack userCallBack;
    public CallBack cardCallBack;

    [HideInInspector]
    public string id = string.Empty;

    /// <summary>
    /// Kept so the click handlers can pass the card that was last shown.
    /// </summary>
    private PrizeInfo tempData;

	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}
    public void SetInfo(PrizeInfo data)
    {
        // With null data the item keeps whatever it showed before.
        if (data!=null)
        {
            tempData = data;
             
            id = data.card.id;
            // Background height follows the card's widget size plus 30.
            backgroundTexture.height = data.card.WidgetSize + 30;
            prizeName.text = data.prizeName;

            ToolScript.AddTextureToDownloadList(head, data.card.userId, data.card.userHead, data.card.userHeadVersion, DownloadImageType.HeadImage, null);
            name.text = data.card.userName;
            releaseTime.text = ToolScript.GetSubNowTimeFormat(data.card.releasedTime, true, 1);
            title.text = data.card.title;
            info.text = data.card.text;

            // The flag and level are shown only for kol users and are hidden for every other user
            // type.
            if (data.card.userType == UserType.kol)
            {
                lv.text = data.card.userLv;
                List<GameObject> tempList = new List<GameObject>();
                tempList.Add(flag.gameObject);
                tempList.Add(lv.gameObject);
                tempList.ActiveObj();
            }
            else {
                List<GameObject> tempList = new List<GameObject>();
                tempList.Add(flag.gameObject);
                tempList.Add(lv.gameObject);
                tempList.DisActiveObj();
            }

            // The count label appears only for more than 3 images. Thumbnails fill slots up to the
            // slot count, and unused slots are hidden. For example, 5 images with 3 slots shows 3
            // thumbnails and a label with 5.
            if (data.card.imageList.Count>0)
            {
                imageParent.ActiveObj();

                if (data.card.imageList.Count>3)
                {
                    imageCountLabel.text = "共" + data.card.imageList.Count.ToString() + "张";
                    imageCountLabel.gameObject.ActiveObj();
                }
                else {
                    imageCountLabel.gameObject.DisActiveObj();
                }

                for (int i = 0, count = imageList.Count; i < count; i++)
                {
                    if (i<data.card.imageList.Count)
                    {
                        imageList[i].gameObject.ActiveObj();
                        ToolScript.AddTextureToDownloadList(imageList[i], data.card.imageList[i], DownloadImageType.Thumbnail, false, null, null);
                    }
                    else {
                        imageList[i].gameObject.DisActiveObj();
                    }
                }
            }
            else {
                imageParent.DisActiveObj();
            }

            likeNumber.text = ToolScript.GetSampleNumber(data.card.likeNumber, false);
            // The read label is filled from speakNumber.
            readNumberNumber.text = ToolScript.GetSampleNumber(data.card.speakNumber, false);
            shareNumber.text = ToolScript.GetSampleNumber(data.card.shareNumber, false);
        }
    }

    public void OnClickCard()
    {
        cardCallBack(tempData.card);
    }

    public void OnClickUser()
    {
        userCallBack(tempData.card);
    }
}
