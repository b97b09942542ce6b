/// <summary>
/// Holds a user's uuid, name, address and number.
/// </summary>
public class UserTureInfo
{
	public string uuid = string.Empty;

	public string name = string.Empty;

	public string address = string.Empty;

	public string number = string.Empty;
}
