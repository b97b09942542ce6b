/// <summary>
/// Holds an id, info text and required count, each set from the constructor's matching argument.
/// </summary>
public class BoxActiveItemInfoClass
{
	public string id = string.Empty;

	public string info = string.Empty;

	public int needNumber = 1000;

    public BoxActiveItemInfoClass(string tempId, string tempInfo, int tempNeedNumber)
	{
		this.id = tempId;
		this.info = tempInfo;
		this.needNumber = tempNeedNumber;
	}
}
