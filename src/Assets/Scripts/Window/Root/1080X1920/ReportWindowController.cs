/*
 * Collects a report: type buttons toggle on and off, text can be added, and submitting sends the
 * selected types with the text and the stored info list via ReportCard.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReportWindowController : TipWindowParent
{
    public UILabel includeLabel;
    public UILabel otherInfo;
    public UILabel countLabel;
    /// <summary>
    /// One toggle per type button, indexed by the button's name; a name outside 0-5 throws.
    /// </summary>
    bool[] buttonArr = new bool[6];

    List<string> info = new List<string>();


    // Use this for initialization
    void Start()
    {
        includeLabel.text = "举报类型可多选，不在现有类型之内的 劳烦大家具体一点告诉我们哦~";
        CoroutineProvider.sInstance.tipBack = OnClickClose;
    }

    // Update is called once per frame
    void Update()
    {



    }

    public void BackButton()
    {
        Destroy(gameObject);
    }

    public void SetInfo(List<string> array)
    {
        info = array;
    }

    public void OnClickTypeButton(GameObject go)
    {
        int index = int.Parse(go.name);
        // The "line" child is shown while the type is selected.
        if (buttonArr[index])
        {
            ToolScript.DisActiveObj(go.transform.FindChild("line").gameObject);
        }
        else
        {
            ToolScript.ActiveObj(go.transform.FindChild("line").gameObject);
        }
        buttonArr[index] = !buttonArr[index];
    }

    public void OnClickSub()
    {
        List<string> changeArr = new List<string>();
        // Selected types are sent as their indices, e.g. buttons 1 and 4 give "1","4".
        for (int i = 0, imax = buttonArr.Length; i < imax; i++)
        {
            if (buttonArr[i])
                changeArr.Add(i.ToString());
        }
        // With no type chosen, empty text or text equal to the placeholder string blocks sending.
        if (changeArr.Count == 0)
        {
            if (string.IsNullOrEmpty(otherInfo.text) || otherInfo.text == "请输入")
            {
                Debug.Log("error");
                return;
            }
        }

        // With types chosen, placeholder text is sent as empty.
        if (changeArr.Count != 0 && otherInfo.text == "请输入")
            otherInfo.text = string.Empty;

        GetServerDataControler.GDC.ReportCard(gameObject, changeArr, otherInfo.text, info);
    }

    public void OnValueChange()
    {
        // Shows the typed length out of 100, e.g. 42 characters gives "42/100".
        countLabel.text = otherInfo.text.Length.ToString() + "/100";
    }

    public void ReportCardSuccess()
    {
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.reportSuccess);
        OnClickClose();
    }

    public void ReportCardFail()
    {
        WindowManager.sInstance.ShowTip(TipManagerState.WMS_Center, TipImageType.reportSuccess);
        OnClickClose();
    }
}
