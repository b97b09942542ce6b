/*
 * Drives the login window, which lays out three social-login buttons and a splash texture, starts
 * a guest or platform login, and switches the display between idle, loading and failed states.
 * Platform logins go through AndroidAndIos.sInstance.Login with this GameObject. The guest path
 * fills MyUserInfoManager with fixed profile values and calls
 * GetServerDataControler.GDC.VistorLogin. GetLoginSuccess sends the server login, and LoginSuccess
 * and LoginFail show the two outcomes. The isVistor flag is set by each entry point but is copied
 * into AllTempData only in LoginSuccess.
 */
#region

using System.Collections;
using UnityEngine;

#endregion

/// <summary>
///     登录
/// </summary>
public class LoginWindowController : MonoBehaviour
{
    public UITexture Fishlogin;
    public UISprite AppName;
    public GameObject LoginButton;
    public GameObject LoadingLabel;
    public GameObject VistorLogin;
    /// <summary>
    /// Written by every login entry point and read only in LoginSuccess, so the last login button
    /// pressed before the server answers decides the visitor flag.
    /// </summary>
    private bool isVistor;
    public GameObject WBLoginBtn;
    public GameObject WXLoginBtn;
    public GameObject QQLoginBtn;

    private void Start()
    {
        LoginFirst();

        // Start runs once per component, so the guest click handler is attached a single time even
        // though the window may be enabled many times.
        UIEventListener.Get(VistorLogin).onClick += VistorLogins;
    }

    private void OnEnable()
    {
        // OnEnable runs every time the window is shown, unlike Start, so the background and hidden
        // loading fish are reapplied on each return to login.
        CoroutineProvider.sInstance.RunBackground();
        WindowManager.sInstance.HideFish();
    }
    
