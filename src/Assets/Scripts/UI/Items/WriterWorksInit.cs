/*
 * Fills one item's texture and labels from a CardSampleInfoClass record, passing its userHead to
 * ToolScript's download list as a thumbnail tagged with signId.
 */
using UnityEngine;

public class WriterWorksInit : MonoBehaviour {
	public UITexture worksShowPhoto;
	public UILabel Title;
	public UILabel WriterInfo;
	public UILabel DesInfo;
	public UILabel LastUpdate;
	string NikeName;
	
	public void Init(CardSampleInfoClass info,string signId)
	{
		ToolScript.AddTextureToDownloadList(worksShowPhoto,info.userHead,DownloadImageType.Thumbnail,signId);
		NikeName = info.userName;
		Title.text = info.title;
		WriterInfo.text = NikeName;
		DesInfo.text = info.text;
		// This label is fixed text and does not come from info.
		LastUpdate.text = "当前更新至第0期";
	}
}
