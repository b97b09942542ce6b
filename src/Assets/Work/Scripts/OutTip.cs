/*
 * Shows a tip that closes itself after two seconds and registers OutTheAPP as CoroutineProvider's
 * back handler. A back press quits the application only after one second has passed since Start,
 * timed in Update.
 */
using UnityEngine;

public class OutTipController : TipWindowParent
{
    private bool canBack = false;
    private bool canMakeTime = false;
    private float nowMakeTime = 0.0f;

	void Start () 
    {
        Invoke("OnClickClose", 2.0f);

        CoroutineProvider.sInstance.tipBack = OutTheAPP;
        canMakeTime = true;
	}
	void Update () 
    {
        if (canMakeTime)
        {
            nowMakeTime+=Time.deltaTime;
            // After one second the timer stops and back presses are allowed to quit.
            if (nowMakeTime>=1.0f)
            {
                canMakeTime = false;
                canBack = true;
            }
        }
	}

    void OutTheAPP()
    {
        if (canBack)
        {
            Debug.Log("Out");
            Application.Quit();
            OnClickClose();
        }
    }
}
