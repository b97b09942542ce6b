/// <summary>
/// Holds the image and name of one base search kind.
/// </summary>
public class BaseSearchKindInfoClass
{
	public string image = string.Empty;

	public string name = string.Empty;
}
