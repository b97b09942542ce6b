/*
 * Holds a store item's images, end time, buyers, prices, sale factor, buy conditions and limits.
 */
using System;
using System.Collections.Generic;

public class StoreItemInfoClass
{
	public string id = string.Empty;

	public string nowState = "3";

	public string mainTextureUrl = string.Empty;

	public string title = string.Empty;

	public DateTime endTime = DateTime.Now;

	public string surplusNumber = "0";

	public string buyUserNumber = "0";

	public List<UserBaseInfo> buyUserList = new List<UserBaseInfo>();

	public List<string> imageList = new List<string>();

	public List<int> imageHList = new List<int>();

	public List<int> imageWList = new List<int>();

	public float saleValue = 1f;

	public int needMoney = 10000;

	public int needTicket = 10000;

	public List<List<string>> buyConditionList = new List<List<string>>();

	public int MyOwnNumber;

	public int titleRectHeigth;

	public int MaxBuyNumber;

	/// <summary>
	/// The unit price is scaled and truncated before it is multiplied: needMoney 99 with saleValue
	/// 0.5 gives 49 per item, so 3 items cost 147, not 148.
	/// </summary>
	public int NeedPayMoneyNumber(int number)
	{
		return number * (int)((float)this.needMoney * this.saleValue);
	}

	/// <summary>
	/// Tickets follow the same rule: 10000 at a saleValue of 0.85 is 8500 each.
	/// </summary>
	public int NeedPayTicketNumber(int number)
	{
		return number * (int)((float)this.needTicket * this.saleValue);
	}
}
