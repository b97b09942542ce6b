/// <summary>
/// Holds a hot story's ids, cover image, title, author, info, and its view, like and share counts
/// as strings.
/// </summary>
public class HotStoryInfoClass
{
	public string storyId = string.Empty;

	public string firstChapterId = string.Empty;

	public string imageUrl = string.Empty;

	public string title = string.Empty;

	public string authorName = string.Empty;

	public string newChapterState = string.Empty;

	public string info = string.Empty;

	public string seeNumber = "0";

	public string likeNumber = "0";

	public string shareNumber = "0";
}
