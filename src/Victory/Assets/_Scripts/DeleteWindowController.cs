/*
 * Confirmation dialog for deleting a post (type "0") or a reply (type "1"). SetInfo picks the
 * prompt and stores the completion callback. Confirming locks the dialog, hides the buttons,
 * blocks both close paths and sends the delete request with this gameObject. The Success methods
 * run the callback and the Fail methods show an error tip, and all four close the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeleteWindowController : TipWindowParent
{
    public UILabel title;
    public GameObject background;
    public GameObject sureButton;
    public GameObject cancelButton;

    private WindowManager.CallBack callback = null;
    private string type = string.Empty;

    /// <summary>
    /// Set from confirm until a result arrives, so repeated taps send only one request.
    /// </summary>
    private bool theLock = false;

    // Use this for initialization
    void Start()
    {
        // While idle, back goes through OnClickClose, and a background tap destroys the dialog
        // directly.
        CoroutineProvider.sInstance.tipBack = OnClickClose;
        UIEventListener.Get(background).onClick = OnClickTheClose;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInfo(string info, WindowManager.CallBack finish)
    {
        type = info;
        if (type == "0")
        {
            title.text = "确认删除当前帖子？";
        }
        else if (type == "1")
        {
            title.text = "确认删除当前回复？";
        }
        callback = finish;
    }

    /// <summary>
    /// 开始删除
    /// </summary>
    public void OnClickSureDelete()
    {
        if (theLock == false)
        {
            theLock = true;
            // During the request, background taps and back are swapped for no-ops so the dialog
            // cannot close before a result.
            UIEventListener.Get(background).onClick = DoNothing;
            CoroutineProvider.sInstance.tipBack = DoNothing;
            List<GameObject> templist = new List<GameObject>() { sureButton, cancelButton };
            ToolScript.DisActiveObj(templist);
            title.text = "删除中，请等待……";
            //删除帖子类型
            if (type == "0")
            {
                // The ids come from CardDetailInfoManager, not from SetInfo, so the caller must
                // set deleteCardId and deleteReplayId before confirming.
                GetServerDataControler.GDC.DeleteCard(gameObject, CardDetailInfoManager.sInstance.deleteCardId, null, null);
            }
            else if (type == "1")
            {
                GetServerDataControler.GDC.DeleteReplay(gameObject, CardDetailInfoManager.sInstance.deleteReplayId, CardDetailInfoManager.sInstance.deleteCardId, null, null);
            }
        }
    }

    /// <summary>
    /// 删除帖子成功
    /// </summary>
    public void DeleteCardSuccess()
    {
        theLock = false;
        CoroutineProvider.sInstance.tipBack = OnClickClose;
        List<GameObject> templist = new List<GameObject>() { sureButton, cancelButton };
        ToolScript.ActiveObj(templist);
        // Restores the prompt and buttons before closing, the same as DeleteCardFail.
        if (type == "0")
        {
            title.text = "确认删除当前帖子？";
        }
        else if (type == "1")
        {
            title.text = "确认删除当前回复？";
        }
        // The caller's completion runs before the dialog closes.
        callback();
        OnClickClose();
    }

    /// <summary>
    /// 删除帖子失败
    /// </summary>
    public void DeleteCardFail()
    {
        theLock = false;
        CoroutineProvider.sInstance.tipBack = OnClickClose;
        List<GameObject> templist = new List<GameObject>() { sureButton, cancelButton };
        ToolScript.ActiveObj(templist);
        if (type == "0")
        {
            title.text = "确认删除当前帖子？";
        }
        else if (type == "1")
        {
            title.text = "确认删除当前回复？";
        }
        // On failure the callback is not run. An error tip is shown instead.
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
        OnClickClose();
    }

    /// <summary>
    /// 删除回复成功
    /// </summary>
    public void DeleteReplySuccess()
    {
        theLock = false;
        //删除回复
        callback();
        OnClickClose();
    }

    /// <summary>
    /// 删除回复失败
    /// </summary>
    public void DeleteReplayFail()
    {
        theLock = false;
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
        OnClickClose();
    }

    /// <summary>
    /// The two DoNothing overloads fit the click delegate and the no-argument tipBack respectively.
    /// </summary>
    public void DoNothing(GameObject go)
    {

    }

    public void DoNothing()
    {

    }

    public void OnClickTheClose(GameObject go)
    {
        if (gameObject != null)
        {
            ToolScript.DestoryGameobjectList(gameObject);
        }
    }
}
