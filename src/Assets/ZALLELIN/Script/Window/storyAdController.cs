/*
 * Shows an ad image with a countdown, and closes when a slider blending countdown and progress
 * reaches 1. SetInfo loads the ad by id and starts the makeTheTime coroutine. That coroutine ticks
 * the count down once per second and updates the slider through setSlider. LoadImageOver invokes
 * timeOverDelegate and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storyAdController : MonoBehaviour {

    public WindowManager.CallBack timeOverDelegate;
    public WindowManager.CallBack clickOverDelegate;

    public UISlider slider;
    public UILabel timeLabel;
    public UITexture adImage;

    private ADInfo adinfo;

    private int waitTime;
    private float tempWaitTime;
    private float tempProgress;

    void Start () {
	
	}

    void Update () {
	
	}

    /// <summary>
    /// Each pass splits one second into three random waits that sum to 1 (r1 in [0,1), r2 in
    /// [0,1-r1), then the rest), lowering tempWaitTime and updating the slider after each wait.
    /// With no ad, waitTime stays 0 and the loop ends at once after showing "0".
    /// </summary>
    IEnumerator makeTheTime()
    {
        float number = 1;
        float value = 0;
        while (true)
        {
            timeLabel.text = waitTime + "";
            if (waitTime <= 0)
            {
                break;
            }


            number = 1;
            value = UnityEngine.Random.Range(0, number);
            yield return new WaitForSeconds(value);
            tempWaitTime = tempWaitTime - value;
            setSlider(tempProgress);
            number = number - value;

            value = UnityEngine.Random.Range(0, number);
            yield return new WaitForSeconds(value);
            tempWaitTime = tempWaitTime - value;
            setSlider(tempProgress);
            number = number - value;

            yield return new WaitForSeconds(number);
            tempWaitTime = tempWaitTime - number;
            waitTime--;
            // Resets the fractional clock to the whole count, dropping rounding drift.
            tempWaitTime = waitTime;
            setSlider(tempProgress);
        }
    }

    public void SetInfo(string id="")
    {
        adinfo = ADManager.sInstance.GetCellInfo(id);
        if (adinfo != null)
        {
            ToolScript.AddTextureToDownloadList(adImage, adinfo.imageUrl, DownloadImageType.ad);
            waitTime = adinfo.waitTime;
            tempWaitTime = waitTime;
        }
        StartCoroutine(makeTheTime());
    }

    public void OnClickClose()
    {
    }

    public void OnClickAD()
    {
        if (adinfo != null)
        {
            // Logs an analytics event, reports the ad click to the server, then opens the ad's
            // URL.
            AndroidAndIos.sInstance.UmengEventAnyly("5", "点击漫画贴片广告");
            GetServerDataControler.GDC.ReadADCount(this.gameObject, adinfo.adOpenUrl);
            ToolScript.OpenURL(adinfo.adOpenUrl);
        }
    }

    public void setSlider(float value)
    {
        tempProgress = value;
        if (adinfo != null)
        {
            // Averages the progress and the elapsed time fraction: with waitTime 5, tempWaitTime
            // 3.5 and progress 1, the value is (1 + 1.5/5)/2 = 0.65. It reaches 1 only when both
            // parts are 1.
            slider.value = (value + (adinfo.waitTime - tempWaitTime) / adinfo.waitTime) / 2;

            if (slider.value == 1)
            {
                LoadImageOver();
            }
        }
        
    }
    public void LoadImageOver()
    {
        if (timeOverDelegate != null)
        {
            timeOverDelegate();
        }

        ToolScript.DestoryGameobjectList(this.gameObject);
    }
}
