/*
 * Holds one letter's id, user id, send time, text and widget size.
 */
using System;

public class LetterInfoClass
{
	public int WidgetSize;

	public string id = string.Empty;

	public string userId = string.Empty;

	public DateTime sendTime = default(DateTime);

	public string info = string.Empty;
}
