/// <summary>
/// Holds a game chapter's id, title and name.
/// </summary>
public class GameBaseInfoClass
{
	public string id = string.Empty;

	public string chapterTitle = string.Empty;

	public string chapterName = string.Empty;
}
