/*
 * Shows one vote option row: SetVoteInfo stores the option data and the poll flags, then
 * SetVoteItem picks one of three displays. Finished polls show results and a medal, already-voted
 * polls show results only, and open polls show the vote button.
 */
using UnityEngine;

/// <summary>
/// 每一个投票选项的item控制器
/// </summary>
public class VoteItemController : MonoBehaviour {

    public UILabel voteItemLabel;//投票选项的文本
    public UITexture VoteImage;//投票选项的头像
    public UISprite VoteImageRanking;//排名缩略头像
    public GameObject BtnVoteItem;//投票按钮
    public UISprite Checked;//多选项的选择效果标识
    public GameObject VoteFinshObj;//投票结束或者已经投票的整体put
    public UISlider VoteItemSlider;// 投票选项的slider条
    public UILabel VotesLabel;//投票票数的lable
    public UISprite Anchor;
    string sid = string.Empty;
    private bool wasFinish;//是否已经投票结束
    private bool wasVote;//是否已经投票成功

    private VoteCellInfoClass temp;

    public void SetVoteInfo(VoteCellInfoClass info, bool owasfinish, bool owasVote)
    {
        temp = info;

        wasFinish = owasfinish;
        wasVote = owasVote;

        SetVoteItem();
    }

    private void SetVoteItem()
    {
        voteItemLabel.text = temp.text;
        ToolScript.AddTextureToDownloadList(VoteImage, temp.image, DownloadImageType.Thumbnail);
        //处理多选框的选择效果的显示
        if (temp.selectState)
        {
            Checked.gameObject.SetActive(true);
        }
        else {
            Checked.gameObject.SetActive(false);
        }
        VoteImageRanking.gameObject.SetActive(false);
        // A finished poll takes precedence over an already-voted one and is the only case that
        // shows ranking medals.
        if (wasFinish)//投票已经结束
        {
           
            BtnVoteItem.SetActive(false);
            VoteFinshObj.SetActive(true);
            VoteItemSlider.value = temp.sliderValue;
            VotesLabel.text = temp.number + "票";          

           
            // winNumber "0", "1" and "2" map to medals 1 to 3; any other value hides the medal.
            if (temp.winNumber == "0")
            {
                VoteImageRanking.spriteName = "icon_medal_1";
                VoteImageRanking.gameObject.SetActive(true);
            }
            else if (temp.winNumber == "1")
            {
                VoteImageRanking.spriteName = "icon_medal_2";
                VoteImageRanking.gameObject.SetActive(true);
            }
            else if (temp.winNumber == "2")
            {
                VoteImageRanking.spriteName = "icon_medal_3";
                VoteImageRanking.gameObject.SetActive(true);
            }
            else
            {
                VoteImageRanking.gameObject.SetActive(false);
            }
        }
        else if (wasVote)//已经投票
        {
            // The Checked mark is kept on the item root so it stays visible while the button is
            // hidden.
            Checked.transform.parent = this.gameObject.transform;
            BtnVoteItem.SetActive(false);
            VoteFinshObj.SetActive(true);
            VoteItemSlider.value = temp.sliderValue;
            VotesLabel.text = temp.number + "票";
        }
        else//正常
        {
            // Under the button, the Checked mark hides whenever the button is hidden.
            Checked.transform.parent = BtnVoteItem.transform;
            BtnVoteItem.SetActive(true);
            VoteFinshObj.SetActive(false);
            VoteImageRanking.gameObject.SetActive(false);
        }
    }
}
