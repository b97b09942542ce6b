/*
 * Holds a guide's text steps, the current step index and an end state.
 */
using System.Collections.Generic;

public class Guidinfo
{
	public int textIndex;

	public List<GuidText> TextList = new List<GuidText>();

	public string GuidEndStates = "0";
}
