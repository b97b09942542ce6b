/// <summary>
/// Holds a short story intro's images and tip text, plus a download-finished flag.
/// </summary>
public class BeginLittelStoryInfo
{
	public string mainImage = string.Empty;

	public string tipText = string.Empty;

	public string littleImage = string.Empty;

	public bool downloadFinish;
}
