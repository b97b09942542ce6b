/// <summary>
/// Describes one animated-head load request: its url, paths, MD5 values, target controller and
/// callback. OutMaxDownloadNumber returns false for the first six calls and true from then on.
/// </summary>
public class LoadAnimationHeadInfoClass
{
	public string url = string.Empty;

	public string filePath = string.Empty;

	public string fileDownloadPath = string.Empty;

	public string md5 = string.Empty;

	public string md5Download = string.Empty;

	public string signId = string.Empty;

	public AnimationHeadController target;

	public bool needCheckMd5 = true;

	public bool playSingle;

	public WindowManager.CallBack callback;

	private int nowDownloadNumber;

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
