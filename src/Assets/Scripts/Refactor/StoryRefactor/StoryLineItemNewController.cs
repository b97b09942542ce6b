/*
 * Drives one row of up to three story-line cells, and each SetInfo overload fills and shows
 * exactly as many cells as it has arguments. The values are remembered so Refresh can redraw the
 * visible cells, and clicking a cell opens that story's detail window, using the clicked object's
 * name as the story id.
 */
using UnityEngine;

public class StoryLineItemNewController : MonoBehaviour
{
    public GameObject item0;
    public GameObject item1;
    public GameObject item2;
    /// <summary>
    /// Values last passed to SetInfo; null marks a cell that is hidden and skipped by Refresh.
    /// </summary>
    private StoryLineInfoClassNew tempValue0;
    private StoryLineInfoClassNew tempValue1;
    private StoryLineInfoClassNew tempValue2;

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }
    #region 設置Item
    public void SetInfo(StoryLineInfoClassNew temp0)
    {
        tempValue0 = temp0;
        // Clearing unused values keeps Refresh from redrawing stale data into hidden cells.
        tempValue1 = null;
        tempValue2 = null;
        item0.GetComponent<StoryLineSingleItemController>().SetInfo(temp0);

        ToolScript.ActiveObj(item0);
        ToolScript.DisActiveObj(item1);
        ToolScript.DisActiveObj(item2);
    }

    public void SetInfo(StoryLineInfoClassNew temp0, StoryLineInfoClassNew temp1)
    {
        tempValue0 = temp0;
        tempValue1 = temp1;
        tempValue2 = null;
        item0.GetComponent<StoryLineSingleItemController>().SetInfo(temp0);

        item1.GetComponent<StoryLineSingleItemController>().SetInfo(temp1);



        ToolScript.ActiveObj(item0);
        ToolScript.ActiveObj(item1);
        ToolScript.DisActiveObj(item2);
    }

    public void SetInfo(StoryLineInfoClassNew temp0, StoryLineInfoClassNew temp1, StoryLineInfoClassNew temp2)
    {
        tempValue0 = temp0;
        tempValue1 = temp1;
        tempValue2 = temp2;
        item0.GetComponent<StoryLineSingleItemController>().SetInfo(temp0);
        item1.GetComponent<StoryLineSingleItemController>().SetInfo(temp1);
        item2.GetComponent<StoryLineSingleItemController>().SetInfo(temp2);
        ToolScript.ActiveObj(item0);
        ToolScript.ActiveObj(item1);
        ToolScript.ActiveObj(item2);
    }
    #endregion

    /// <summary>
    /// Reapplies the stored values to their cells without changing which cells are active.
    /// </summary>
    public void Refresh()
    {
        if (tempValue0 != null)
            item0.GetComponent<StoryLineSingleItemController>().SetInfo(tempValue0);
        if (tempValue1 != null)
            item1.GetComponent<StoryLineSingleItemController>().SetInfo(tempValue1);
        if (tempValue2 != null)
            item2.GetComponent<StoryLineSingleItemController>().SetInfo(tempValue2);
    }

    #region 按鈕回調
    /// <summary>
    /// 單個項點擊
    /// </summary>
    /// <param name="go"></param>
    public void OnClickItem(GameObject go)
    {
        // The clicked object's name becomes NowShowStoryInfoId, which the story detail window's
        // FirstLogin reads to choose its story.
        CardDetailInfoManager.sInstance.NowShowStoryInfoId = go.name;
        WindowManager.sInstance.ChangeState(WindowManagerState.WMS_StoryInfo, true);
    }
    #endregion
}
