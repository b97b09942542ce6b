/// <summary>
/// Describes a head item. needMoney and needTicket store the price as set but return it multiplied
/// by sale and truncated toward zero, so money 99 with sale 0.5 reads back as 49.
/// </summary>
public class ChangeUserBaseInfoHeadInfo
{
	public string id = string.Empty;

	public string name = string.Empty;

	public string url = string.Empty;

	private int money;

	private int ticket;

	public float sale = 1f;

	public bool normalShow = true;

	public string type = string.Empty;

	public string singleHeadUrl = string.Empty;

	public string md5 = string.Empty;

	public string md5Download = string.Empty;

	public int needMoney
	{
		get
		{
			return (int)(this.sale * (float)this.money);
		}
		set
		{
			this.money = value;
		}
	}

	public int needTicket
	{
		get
		{
			return (int)(this.sale * (float)this.ticket);
		}
		set
		{
			this.ticket = value;
		}
	}
}
