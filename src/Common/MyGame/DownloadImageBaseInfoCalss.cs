/*
 * Describes one image download request and counts how many times it has been attempted.
 */
using UnityEngine;

public class DownloadImageBaseInfoCalss
{
	public string fileName = string.Empty;

	public UITexture texture;

	public string ImageName = string.Empty;

	public DownloadImageType type;

	public string signId = string.Empty;

	public bool makePrefactPixel;

	public ToolScript.LoadFinishDelegate finishCallback;

	private int nowDownloadNumber;

	/// <summary>
	/// Returns false and counts the call for the first six calls, then true from the seventh call
	/// on; the count is never reset.
	/// </summary>
	public bool OutMaxDownloadNumber()
	{
		if (this.nowDownloadNumber >= 6)
		{
			return true;
		}
		this.nowDownloadNumber++;
		return false;
	}
}
