/*
 * List row for an order. SetSaleGoods and SetPurchaseGoods fill the title, time, thumbnail,
 * shipping status and price icons from an OrderInfoClass and keep it in minfo. The two click
 * handlers use minfo later to open the item or the order detail.
 */
using UnityEngine;

public class SouvenirNoticItem : MonoBehaviour
{
    public UILabel NoticeTime;
    public UILabel NoticeTitle;
    public UILabel OrderState;
    public UILabel TrackingInfo;
    public UITexture OrderImg;
    public UILabel RealPrice;
    public UILabel OriginalPrice;
    public UISprite SpriteRealPrice;
    public UISprite SpriteOriginalPrice;
    OrderInfoClass minfo;

    public void SetSaleGoods(OrderInfoClass oinfo)
    {
        minfo = oinfo;
        NoticeTitle.text = minfo.title;
        // This text stays only when goodsState is not 0, 1 or 2; those states overwrite it below.
        TrackingInfo.text = minfo.name + "    运单编号" + minfo.number;
        NoticeTime.text = ToolScript.GetTimeFormat(minfo.finishTime);
        ToolScript.AddTextureToDownloadList(OrderImg, minfo.image, DownloadImageType.Thumbnail);
        if (minfo.goodsState == "0")//订单状态 0是准备中1已发货2已签收
        {
            TrackingInfo.text = "货物正在准备中，请等待";
        }
        else if (minfo.goodsState == "1")
        {
            TrackingInfo.text = minfo.name + "    运单编号" + minfo.number;
        }
        else if (minfo.goodsState == "2")
        {
            TrackingInfo.text = "已签收";
        }
        // Sale rows always use the gold icons and hide the original-price row.
        SpriteRealPrice.spriteName = "icon_gold_30";
        SpriteOriginalPrice.spriteName = "icon_gold_hs";
        SpriteOriginalPrice.alpha = 1;
        OriginalPrice.transform.parent.gameObject.SetActive(false);
        RealPrice.text = minfo.price;

    }
    public void SetPurchaseGoods(OrderInfoClass oinfo)
    {
        minfo = oinfo;
        NoticeTitle.text = minfo.title;
        NoticeTime.text = ToolScript.GetTimeFormat(minfo.finishTime);
        // Here TrackingInfo is set only for states 0, 1 and 2, so other states keep its earlier
        // text.
        ToolScript.AddTextureToDownloadList(OrderImg, minfo.image, DownloadImageType.Thumbnail);
        if (minfo.goodsState == "0")//订单状态 0是准备中1已发货2已签收
        {
            TrackingInfo.text = "货物正在准备中，请等待";
        }
        else if (minfo.goodsState == "1")
        {
            TrackingInfo.text = minfo.name + "    运单编号" + minfo.number;
        }
        else if (minfo.goodsState == "2")
        {
            TrackingInfo.text = "已签收";
        }
        // The expected total is the unit price times the quantity. For example, 50 × 2 = 100. A
        // paid price of 80 shows 100 as the original price, and a paid price of 100 hides that
        // row.
        int realPrice = (ToolScript.GetImageWOrH(minfo.turePrice)) * (ToolScript.GetImageWOrH(minfo.buyNumber));
        if (ToolScript.GetImageWOrH(minfo.price) == realPrice)
        {
            OriginalPrice.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            OriginalPrice.transform.parent.gameObject.SetActive(true);
            OriginalPrice.text = realPrice.ToString();
        }

        // Pay type "0" uses the gold icons. "1" uses another icon and fades the original price to
        // 0.3 alpha. Any other type keeps the previous sprites.
        if (minfo.payType == "0")
        {
            SpriteRealPrice.spriteName = "icon_gold_30";
            SpriteOriginalPrice.spriteName = "icon_gold_hs";
            SpriteOriginalPrice.alpha = 1;
        }
        else if (minfo.payType == "1")
        {
            SpriteRealPrice.spriteName = "icon_wd_30";
            SpriteOriginalPrice.spriteName = "icon_wd_30";
            SpriteOriginalPrice.alpha = 0.3f;
        }

        RealPrice.text = minfo.price;

    }
    /// <summary>
    /// Builds a sample card that holds only the target id and opens a different window for type "0"
    /// and type "1". Other types do nothing.
    /// </summary>
    public void OnClickItme()
    {
        if (minfo.type == "0")
        {
            CardSampleInfoClass sinfo = new CardSampleInfoClass();
            sinfo.sId = minfo.targetId;
            CardDetailInfoManager.sInstance.tempSampleCard = sinfo;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_BuyCardShow, true);
        }
        else if (minfo.type == "1")
        {
            CardSampleInfoClass sinfo = new CardSampleInfoClass();
            sinfo.sId = minfo.targetId;
            CardDetailInfoManager.sInstance.tempSampleCard = sinfo;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_ShowStoreGoodsInfo, true);
        }

    }

    public void OnClickCheckMore()
    {
        // Puts the order in a static field before switching to the detail state.
        OrderManager.nowShowOrderInfo = minfo;
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_OrderDetail, true);
    }
}
