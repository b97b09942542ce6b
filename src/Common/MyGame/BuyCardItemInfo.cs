/*
 * Holds one pay entry: its id, amount, paying user, first-entry flag and end time.
 */
using System;
using UnityEngine;

public class BuyCardItemInfo
{
	public string id = string.Empty;

	public int WidgetSize;

	public string payNumber = "0";

	public UserBaseInfo userInfo;

	public bool isFirst;

	public DateTime endTime = default(DateTime);
}
