/// <summary>
/// Holds a download's url, expected MD5, download path and target path.
/// </summary>
public class DownloadConfigInfoClass
{
	public string url;

	public string md5;

	public string downloadPath;

	public string targetPath;
}
