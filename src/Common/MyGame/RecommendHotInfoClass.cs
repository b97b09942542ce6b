/// <summary>
/// Holds one recommended item's url, id, text and number, and the type and value used to open it.
/// </summary>
public class RecommendHotInfoClass
{
	public string url = string.Empty;

	public string id = string.Empty;

	public string text = string.Empty;

	public string number = string.Empty;

	public string openType = string.Empty;

	public string openValue = string.Empty;

	public string reBackinfo = string.Empty;
}
