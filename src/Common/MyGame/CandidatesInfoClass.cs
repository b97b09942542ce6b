/*
 * Holds a candidate event's text and images, end time, state and prizes, with the candidate cards
 * kept both as an id list and as a dictionary keyed by id.
 */
using System;
using System.Collections.Generic;

public class CandidatesInfoClass
{
	public string id = string.Empty;

	public string title = string.Empty;

	public string text = string.Empty;

	public string mainImage = string.Empty;

	public List<string> imageList = new List<string>();

	public string candidatesCount = string.Empty;

	/// <summary>
	/// endTime starts at DateTime.MinValue until it is set.
	/// </summary>
	public DateTime endTime = default(DateTime);

	public bool collectionState;

	public string introduct = string.Empty;

	public string nowState = string.Empty;

	public List<string> candidatesIdList = new List<string>();

	public Dictionary<string, CardSampleInfoClass> candidatesTable = new Dictionary<string, CardSampleInfoClass>();

	public List<PrizeInfo> prizeList = new List<PrizeInfo>();
}
