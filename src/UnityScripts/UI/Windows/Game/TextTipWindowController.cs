/*
 * Fills a tip window with a character portrait, a speaker name and message text, using either a
 * fixed portrait and name or ones the caller passes in.
 */
using UnityEngine;

public class TextTipWindowController : TipWindowParent {

	public UITexture npc;
	public UILabel name;
	public UILabel infoLabel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetInfo(string info)
	{
		npc.mainTexture = ToolScript.GetImage ("npc_vivian_03");
		name.text = "薇薇安：";
		infoLabel.text = info;

		npc.SetPrefectPixel ();
		npc.transform.localScale = new Vector3 (1.4f, 1.4f, 1f);
	}

	public void SetInfo(string npcPath, string npcName, string info)
	{
		npc.mainTexture = ToolScript.GetImage (npcPath);
		name.text = npcName + "：";
		infoLabel.text = info;

		// The scale is set after SetPrefectPixel, which enlarges the portrait 1.4 times in x and
		// y.
		npc.SetPrefectPixel ();
		npc.transform.localScale = new Vector3 (1.4f, 1.4f, 1f);
	}

}
