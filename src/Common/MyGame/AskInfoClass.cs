/*
 * Plain data for one question: id, state, type, main text and image, lists of values and images,
 * and a result.
 */
using System.Collections.Generic;

public class AskInfoClass
{
	public string id = string.Empty;

	public string state = string.Empty;

	public string type = "0";

	public string mainText = string.Empty;

	public string mainImage = string.Empty;

	public List<string> value = new List<string>();

	public List<string> image = new List<string>();

	public string result = string.Empty;
}
