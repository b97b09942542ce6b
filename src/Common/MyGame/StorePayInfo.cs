/// <summary>
/// Holds seven short-named strings for one store payment.
/// </summary>
public class StorePayInfo
{
	public string gdid = string.Empty;

	public string pay = string.Empty;

	public string kd = string.Empty;

	public string num = string.Empty;

	public string na = string.Empty;

	public string addr = string.Empty;

	public string ph = string.Empty;
}
