/*
 * Holds an activity's ticket image, prices and prize lists, and downloads the ticket image in a
 * coroutine. MakeDownloadImage fetches the image, shows it on the given UITexture when one is
 * passed, and saves its bytes to the thumbnail folder on a background task.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveBaseInfo
{
	public string id = string.Empty;

	public Texture2D theTicket;

	public string mImageUrl = string.Empty;

	public string theTicketUrl = string.Empty;

	public int ticketNumber;

	public string name = string.Empty;

	public string info = string.Empty;

	public int changePrice;

	public List<string> myOwnIdList = new List<string>();

	public List<prizeInfo> prizeList = new List<prizeInfo>();

	public List<boxPrizeInfo> boxPrizeList = new List<boxPrizeInfo>();

    public System.Collections.IEnumerator MakeDownloadImage(UITexture tex)
	{
		// The url is first tried with the shared download prefix; on error the bare theTicketUrl
		// is tried, and if that also fails nothing is set or saved.
		WWW www = new WWW(AllTempData.sInstance.downloadImageUrl + this.theTicketUrl);
		yield return www;
		if (www.error != null)
		{
			www = new WWW(this.theTicketUrl);
			yield return www;
			if (www.error != null)
			{
				yield break;
			}
		}
		this.theTicket = www.texture;
		if (tex != null)
		{
			tex.mainTexture = this.theTicket;
		}
		byte[] bytes1 = www.bytes;
		Loom.RunAsync(delegate
		{
			string path = ToolScript.GetImagePath(DownloadImageType.Thumbnail) + ToolScript.GetFileName(this.theTicketUrl);
			System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create);
			// FileMode.Create overwrites an existing file, and BinaryWriter.Write(byte[]) writes
			// the raw bytes, so the Unicode encoding has no effect here.
			System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream, System.Text.Encoding.Unicode);
			binaryWriter.Write(bytes1);
			binaryWriter.Close();
			fileStream.Close();
		});
	}

	public class prizeInfo
	{
		public string id = string.Empty;

		public string name = string.Empty;

		public string image = string.Empty;

		public int price;

		public int number;
	}

	public class boxPrizeInfo
	{
		public string type = "0";

		public int number;
	}
}
