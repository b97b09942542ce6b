using UnityEngine;

public class GoToAskTipWindowController : TipWindowParent
{
    /// <summary>
    /// 提示
    /// </summary>
    public UILabel tip1;

    /// <summary>
    /// 支付状态
    /// </summary>
    public UILabel payLabel;

    // Use this for initialization
    void Start()
    {
        // Filled once at Start from the current totals, e.g. "(30/100)". Later payments are not
        // reflected while the tip stays open.
        payLabel.text = "(" + MyUserInfoManager.sInstance.nowPayMoney.ToString() + "/" + MyUserInfoManager.sInstance.upLvNeedMoney.ToString() + ")";
        tip1.text = "成为见习污师的途径：\n1、APP内累积充值满￥" + MyUserInfoManager.sInstance.upLvNeedMoney.ToString() + "；\n2、通过污力等级测试。";
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 跳转售卖页面
    /// </summary>
    public void OnClickBuy()
    {
        // Visitors get the login prompt instead of the shop.
        if (AllTempData.sInstance.isVisitor)
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_VistorLogin);
        }
        else
        {
            WindowManager.sInstance.ShowTip(TipManagerState.WMS_ShopFromNormal);
        }
    }

    /// <summary>
    /// 跳转出题页面
    /// </summary>
    public void OnClickGoToAsk()
    {
        // The ask-game window opens first, then this tip closes.
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_AskGame, true);
        OnClickClose();
    }
}
