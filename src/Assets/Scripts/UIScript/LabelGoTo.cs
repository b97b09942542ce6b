/*
 * Turns a click on a link inside an NGUI label into in-app navigation. The link under the last
 * touch position is read as "code_payload". The first underscore-separated token picks the action,
 * and everything after it is the payload, rejoined if it contained underscores. Most codes store
 * the payload as an id on a shared manager singleton (card, story, chapter, user or activity).
 * They then ask WindowManager to switch to the screen that reads that id, so the store has to
 * happen before ChangeState.
 */
using UnityEngine;

public class LabelGoTo : MonoBehaviour 
{	
    /// <summary>
    /// Called through NGUI's click message on this object; UICamera.lastWorldPosition is the world
    /// point of that click, which decides which link in the label was hit.
    /// </summary>
    void OnClick()
    {
        UILabel label = GetComponent<UILabel>();
        if (label != null)
        {
            string url = label.GetUrlAtPosition(UICamera.lastWorldPosition);
            Debug.LogWarning(url);
            if (!string.IsNullOrEmpty(url))
            {
                // Split breaks at every underscore, so payloads containing underscores are
                // stitched back together below; for "1_ab_cd", info becomes {"1","ab","cd"} and
                // the loop turns info[1] into "ab_cd".
                string[] info = url.Split('_');
                if (info.Length >= 3)
                {
                    for (int i = 2; i < info.Length; i++)
                    {
                        info[1] += "_" + info[i];
                    }
                }
                if (!string.IsNullOrEmpty(info[0]))
                {
                    switch (info[0])
                    {
                        // Code 0 passes the payload on as an address to open.
                        case "0":
                            ToolScript.OpenURL(info[1]);
                            break;
                        // Codes 1, 3, 7 and 8 share one pattern: a card stub carrying only the id
                        // is put in tempSampleCard for the target screen, and nothing happens when
                        // the id is empty.
                        case "1":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                CardSampleInfoClass card = new CardSampleInfoClass();
                                card.sId = info[1];
                                CardDetailInfoManager.sInstance.tempSampleCard = card;
                                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_CardShow, true);
                            }
                            break;
                        // Code 2 still switches to the story reader when the id is empty, leaving
                        // the previous chapter id in place.
                        case "2":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                CardDetailInfoManager.sInstance.NowShowStoryChapterInfoId = info[1];
                            }
                            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryRead, true);
                            break;
                        case "3":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                CardSampleInfoClass card = new CardSampleInfoClass();
                                card.sId = info[1];
                                CardDetailInfoManager.sInstance.tempSampleCard = card;
                                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Candidates, true);
                            }
                            break;
                        case "4":
                            // A link to your own user id does nothing, so the other-user page is
                            // never opened for yourself.
                            if (info[1] == MyUserInfoManager.sInstance.uuId)
                            {
                                return;
                            }
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                // Only the id and the normal user type are known here; every other
                                // field of the author record is left empty.
                                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(info[1], "", "", "", "", UserType.normal, "", "", "");
                            }
                            // As with code 2, the switch happens even for an empty id and shows
                            // whatever user record was stored before.
                            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_NormalUserInfo, true);
                            break;
                        case "5":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                // Code 5 builds the same stub with the kol type and opens the
                                // author page instead.
                                OtherUserInfoManager.sInstance.tempNowShowUserInfo = Factory.CreateAuthorInfo(info[1], "", "", "", "", UserType.kol, "", "", "");
                                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AuthorUserInfo, true);
                            }
                            break;
                        case "6":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                CardDetailInfoManager.sInstance.NowShowStoryInfoId = info[1];
                                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
                            }
                            break;
                        case "7":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                CardSampleInfoClass card = new CardSampleInfoClass();
                                card.sId = info[1];
                                CardDetailInfoManager.sInstance.tempSampleCard = card;
                                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
                            }
                            break;
                        case "8":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                CardSampleInfoClass card = new CardSampleInfoClass();
                                card.sId = info[1];
                                CardDetailInfoManager.sInstance.tempSampleCard = card;
                                WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
                            }
                            break;
                        case "9":
                            if (!string.IsNullOrEmpty(info[1]))
                            {
                                // Visitors get a login prompt instead of the activity page, and
                                // the id is only stored for logged-in users.
                                if (AllTempData.sInstance.isVisitor)
                                {
                                    WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
                                }
                                else
                                {
                                    NowActiveManager.nowShowId = info[1];
                                    WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Active, true);
                                }
                            }
                            break;
                    }
                }
            }
        }
    }
}
