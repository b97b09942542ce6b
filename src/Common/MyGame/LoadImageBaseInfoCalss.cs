/*
 * Describes an image load request: its target texture, image name, type, id and finish callback.
 */
using UnityEngine;

public class LoadImageBaseInfoCalss
{
	public UITexture texture;

	public string ImageName = string.Empty;

	public DownloadImageType type;

	public string signId = string.Empty;

	public bool makePrefactPixel;

	public ToolScript.LoadFinishDelegate finishCallback;
}
