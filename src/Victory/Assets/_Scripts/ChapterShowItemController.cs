using UnityEngine;

public class ChapterShowItemController : MonoBehaviour
{
    public UITexture image;
    public UILabel title;
    public UILabel number;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInfo(StoryChapterInfoClass temp)
    {
        ToolScript.AddTextureToDownloadList(image, temp.mainImage, DownloadImageType.Thumbnail, false);
        // ChapterName "3" with title "X" shows as "第3话 X".
        title.text = "第" + temp.ChapterName + "话 " + temp.title;
    }
}
