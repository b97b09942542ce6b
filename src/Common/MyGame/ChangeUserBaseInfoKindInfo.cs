/// <summary>
/// Holds the name, id and info text of one kind.
/// </summary>
public class ChangeUserBaseInfoKindInfo
{
	public string name = string.Empty;

	public string id = string.Empty;

	public string info = string.Empty;
}
