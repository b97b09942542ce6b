/*
 * Holds one order's item, price, pay type, quantity, state and delivery details.
 */
using System;
using System.Collections.Generic;

public class OrderInfoClass
{
	public int WidgetSize;

	public string type = "0";

	public string orderId = string.Empty;

	public string orid = string.Empty;

	public string targetId = string.Empty;

	public string image = string.Empty;

	public string title = string.Empty;

	public string payType = "0";

	public string price = string.Empty;

	public string turePrice = string.Empty;

	public string buyNumber = "1";

	public List<string> buyTypeInfo = new List<string>();

	public string goodsState = string.Empty;

	public string number = string.Empty;

	public string name = string.Empty;

	/// <summary>
	/// finishTime defaults to the local clock at the moment the object is constructed, not to
	/// DateTime.MinValue.
	/// </summary>
	public DateTime finishTime = DateTime.Now;

	public string realName = string.Empty;

	public string realAddress = string.Empty;

	public string realNumber = string.Empty;
}
