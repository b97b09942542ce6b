/*
 * Holds a video record, whose goto URL GetVideoUrl returns (null when unset), and a story goto
 * record that SetImgUrl stores and GetImgUrl hands back unchanged.
 */
using UnityEngine;

public class ImgInfo : MonoBehaviour {

    private VideoInfoClass mvideoinfo = new VideoInfoClass();
    private string ImgUrl = string.Empty;
    private ReplyInfoClass.StoryGotoInfo gotoInfo;

    public void SetImgInfo(VideoInfoClass videoinfo)
    {
        mvideoinfo = videoinfo;
    }

    public string GetVideoUrl()
    {
        if (mvideoinfo.gotoUrl!=null)
        {
            return mvideoinfo.gotoUrl;
        }

        return null;
    }


    public void SetImgUrl(ReplyInfoClass.StoryGotoInfo info)
    {
        gotoInfo = info;
    }

    public ReplyInfoClass.StoryGotoInfo GetImgUrl()
    {
        return gotoInfo;
    }

}
