/*
 * Fills an ad record from a decoded Hashtable: id, image url and open url are read for every ad,
 * and the remaining fields depend on tempType.
 */
using System.Collections;

public class ADInfo
{
	public string id = string.Empty;

	public string type = "0";

	public int waitTime = 5;

	public string imageUrl = string.Empty;

	public string head = string.Empty;

	public string name = string.Empty;

	public string text = string.Empty;

	public string kind = string.Empty;

	public string adOpenUrl = string.Empty;

	public ADInfo(Hashtable data, string tempType)
	{
		this.type = tempType;
		this.id = Factory.GetInfo(data, "id");
		this.imageUrl = Factory.GetInfo(data, "url");
		this.adOpenUrl = Factory.GetInfo(data, "adOpenUrlAndroid");
		if (this.type == "0")
		{
			this.head = Factory.GetInfo(data, "head");
			this.name = Factory.GetInfo(data, "name");
			this.text = Factory.GetInfo(data, "text");
			// kind comes from the data's "type" key, not from tempType.
			this.kind = Factory.GetInfo(data, "type");
		}
		else if (this.type == "1")
		{
			// int.Parse throws on a non-integer value; types other than "0" and "1" keep waitTime
			// at 5.
			this.waitTime = int.Parse(Factory.GetInfo(data, "waitTime"));
		}
	}
}
