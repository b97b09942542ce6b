/*
 * Holds an NPC prompt's location, mirror flag, icon, tip and score, either left at their defaults
 * or read from a decoded Hashtable.
 */
using System.Collections;

public class AskNPCInfo
{
	public string location = "0";

	public string mirror = "0";

	public string icon = string.Empty;

	public string tip = string.Empty;

	public string score = string.Empty;

    public AskNPCInfo()
    { }

    public AskNPCInfo(Hashtable data)
	{
		this.location = Factory.GetInfo(data, "location");
		this.mirror = Factory.GetInfo(data, "mirror");
		this.icon = Factory.GetInfo(data, "icon");
		this.tip = Factory.GetInfo(data, "tip");
		// score stays empty when the key is absent.
		if (Factory.OwnValue(data, "score"))
		{
			this.score = Factory.GetInfo(data, "score");
		}
	}
}
