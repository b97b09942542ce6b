/*
 * Holds a forum's cards as an id list and an id-keyed dictionary, plus a refresh time, a new-card
 * flag and an ad count.
 */
using System.Collections.Generic;

public class ForumInfoClass
{
	public string id = string.Empty;

	public string name = string.Empty;

	public List<string> cardIdList = new List<string>();

	public string RefTime = string.Empty;

	public Dictionary<string, CardSampleInfoClass> cardTable = new Dictionary<string, CardSampleInfoClass>();

	public bool ownNewCard;

	public int ADNumber;

	/// <summary>
	/// Returns the card for id, or null when the dictionary lacks it.
	/// </summary>
	public CardSampleInfoClass CardListOwnedCardId(string id)
	{
		if (this.cardTable.ContainsKey(id))
		{
			return this.cardTable[id];
		}
		return null;
	}
}
