/// <summary>
/// Pairs a prize name with a card record that is created empty.
/// </summary>
public class PrizeInfo
{
	public string prizeName;

	public CardSampleInfoClass card = new CardSampleInfoClass();
}