    public void VistorLogins(GameObject go)
    {
        isVistor = true;
        // The shared profile is filled with fixed guest values before
        // GetServerDataControler.GDC.VistorLogin is called at the end of this method.
        MyUserInfoManager.sInstance.uuId = "11";
        // Encoding to UTF-8 and decoding back gives the same text, so the stored name equals the
        // literal.
        MyUserInfoManager.sInstance.otherName =
            System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetBytes("观光客"));
        Debug.LogWarning(MyUserInfoManager.sInstance.uuId);
        MyUserInfoManager.sInstance.sex = "f";
        var url = "http://cdn.example/head/tx_tourist.jpg";
        MyUserInfoManager.sInstance.headUrl = url;
        GetServerDataControler.GDC.VistorLogin(gameObject);
    }
    /// <summary>
    /// Sets only the loading display and sends no request itself.
    /// </summary>
    public void Login(GameObject go)
    {
        isVistor = false;
        Setfishlogin();
    }

    public void WeiboLogin()
    {
        isVistor = false;
        AndroidAndIos.sInstance.Login(gameObject, cn.sharesdk.unity3d.PlatformType.SinaWeibo);
        Setfishlogin();
    }

    public void WXLogin()
    {
        isVistor = false;
        AndroidAndIos.sInstance.Login(gameObject, cn.sharesdk.unity3d.PlatformType.WeChat);
        // Unlike the Weibo and QQ paths, WeChat does not switch to the loading display and instead
        // blocks all three buttons for two seconds against repeat taps.
        StartCoroutine(delayBtn());
    }

    public void QQLogin()
    {
        isVistor = false;
        AndroidAndIos.sInstance.Login(gameObject, cn.sharesdk.unity3d.PlatformType.QQ);
        Setfishlogin();
    }

    /// <summary>
    /// Turning off the BoxColliders stops NGUI from delivering clicks. Unity stops coroutines when
    /// the GameObject is deactivated, so leaving the window within the two seconds skips the
    /// re-enable steps.
    /// </summary>
    IEnumerator delayBtn()
    {
        WBLoginBtn.GetComponent<BoxCollider>().enabled = false;
        WXLoginBtn.GetComponent<BoxCollider>().enabled = false;
        QQLoginBtn.GetComponent<BoxCollider>().enabled = false;
        yield return new WaitForSeconds(2);
        WBLoginBtn.GetComponent<BoxCollider>().enabled = true;
        WXLoginBtn.GetComponent<BoxCollider>().enabled = true;
        QQLoginBtn.GetComponent<BoxCollider>().enabled = true;
    }
    public void GetUserInfo()
    {
    }

    public void LoginFirst()
    {
        // In the idle layout the buttons are stacked 100 units apart at y -160, -260 and -360, the
        // first splash texture is shown, and the loading label is hidden.
        WBLoginBtn.transform.localPosition = new Vector3(0, -160, 0);
        WXLoginBtn.transform.localPosition = new Vector3(0, -260, 0);
        QQLoginBtn.transform.localPosition = new Vector3(0, -360, 0);
        Fishlogin.mainTexture = ToolScript.GetImage("kphm_zy_1");
        Extend.SetPrefectPixel(Fishlogin);
        LoginButton.SetActive(true);
        LoadingLabel.SetActive(false);
    }
    /// <summary>
    /// Restores the same idle layout and texture that LoginFirst sets up.
    /// </summary>
    public void resetWindow()
    {
        WBLoginBtn.transform.localPosition = new Vector3(0, -160, 0);
        WXLoginBtn.transform.localPosition = new Vector3(0, -260, 0);
        QQLoginBtn.transform.localPosition = new Vector3(0, -360, 0);
        Fishlogin.mainTexture = ToolScript.GetImage("kphm_zy_1");
        Extend.SetPrefectPixel(Fishlogin);
        LoginButton.SetActive(true);
        LoadingLabel.SetActive(false);
    }

    public void Share()
    {
    }
    public void GetLoginSuccess()
    {
        Setfishlogin();
        Fishlogin.mainTexture = ToolScript.GetImage("kphm_zy_2");
        Extend.SetPrefectPixel(Fishlogin);
        // Old window state is cleared before the server login is sent.
        WindowManager.sInstance.CleanOldState();
        //这里不用判断邀请码是否已激活，进入答题页面做判断
        GetServerDataControler.GDC.Login(gameObject);
    }
    public void LoginSuccess()
    {
        AllTempData.sInstance.isVisitor = isVistor;
        // Only an inviteState of exactly "0" leads to the recommend window. Any other value,
        // including null, opens the invite window.
        if (MyUserInfoManager.sInstance.inviteState=="0")
        {
            AllTempData.sInstance.isdirectLogin = false;
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Recommend);
        }
        else
        {
            WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Invite);
        }
        
    }
    public void LoginFail()
    {
        // The failed layout pulls the top two buttons closer together (-195, -280) and keeps QQ at
        // -360.
        WBLoginBtn.transform.localPosition = new Vector3(0, -195, 0);
        WXLoginBtn.transform.localPosition = new Vector3(0, -280, 0);
        QQLoginBtn.transform.localPosition = new Vector3(0, -360, 0);
        Fishlogin.mainTexture = ToolScript.GetImage("kphm_zy_3");
        Extend.SetPrefectPixel(Fishlogin);
        LoginButton.SetActive(true);
        LoadingLabel.GetComponent<UILabel>().text =
            "啊咧？你的身份不大对啊？难道是条子？" + "\n" +
            "好吧总之不管什么原因登录失败了，" + "\n" +
            "重新试试吧。";
        LoadingLabel.SetActive(true);
    }

    /// <summary>
    /// The loading state hides LoginButton and shows the label with the loading text. LoginFail and
    /// LoginFirst undo this.
    /// </summary>
    public void Setfishlogin()
    {
        Fishlogin.mainTexture = ToolScript.GetImage("kphm_zy_2");
        Extend.SetPrefectPixel(Fishlogin);
        LoginButton.SetActive(false);
        LoadingLabel.GetComponent<UILabel>().text = "全力加载中......";
        LoadingLabel.SetActive(true);
    }
}
