/*
 * Builds the vote block of a reply card. SetVoteWidgetInfo stores the reply data, id and card
 * object; SetVoteWidget then clears old option rows, creates one VoteItem per option under VOTE,
 * and wires each button by vote type. With type "0" one tap sends a vote at once; with type "1"
 * taps collect option ids in vids, and OnClickItemVoteMore sends them together. CanClick allows
 * one request at a time: VoteSuccess rebuilds the widget, and VoteFail re-enables sending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VoteController : MonoBehaviour {



    public UILabel voteLabel;

    public UILabel voteStateLabel;
    public GameObject VoteItem;

    public GameObject VoteBtnMore;

    public delegate void CallBack(GameObject go);

    private string idInfo;
    /// <summary>
    /// Option ids chosen so far in multi-choice mode; each rebuild clears it.
    /// </summary>
    private List<string> vids = new List<string>();
    private ReplyInfoClass mInfo;
    public GameObject VOTE;
    public UISprite BackGround;

    /// <summary>
    /// Blocks repeat vote requests until a rebuild or VoteFail sets it back to true.
    /// </summary>
    private bool CanClick;

    /// <summary>
    /// The card this widget belongs to; VoteSuccess refreshes it after a multi-choice vote.
    /// </summary>
    private GameObject carObj;
    public void SetVoteWidgetInfo(GameObject go ,ReplyInfoClass info,string idinfo)
    {
        mInfo = info;
        idInfo = idinfo;
        SetVoteWidget();
        carObj = go;

    }

   
    /// <summary>
    /// 设置微件信息
    /// </summary>
    private void SetVoteWidget()
    {
        vids.Clear();
        CanClick = true;
        BackGround.height = mInfo.voteCellHeight;
        voteLabel.text = mInfo.voteText;

        // Rows from an earlier build are found by their "(Clone)" name. The snapshot is taken
        // before any new rows exist, so only old rows are removed, and only those whose root
        // carries a UIWidget.
        var listUI = VOTE.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < listUI.Length; i++)
        {
            if (listUI[i].gameObject.name == "VoteItem(Clone)")
            {
                GameObject.Destroy(listUI[i].gameObject);
            }
        }
        for (int i = 0; i < mInfo.voteInfoList.Count; i++)
        {
            GameObject tempGo = GameObject.Instantiate(VoteItem) as GameObject;
            tempGo.GetComponent<VoteItemController>().SetVoteInfo(mInfo.voteInfoList[i], mInfo.voteFinish , mInfo.iWasVote);
            if (mInfo.voteType == "0")
            {
                // The button is renamed to the option id, because the click handlers read go.name
                // as the id they send.
                tempGo.GetComponent<VoteItemController>().BtnVoteItem.name = mInfo.voteInfoList[i].id;
                UIEventListener.Get(tempGo.GetComponent<VoteItemController>().BtnVoteItem).onClick = OnClickItemVote;
            }
            else if (mInfo.voteType == "1")
            {
                tempGo.GetComponent<VoteItemController>().BtnVoteItem.name = mInfo.voteInfoList[i].id;
                UIEventListener.Get(tempGo.GetComponent<VoteItemController>().BtnVoteItem).onClick = OnClickItemCheck;
            }
            tempGo.transform.parent = VOTE.transform;
            // This works out to y = -104 - 120*i, so rows sit 120 apart: row 0 at -104, row 1 at
            // -224.
            tempGo.transform.localPosition = new Vector3(0f, (-64-40*(i+1)-80*i), 0f);
            tempGo.transform.localRotation = Quaternion.identity;
            tempGo.transform.localScale = Vector3.one;
            tempGo.SetActive(true);

        }
        if (mInfo.voteType == "0")
        {
            VoteBtnMore.SetActive(false);
        }
        else if (mInfo.voteType == "1")
        {
            VoteBtnMore.SetActive(true);
            // Placed 120 per option below a base of -144; with 3 options, y = -504, below the last
            // row at -344.
            VoteBtnMore.transform.localPosition = new Vector3(160, -114 - 120 * (mInfo.voteInfoList.Count) - 30, 0f);
        }

        // Already-voted is checked before finished, so it wins when both are true, and either
        // state hides the multi-vote button.
        if (mInfo.iWasVote)
        {
            VoteBtnMore.SetActive(false);
            voteStateLabel.gameObject.SetActive(true);
            voteStateLabel.text = "您已投票";
        }
        else if (mInfo.voteFinish)
        {
            VoteBtnMore.SetActive(false);
            voteStateLabel.gameObject.SetActive(true);
            voteStateLabel.text = "投票已结束";
        }
        else
        {
            voteStateLabel.gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 点击每一个items的具体选项进行单项投票
    /// </summary>
    /// <param name="go"></param>
    public void OnClickItemVote(GameObject go)
    {
        // Visitors get the login prompt instead of voting.
        if (AllTempData.sInstance.isVisitor)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
            return;
        }
        if (CanClick)
        {
            CanClick = false;
            GetServerDataControler.GDC.SendVoteInfo(this.gameObject, go.name, idInfo);
        }
    }
    /// <summary>
    /// 点击多选项
    /// </summary>
    /// <param name="go"></param>
    public void OnClickItemCheck(GameObject go)
    {
        if (AllTempData.sInstance.isVisitor)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
            return;
        }
        // The Checked mark is moved from under the button to the item root, so it stays visible
        // once the button is hidden on the next line.
        UISprite tempImage = go.GetComponentInParent<VoteItemController>().Checked;
        VoteItemController tempControl = go.GetComponentInParent<VoteItemController>();
        tempImage.transform.parent = tempControl.transform;
        tempImage.gameObject.SetActive(true);
        go.SetActive(false);
        if (!vids.Equals(go.name))
        {
            vids.Add(go.name);
        }

    }
    /// <summary>
    /// 多选项的投票
    /// </summary>
    /// <param name="go"></param>
    public void OnClickItemVoteMore(GameObject go)
    {
        string voteid = string.Empty;

        // Joins the ids with ";", so ["a","b"] becomes "a;b"; an empty list gives an empty string.
        for (int i = 0; i < vids.Count; i++)
        {
            if (i == 0)
            {
                voteid = vids[i];
            }
            else
            {
                voteid = voteid + ";"  + vids[i];
            }
        }
        if (CanClick)
        {
            CanClick = false;
            GetServerDataControler.GDC.SendVoteInfo(gameObject, voteid , idInfo);
        }
    }
    /// <summary>
    /// 投票成功
    /// </summary>
    public void VoteSuccess()
    {
        SetVoteWidget();
        if (mInfo.voteType == "1")
        {
            // Only multi-choice votes also refresh the card that holds this widget.
            carObj.GetComponent<CardShowItem>().RefreshFloor();
        }
    }
    /// <summary>
    /// 投票失败。
    /// </summary>
    public void VoteFail()
    {
        CanClick = true;
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
}
