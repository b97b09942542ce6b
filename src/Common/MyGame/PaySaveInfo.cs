/// <summary>
/// Holds five payment strings, each copied unchanged from the matching constructor argument.
/// </summary>
public class PaySaveInfo
{
	public string uid = string.Empty;

	public string pt = string.Empty;

	public string payId = string.Empty;

	public string data = string.Empty;

	public string cid = string.Empty;

    public PaySaveInfo(string tempUid, string tempPt, string tempPayId, string tempData, string tempCid)
	{
		this.uid = tempUid;
		this.pt = tempPt;
		this.payId = tempPayId;
		this.data = tempData;
		this.cid = tempCid;
	}
}
