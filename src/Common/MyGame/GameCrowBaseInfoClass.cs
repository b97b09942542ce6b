/*
 * Holds a crowd-funded game item's texts, animation and video data, pre-level entries, join and
 * pay counts, and a list of cloth names. GetRandomCloth and GetNextCloth both pick from
 * normalCloth and share nowCloth, so a random pick avoids whatever either method returned last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameCrowBaseInfoClass
{
	public class videoInfo
	{
		public string imageUrl = string.Empty;

		public string videoUrl = string.Empty;
	}

	public class preLvInfo
	{
		public string id = string.Empty;

		public string url = string.Empty;

		public string PreInfo = string.Empty;

		public string text = string.Empty;

		public string num = string.Empty;

		public float h;
	}

	public string id = string.Empty;

	public string ani = string.Empty;

	public string aniMd5 = string.Empty;

	public string aniComMd5 = string.Empty;

	public string title = string.Empty;

	public float programInfoH;

	public string programInfo = string.Empty;

	public string PreInfo = string.Empty;

	public float PreInfoH;

	public string PreCloth = string.Empty;

	public List<string> normalCloth = new List<string>();

	public List<videoInfo> videoList = new List<videoInfo>();

	public List<preLvInfo> preLvList = new List<preLvInfo>();

	public string joinNumber = "0";

	public string CrowNowNumber = "0";

	public string CrowMaxNumber = "1";

	public int nowClothNumber;

	public string endTime = string.Empty;

	public string iJoinNumber = "0";

	public List<string> iOwnPreId = new List<string>();

	public string maxPayUserName = string.Empty;

	public string maxPayNumber = string.Empty;

	public Dictionary<string, string> preJoinNumber = new Dictionary<string, string>();

	public Dictionary<string, string> preJoinMoneyNumber = new Dictionary<string, string>();

	private string nowCloth = string.Empty;

	/// <summary>
	/// Returns null on an empty list. It redraws while the pick equals nowCloth and gives up after
	/// 101 redraws, so a one-item list returns that item again.
	/// </summary>
	public string GetRandomCloth()
	{
		int count = this.normalCloth.Count;
		if (count == 0)
		{
			return null;
		}
		int num = 0;
		int index = UnityEngine.Random.Range(0, count);
		string cloth = this.normalCloth[index];
		while (cloth == this.nowCloth)
		{
			index = UnityEngine.Random.Range(0, count);
			cloth = this.normalCloth[index];
			num++;
			if (num > 100)
			{
				break;
			}
		}
		this.nowCloth = cloth;
		return this.nowCloth;
	}

	/// <summary>
	/// Steps round-robin through normalCloth and returns string.Empty, not null, on an empty list;
	/// with three items the index runs 0, 1, 2, 0.
	/// </summary>
	public string GetNextCloth()
	{
		if (this.normalCloth.Count == 0)
		{
			return string.Empty;
		}
		// If the index is past a list that has shrunk, the previous cloth is returned and the
		// index is reduced modulo the count.
		if (this.nowClothNumber < this.normalCloth.Count)
		{
			this.nowCloth = this.normalCloth[this.nowClothNumber];
		}
		this.nowClothNumber++;
		this.nowClothNumber %= this.normalCloth.Count;
		return this.nowCloth;
	}
}
