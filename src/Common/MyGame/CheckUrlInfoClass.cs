/*
 * Tracks size lookups for a list of urls, with "-1" marking a size that is not yet known.
 */
using System.Collections.Generic;

public class CheckUrlInfoClass
{
	public bool isOver;

	public List<string> urlList = new List<string>();

	public List<string> widthList = new List<string>();

	public List<string> heightList = new List<string>();

	/// <summary>
	/// Call this after filling urlList, because Over indexes widthList up to urlList's count.
	/// </summary>
	public void SetInfo()
	{
		this.widthList.Clear();
		this.heightList.Clear();
		int i = 0;
		int count = this.urlList.Count;
		while (i < count)
		{
			this.widthList.Add("-1");
			this.heightList.Add("-1");
			i++;
		}
	}

	/// <summary>
	/// Returns true once no width is "-1", and stores the result in isOver; an empty urlList gives
	/// true.
	/// </summary>
	public bool Over()
	{
		bool flag = true;
		int i = 0;
		int count = this.urlList.Count;
		while (i < count)
		{
			if (this.widthList[i] == "-1")
			{
				flag = false;
				break;
			}
			i++;
		}
		this.isOver = flag;
		return flag;
	}
}
