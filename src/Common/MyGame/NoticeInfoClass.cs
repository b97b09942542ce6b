/*
 * Holds one notice's title, text, send time, state, amounts, target data, type and widget size.
 */
using System;

public class NoticeInfoClass
{
	public string id = string.Empty;

	public string title = string.Empty;

	/// <summary>
	/// sendTime starts at DateTime.MinValue until it is set.
	/// </summary>
	public DateTime sendTime = default(DateTime);

	public string info = string.Empty;

	public string nowState = string.Empty;

	public string number = string.Empty;

	public string gold = string.Empty;

	public string targetId = string.Empty;

	public string floorId = string.Empty;

	public string targetType = string.Empty;

	public string targetValue = string.Empty;

	public NoticeType type;

	public int WidgetSize;

	public bool showGoTo;
}
