/*
 * Holds one reply with its text, images, video, user and vote data. Widget size depends on isFull,
 * and the user head filters out .gif urls. Vote results are built in order: InitVoteNumber clears
 * the totals, SetVoteNumber runs once per option, and SetSliderValue then sets each option's share
 * and rank.
 */
using System;
using System.Collections.Generic;

public class ReplyInfoClass
{
	private int WidgetPackupSize;

	private int WidgetFullSize;

	/// <summary>
	/// Returns the full size when isFull is true and the packed size otherwise. The setter changes
	/// only the full size, so SetWidgetSize is needed to set both.
	/// </summary>
	public int WidgetSize
	{
		get
		{
			if (this.isFull)
			{
				return this.WidgetFullSize;
			}
			return this.WidgetPackupSize;
		}
		set
		{
			this.WidgetFullSize = value;
		}
	}

	public void SetWidgetSize(int full, int packup)
	{
		this.WidgetPackupSize = packup;
		this.WidgetFullSize = full;
	}

	public string id = string.Empty;

	public string text = string.Empty;

	public DateTime releaseTime = default(DateTime);

	public bool isHotOrNew;

	public string cardId = string.Empty;

	public bool GetMoney;

	public string pTitle = string.Empty;

	public string floornumber = string.Empty;

	public string refreshId = string.Empty;

	public string refreshTime = string.Empty;

	public bool isBlock;

	public bool isAD;

	public bool isSender;

	public List<ReplyText> info = new List<ReplyText>();

	public List<string> imageList = new List<string>();

	public List<StoryGotoInfo> gotoTargetUrlList = new List<StoryGotoInfo>();

	public List<int> hList = new List<int>();

	public List<int> wList = new List<int>();

	public List<UserBaseInfo> joinTalkUserList = new List<UserBaseInfo>();

	public int replyType = -1;

	public string userId = string.Empty;

	private string head = string.Empty;

	public string userHeadVersion = string.Empty;

	public string animationHeadId = string.Empty;

	public string outFrameId = string.Empty;

	public string userName = string.Empty;

	public string userLv = string.Empty;

	public string userType = string.Empty;

	public string userKind = "0";

	public bool isFull = true;

	public string adOpenUrl = string.Empty;

	public List<VideoInfoClass> videoInfo = new List<VideoInfoClass>();

	public bool iWasVote;

	public string voteText = string.Empty;

	public string voteType = "0";

	public int voteCellHeight;

	public DateTime voteEndTime = default(DateTime);

	public bool voteFinish;

	public List<VoteCellInfoClass> voteInfoList = new List<VoteCellInfoClass>();

	/// <summary>
	/// max is the total vote count; num1, num2 and num3 hold the three highest option counts in
	/// descending order.
	/// </summary>
	private int max;

	private int num1;

	private int num2;

	private int num3;

	/// <summary>
	/// A head longer than four characters that ends in a lowercase ".gif" is replaced by
	/// "head/loading_gif.jpg" on both set and get.
	/// </summary>
	public string userHead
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

	public void InitVoteNumber()
	{
		this.max = 0;
		this.num1 = 0;
		this.num2 = 0;
		this.num3 = 0;
	}

	/// <summary>
	/// Adds number to max and inserts it into the top three, carrying each displaced value down to
	/// the next slot. Counts 5, 9 and 7 end as num1 9, num2 7 and num3 5; a value below all three
	/// is dropped.
	/// </summary>
	public void SetVoteNumber(int number)
	{
		this.max += number;
		if (number > this.num1)
		{
			int num = 0;
			num = number;
			number = this.num1;
			this.num1 = num;
		}
		if (number > this.num2)
		{
			int num = 0;
			num = number;
			number = this.num2;
			this.num2 = num;
		}
		if (number > this.num3)
		{
			int num = 0;
			num = number;
			number = this.num3;
			this.num3 = num;
		}
	}

	/// <summary>
	/// Counts one new vote for the option with this id and marks it selected; the top three are not
	/// recomputed.
	/// </summary>
	public void RefreshVoteState(string id)
	{
		int i = 0;
		int count = this.voteInfoList.Count;
		while (i < count)
		{
			if (this.voteInfoList[i].id == id)
			{
				this.voteInfoList[i].number++;
				this.voteInfoList[i].selectState = true;
				this.max++;
				break;
			}
			i++;
		}
	}

	/// <summary>
	/// Sets each option's share of max, or 0 when max is 0. Options whose count equals num1, num2
	/// or num3 get rank "0", "1" or "2", and the others keep their winNumber. Counts 9, 7 and 5 out
	/// of 21 give shares of about 0.43, 0.33 and 0.24.
	/// </summary>
	public void SetSliderValue()
	{
		int i = 0;
		int count = this.voteInfoList.Count;
		while (i < count)
		{
			if (this.max == 0)
			{
				this.voteInfoList[i].sliderValue = 0f;
			}
			else
			{
				this.voteInfoList[i].sliderValue = (float)this.voteInfoList[i].number / (float)max;
			}
			if (this.voteInfoList[i].number == this.num1)
			{
				this.voteInfoList[i].winNumber = "0";
			}
			else if (this.voteInfoList[i].number == this.num2)
			{
				this.voteInfoList[i].winNumber = "1";
			}
			else if (this.voteInfoList[i].number == this.num3)
			{
				this.voteInfoList[i].winNumber = "2";
			}
			i++;
		}
	}

	public struct ReplyText
	{
		public string id;

		public string uuid;

		public string otherName;

		public string text;

		public DateTime releaseTime;

		public bool isSender;
	}

	public struct StoryGotoInfo
	{
		public string url;

		public string id;
	}
}
