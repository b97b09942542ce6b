/*
 * Holds a crowdfunding project's text, images, gold totals, two end times, authors, progress steps
 * and two user lists. Each sampleUser filters its head url through headUrl.
 */
using System;
using System.Collections.Generic;

public class CrowdfundingInfoClass
{
	public string id = string.Empty;

	public string mainTitle = string.Empty;

	public string sTitle = string.Empty;

	public string text = string.Empty;

	public string mainImage = string.Empty;

	public string backgroundInfo = string.Empty;

	public List<string> imageList = new List<string>();

	public string nowState = string.Empty;

	public int nowGold;

	public int stepGold;

	/// <summary>
	/// Both end times start at DateTime.MinValue until they are set.
	/// </summary>
	public DateTime endTimePay = default(DateTime);

	public DateTime endTimePrize = default(DateTime);

	public List<AuthorUserInfo> AuthorList = new List<AuthorUserInfo>();

	public int GetPrizeNumber;

	public List<ProgressInfo> progressList = new List<ProgressInfo>();

	public List<sampleUser> topUserList = new List<sampleUser>();

	public List<sampleUser> winerList = new List<sampleUser>();

	public struct ProgressInfo
	{
		public string info;

		public int number;

		public string result;
	}

	public class sampleUser
	{
		public string uuid;

		public string headVersion;

		public UserType uTy;

		private string head = string.Empty;

		public string name;

		public string lv;

		public string countGold;

		public string userKind = "0";

		public string prizeInfo;

		/// <summary>
		/// A head value ending in a lowercase ".gif" is swapped for "head/loading_gif.jpg" both
		/// when it is set and when it is read, so "u/a.gif" is stored and returned as the
		/// placeholder. A value of exactly ".gif" (length 4) or one ending in ".GIF" is kept.
		/// </summary>
		public string headUrl
		{
			get
			{
				if (this.head.Length > 4)
				{
					string text = this.head.Substring(this.head.Length - 4, 4);
					if (text == ".gif")
					{
						this.head = "head/loading_gif.jpg";
						return this.head;
					}
				}
				return this.head;
			}
			set
			{
				this.head = value;
				if (this.head.Length > 4)
				{
					string text = this.head.Substring(this.head.Length - 4, 4);
					if (text == ".gif")
					{
						this.head = "head/loading_gif.jpg";
					}
				}
			}
		}
	}
}
