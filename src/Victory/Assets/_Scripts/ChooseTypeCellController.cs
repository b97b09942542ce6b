/*
 * A selectable tag button. SetInfo sets the text, wires clicks on the outline object, resets the
 * colours and returns the width to reserve. SetNormal gives a grey outline on white, and SetChoose
 * gives an orange fill with white text.
 */
using UnityEngine;

public class ChooseTypeCellController : MonoBehaviour
{
    public UISprite outLine;
    public UISprite background;
    public UILabel infoLabel;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int SetInfo(string info, UIEventListener.VoidDelegate tempCallBack)
    {
        infoLabel.text = info;
        infoLabel.MakePixelPerfect();
        UIEventListener.Get(outLine.gameObject).onClick = tempCallBack;
        SetNormal();
        // The returned width is the label's pixel width plus 30 padding, so a 100-pixel label
        // reserves 130.
        return infoLabel.width + 30;
    }

    public void SetNormal()
    {
        outLine.color = new Color32(89, 89, 89, 255);
        background.color = new Color32(255, 255, 255, 255);
        infoLabel.color = new Color32(89, 89, 89, 255);
    }

    public void SetChoose()
    {
        outLine.color = new Color32(243, 151, 42, 255);
        background.color = new Color32(243, 151, 42, 255);
        infoLabel.color = new Color32(255, 255, 255, 255);
    }
}
