/*
 * Describes one Spine load request: its atlas name, scale, parent, callback, url, paths and MD5
 * values.
 */
using UnityEngine;

public class LoadSpineInfoClass
{
	public string targetAtlasName = string.Empty;

	public bool isCloth = true;

	public Vector3 Scale = Vector3.one;

	public Transform targetParent;

	public WindowManager.CallBackIn callback;

	public string url = string.Empty;

	public string filePath = string.Empty;

	public string fileDownloadPath = string.Empty;

	public string md5 = string.Empty;

	public string md5Download = string.Empty;

	private int nowDownloadNumber;

	/// <summary>
	/// Returns false for the first six calls, counting each one, and true from the seventh call on.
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
