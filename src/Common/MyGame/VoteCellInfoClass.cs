/// <summary>
/// Holds one vote option; ReplyInfoClass fills in its share, rank and selected flag.
/// </summary>
public class VoteCellInfoClass
{
	public string id = string.Empty;

	public string image = string.Empty;

	public string text = string.Empty;

	public string winNumber = string.Empty;

	public int number;

	public float sliderValue;

	public bool selectState;
}
