/*
 * Visitor prompt window that slides its button panel into view after it opens, and whose login
 * button sends the user to the login window.
 */
using UnityEngine;

public class VistorLoginController : TipWindowParent {

    public GameObject BtnWBLogin;
    public GameObject BtnWBGoBack;
    public UIPanel BtnClipPanel;
    private float timeValue;
    private float clipoffsetX;

    void Start ()
    {
        UIEventListener.Get(BtnWBLogin).onClick = GotoLogin;
    }

    void FixedUpdate ()
    {
        timeValue += Time.deltaTime;
        // The offset grows linearly from -560 at a rate of 1960 per second: 0.1 s gives -364, and
        // it reaches 0 after about 0.286 s, where it is then held.
        clipoffsetX = -560f + 560f*timeValue*3.5f;
        if (clipoffsetX >= 0)
        {
            clipoffsetX = 0f;
        }
        BtnClipPanel.clipOffset = new Vector2(clipoffsetX, 0f);
    }


    public void GotoLogin(GameObject go)
    {
        // The direct-login flag is set before the state change, and the window closes itself last.
        AllTempData.sInstance.isdirectLogin = true;
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_Login);
        OnClickClose();
    }
}
