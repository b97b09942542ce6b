/*
 * Fills one support-tier row. The label shows the tier amount, the count already joined for this
 * tier and the tier description. The button sprite and the label outline colour depend on the row
 * index (0, 1 or any other) and on whether the joined count is above zero.
 */
using UnityEngine;

public class GameCrowJoinItem : MonoBehaviour
{
    public UILabel LabelAddInfo;
    public UISprite BtnAddCoin;
    GameObject Objparent;
	
    public GameCrowBaseInfoClass minfo;
    public GameCrowBaseInfoClass.preLvInfo prelvinfo;
     
    public void SetJoinItemInfo(GameCrowBaseInfoClass.preLvInfo info,GameCrowBaseInfoClass gameinfo,GameObject go,int index)
    {
        Objparent = go;
        minfo = gameinfo;
        prelvinfo = info;

        // Defaults to "0" when preJoinNumber has no entry for this tier's id.
        string nString = "0";
        if(gameinfo.preJoinNumber.ContainsKey(info.id))
        {
            nString = gameinfo.preJoinNumber[info.id];
        }
        LabelAddInfo.text = "投入"+info.num+"咸钱×"+nString+"\n"+info.PreInfo;
        if (index == 0)
        {
            // int.Parse throws if the stored count is not an integer string.
            if (int.Parse(nString) > 0)
            {
                BtnAddCoin.spriteName = "mxdt_button_djt";
                // Within each index the outline colour is the same in both branches. Only the
                // sprite changes with the count.
                LabelAddInfo.effectColor = new Color32(94, 32, 25, 255);
            }
            else
            {
                BtnAddCoin.spriteName = "mxdt_button_djth";            
                LabelAddInfo.effectColor = new Color32(94, 32, 25, 255);
            }
        }
        else if (index == 1)
        {
            if (int.Parse(nString) > 0)
            {
                BtnAddCoin.spriteName = "mxdt_button_djy";
                LabelAddInfo.effectColor = new Color32(51, 61, 105, 255);
            }
            else
            {
                BtnAddCoin.spriteName = "mxdt_button_djyh";           
                LabelAddInfo.effectColor = new Color32(51, 61, 105, 255);
            }
        }
        else
        {
            if (int.Parse(nString) > 0)
            {
                BtnAddCoin.spriteName = "mxdt_button_djj";
                LabelAddInfo.effectColor = new Color32(121, 85, 25, 255);
            }
            else
            {
                BtnAddCoin.spriteName = "mxdt_button_djjh";
                LabelAddInfo.effectColor = new Color32(121, 85, 25, 255);
            }
        }
    }
}
