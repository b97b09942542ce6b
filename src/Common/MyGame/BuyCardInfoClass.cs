/*
 * Holds one buy-card entry's text and images, gold values, pay limits, end time and pay entries.
 */
using System;
using System.Collections.Generic;

public class BuyCardInfoClass
{
	public string id = string.Empty;

	public string collectState = "0";

	public string mainImage = string.Empty;

	public string title = string.Empty;

	public string text = string.Empty;

	public List<string> imageList = new List<string>();

	public List<int> imageHeightList = new List<int>();

	public List<int> imageWidthList = new List<int>();

	public string joinUserNumber = string.Empty;

	public int nowGold;

	public int beginGold;

	public int stepGold = 1;

	public string payNumber = string.Empty;

	public int maxPayTimes = 1000;

	public float maxAddPayValue = 0.33f;

	public string buyState = "1";

	/// <summary>
	/// endTime and subTime start at DateTime.MinValue and a zero TimeSpan until they are set.
	/// </summary>
	public DateTime endTime = default(DateTime);

	public TimeSpan subTime = default(TimeSpan);

	public List<BuyCardItemInfo> payItemList = new List<BuyCardItemInfo>();

	public int iHadPayTimes;
}
