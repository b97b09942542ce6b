/*
 * Holds a video's preview image url and size and a link to open.
 */
using UnityEngine;

public class VideoInfoClass
{
	public string imageUrl = string.Empty;

	public Vector2 imageSize = new Vector2(0f, 0f);

	public string gotoUrl = string.Empty;
}
