/*
 * Rebuilds a wrapping grid of tag cells from a string list whose first entry is the title. Each
 * call destroys the previous cells, places new ones left to right, wraps rows at 525, and returns
 * the number of rows. ResetAllButton returns every cell to its unselected look.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChooseTypeController : MonoBehaviour
{
    public GameObject choosePanelTypeCellItem;

    public Transform cellList;

    public UILabel titleLabel;

    List<ChooseTypeCellController> buttonList = new List<ChooseTypeCellController>();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int SetInfo(List<string> info, UIEventListener.VoidDelegate tempCallBack)
    {
        int count = buttonList.Count;
        //分类
        for (int i = 0; i < count; i++)
        {
            ToolScript.DestoryGameobjectList(buttonList[i].gameObject);
        }
        buttonList.Clear();
        int lie = 0;
        //第一个为标题
        if (info.Count > 0)
        {
            titleLabel.text = info[0];
        }
        count = info.Count;
        int tempwidth = 0;
        // Starts at 1 because index 0 holds the title.
        for (int i = 1; i < count; i++)
        {
            GameObject go = CoroutineProvider.sInstance.CreateObj(choosePanelTypeCellItem, cellList, info[i]);
            int width = go.GetComponent<ChooseTypeCellController>().SetInfo(info[i], tempCallBack);
            // Wraps when the cell would pass 525. With 130-wide cells, the centres are 65, 235 and
            // 405, and the fourth cell (510+130 > 525) goes to x 65 on the next row, at y -80.
            if (tempwidth + width > 525)
            {
                tempwidth = 0;
                lie++;
            }
            go.transform.SetPositionXY(tempwidth + width / 2, lie * -80);
            tempwidth = tempwidth + width + 40;
            buttonList.Add(go.GetComponent<ChooseTypeCellController>());
        }
        // Returns the row count. A list with only a title, or an empty list, still returns 1.
        return lie + 1;
    }

    public void ResetAllButton()
    {
        int count = buttonList.Count;
        for (int i = 0; i < count; i++)
        {
            buttonList[i].SetNormal();
        }
    }
}
