/*
 * Holds a quick-reply image's url, size and text, either left empty or read from a Hashtable.
 */
using System.Collections;

public class QuicklyReplyImageInfo
{
	public string url;

	public string text;

	public string w;

	public string h;

	public QuicklyReplyImageInfo()
	{
	}

    public QuicklyReplyImageInfo(Hashtable data)
	{
		this.url = Factory.GetInfo(data, "url");
		this.w = Factory.GetInfo(data, "w");
		this.h = Factory.GetInfo(data, "h");
		// text comes from the "talk" key.
		this.text = Factory.GetInfo(data, "talk");
	}
}
