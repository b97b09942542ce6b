/*
 * Fills one story-line list item. It names the GameObject and the loop widget with the story id,
 * queues the background image under that id, toggles the new marker and fills the tag labels.
 */
using UnityEngine;
using System.Collections.Generic;


public class StoryLineSingleItemController : MonoBehaviour
{
    public LoopWidget tempLoopWidget;

    public UITexture background;

    public GameObject newTip;

    public UILabel titleLabel;

    public List<UILabel> tagLabelList = new List<UILabel>();

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetInfo(StoryLineInfoClassNew temp)
    {
        this.gameObject.name = temp.id;

        tempLoopWidget.id = temp.id;

        ToolScript.AddTextureToDownloadList(background, temp.mainImage, DownloadImageType.Thumbnail, temp.id);

        if (temp.isTodayUpdate)
        {
            ToolScript.ActiveObj(newTip);
        }
        else
        {
            ToolScript.DisActiveObj(newTip);
        }

        titleLabel.text = temp.title;
        // Shows one label per tag up to the number of labels and hides the parents of unused
        // labels. For example, 3 labels and 2 tags hide the third label. Tags beyond the number of
        // labels are not shown.
        int max = tagLabelList.Count;
        for (int i = 0; i < max; i++)
        {
            if (i < temp.tags.Count)
            {
                ToolScript.ActiveObj(tagLabelList[i].transform.parent.gameObject);
                tagLabelList[i].text = temp.tags[i];
            }
            else
            {
                ToolScript.DisActiveObj(tagLabelList[i].transform.parent.gameObject);
            }
        }
    }
}
