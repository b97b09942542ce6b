/*
 * Builds the reply lines for one card entry from a ReplyInfoClass. It also offers report and
 * show-more actions, which pass that same info on to other windows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReplyList : MonoBehaviour
{
	public GameObject ReplyItem;

	public GameObject btns;

	public GameObject parent;

	public GameObject lines;

	private GameObject repBtn;

	private List<ReplyInfoClass.ReplyText> replyinfos;

	private ReplyInfoClass info;

	public bool isShow;

	public void InitReplys(ReplyInfoClass temp, int count)
	{
		info = temp;
		replyinfos = temp.info;
		for (int i = 0; i < replyinfos.Count; i++)
		{
			if (i >= count)
			{
				continue;
			}
			GameObject gameObject = (GameObject)Object.Instantiate(ReplyItem);
			gameObject.name = i.ToString("D5");
			gameObject.transform.FindChild("Icon").gameObject.SetActive(replyinfos[i].isSender);
			if (isShow)
			{
				gameObject.GetComponent<UILabel>().text = "[486f90ff]" + replyinfos[i].otherName + "：[-][494949ff]" + replyinfos[i].text + "[-]  [a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(replyinfos[i].releaseTime, false, 1);
			}
			else if (i <= count)
			{
				gameObject.GetComponent<UILabel>().text = "[486f90ff]" + replyinfos[i].otherName + "：[-][494949ff]" + replyinfos[i].text + "[-]  [a1a1a1ff]" + ToolScript.GetSubNowTimeFormat(replyinfos[i].releaseTime, false, 1);
			}
			gameObject.transform.parent = parent.transform;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.identity;
			gameObject.SetActive(true);
			if (i == 0)
			{
				GameObject gameObject2 = (GameObject)Object.Instantiate(lines);
				gameObject2.transform.parent = gameObject.transform;
				gameObject2.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject2.gameObject.SetActive(true);
				gameObject2.transform.localPosition = new Vector3(0f, 15f, 0f);
			}
			if (replyinfos[i].isSender)
			{
				gameObject.GetComponent<UILabel>().spacingY = 8;
			}
		}
		// The table is laid out once, after every item has been added.
		parent.GetComponent<UITable>().repositionNow = true;
	}

	public void SetBottomBtn()
	{
		btns.SetActive(false);
	}

	/// <summary>
	/// The report payload order is: the fixed value 1, card id, reply id, user id.
	/// </summary>
	public void OnBtnReport(GameObject go)
	{
		List<string> list = new List<string>();
		list.Add("1");
		list.Add(info.cardId);
		list.Add(info.id);
		list.Add(info.userId);
		WindowManager.sInstance.ShowTip(TipManagerState.WMS_Report, list);
	}

	/// <summary>
	/// Stores the info on CardDetailInfoManager, then switches to the floor info state.
	/// </summary>
	public void OnBtnShowMore()
	{
		CardDetailInfoManager.sInstance.tempReplyInfo = info;
		WindowManager.sInstance.ChangeState(WindowManagerState.WMS_FloorInfo, true);
	}
}
