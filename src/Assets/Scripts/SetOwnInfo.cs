/*
 * Form for the user's name, address and phone number, with a marker sprite per field. Start hides
 * the markers and fills the fields from the cached record in AllTempData when it belongs to the
 * current user; otherwise it asks the server with GetMyTrueInfo, and GetInfoSuccess fills them
 * later. OnClickSure checks the three fields and sends them with SetUserInfo. SetUserInfoSuccess
 * writes the sent values back into the cache and saves it, so the next opening can skip the server
 * request.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetOwnInfo : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel AdressLabel;
    public UILabel phoneLabel;
    public UISprite NameError;
    public UISprite AdressError;
    public UISprite phoneNumError;
    public UILabel infoLabel;
    // Use this for initialization
    void Start()
    {
        List<GameObject> list = new List<GameObject>();
        list.Add(NameError.gameObject);
        list.Add(AdressError.gameObject);
        list.Add(phoneNumError.gameObject);
        ToolScript.DisActiveObj(list);

        infoLabel.text = "想要奖品千万要正确地填满这里哦！";

        // The cache is used only when its uuid matches the logged-in user.
        if (AllTempData.sInstance.tempTrueInfo.uuid == MyUserInfoManager.sInstance.uuId)
        {
            SetUIInfo();
        }
        else
        {
            GetServerDataControler.GDC.GetMyTrueInfo(this.gameObject);
        }
    }

    private void OnEnable()
    {
        // Sets the back action each time the form is enabled, not only on the first Start.
        CoroutineProvider.sInstance.theBack = OnClickBack;
    }

    private void SetUIInfo()
    {
        NameLabel.text = AllTempData.sInstance.tempTrueInfo.name;
        AdressLabel.text = AllTempData.sInstance.tempTrueInfo.address;
        phoneLabel.text = AllTempData.sInstance.tempTrueInfo.number;
    }

    public void OnClickBack()
    {
        WindowManager.sInstance.GoToLastState();
    }

    public void OnClickSure()
    {
        // Each check also sets its marker and message as it runs. Because && stops at the first
        // deciding operand, a filled name skips the other two checks here, and they run in the
        // next condition. The message of the chosen branch replaces any text the checks wrote.
        if ((!CheckName()) && (!CheckAddress()) && (!CheckNumber()))
        {
            infoLabel.text = "卟卟~出错了！ 您还什么都没填呢！可有遗言交待？";
        }
        else if (CheckName() && CheckAddress() && CheckNumber())
        {
            infoLabel.text = string.Empty;
            GetServerDataControler.GDC.SetUserInfo(this.gameObject, NameLabel.text, AdressLabel.text, phoneLabel.text);
        }
        else
        {
            infoLabel.text = "卟卟~出错了！ 信息真的都填好了？你确定？";
        }

    }

    /// <summary>
    /// Returns false and shows the error icon for an empty field; otherwise it shows the ok icon.
    /// CheckAddress follows the same pattern.
    /// </summary>
    private bool CheckName()
    {
        string tempStr = NameLabel.text;
        if (!ToolScript.StrIsNotEmpty(tempStr))
        {
            infoLabel.text = "卟卟~出错了！ 信息真的都填好了？你确定？";
            NameError.spriteName = "icon_error";
            ToolScript.ActiveObj(NameError.gameObject);
            return false;
        }
        NameError.spriteName = "icon_ok";
        ToolScript.ActiveObj(NameError.gameObject);
        return true;
    }

    private bool CheckAddress()
    {
        string tempStr = AdressLabel.text;
        if (!ToolScript.StrIsNotEmpty(tempStr))
        {
            infoLabel.text = "卟卟~出错了！ 信息真的都填好了？你确定？";
            AdressError.spriteName = "icon_error";
            ToolScript.ActiveObj(AdressError.gameObject);
            return false;
        }
        AdressError.spriteName = "icon_ok";
        ToolScript.ActiveObj(AdressError.gameObject);
        return true;
    }

    private bool CheckNumber()
    {
        string tempStr = phoneLabel.text;
        if (!ToolScript.StrIsNotEmpty(tempStr))
        {
            infoLabel.text = "卟卟~出错了！ 信息真的都填好了？你确定？";
            phoneNumError.spriteName = "icon_error";
            ToolScript.ActiveObj(phoneNumError.gameObject);
            return false;
        }
        // A non-empty number must also pass ToolScript.IsPhoneNum, with its own message.
        if (!ToolScript.IsPhoneNum(tempStr))
        {
            infoLabel.text = "电话号码不正确哦";
            phoneNumError.spriteName = "icon_error";
            ToolScript.ActiveObj(phoneNumError.gameObject);
            return false;
        }
        phoneNumError.spriteName = "icon_ok";
        ToolScript.ActiveObj(phoneNumError.gameObject);
        return true;
    }

    public void SetUserInfoSuccess()
    {
        infoLabel.text = "保存成功！还有什么需要修改的吗？";
        MyUserInfoManager.sInstance.inviteState = "0";
        // Stores the user's uuid with the record so that Start trusts this cache next time.
        AllTempData.sInstance.tempTrueInfo.uuid = MyUserInfoManager.sInstance.uuId;
        AllTempData.sInstance.tempTrueInfo.name = NameLabel.text;
        AllTempData.sInstance.tempTrueInfo.address = AdressLabel.text;
        AllTempData.sInstance.tempTrueInfo.number = phoneLabel.text;
        AllTempData.sInstance.SaveData();
    }

    public void SetUserInfoFail()
    {
        infoLabel.text = "想要奖品千万要正确地填满这里哦！";
    }

    public void GetInfoSuccess()
    {
        SetUIInfo();
    }

    public void GetInfoFail()
    {
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.error);
    }
}
