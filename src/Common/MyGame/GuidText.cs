/*
 * Holds one guide step's text, icons, location, mirror state, name and background image.
 */
using System.Collections.Generic;

public class GuidText
{
	public List<string> iconList = new List<string>();

	public string Text = string.Empty;

	public string location = "0";

	public string mirrorState = "0";

	public string name = string.Empty;

	public string BackGroundImage = string.Empty;
}
