/*
 * Lays out one row of quick-reply cells whose total width fits a fixed budget. SetValue and
 * OnClickChange rebuild idList and infoList from QuicklyReplayManager's text dictionary. The texts
 * are grouped by length into analysisArray, and random entries are drawn while they still fit.
 * SetInfo then creates one cell per entry from left to right. A click passes the cell's name, the
 * id of its text, to clickCallback, and a one-second lock blocks repeat clicks.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuickReplyController : MonoBehaviour
{
	public WindowManager.CallBack likeCallback;

	public WindowManager.CallBackIn clickCallback;

	public GameObject cellPrefab;

	public GameObject ChangeButton;

	private List<string> infoList = new List<string>();

	private List<string> idList = new List<string>();

	private List<GameObject> objList = new List<GameObject>();

	private Dictionary<string, string> textArray = new Dictionary<string, string>();

	private List<List<string>> analysisArray = new List<List<string>>();

	private bool lockTime;

	private float nowTime;

	private float maxLockTime = 1f;

	/// <summary>
	/// Width budget in GetLengthToValue units. The smaller value 496 is used when the change button
	/// is shown, and 620 when it is hidden.
	/// </summary>
	private int showMaxValue = 496;

	private void Start()
	{
	}

	private void Update()
	{
		if (lockTime)
		{
			nowTime += Time.deltaTime;
			if (nowTime >= maxLockTime)
			{
				lockTime = false;
			}
		}
	}

	public void SetValue(bool showLike, bool showFloor2)
	{
		// The argument is overwritten with false, so only the like entry can ever be prefixed to
		// the row.
		showFloor2 = false;
		if (QuicklyReplayManager.imageArray.Count > 5)
		{
			showMaxValue = 496;
			ToolScript.ActiveObj(ChangeButton);
		}
		else
		{
			showMaxValue = 620;
			ToolScript.DisActiveObj(ChangeButton);
		}
		GetRandomWithoutValue(showLike, showFloor2);
		SetInfo();
	}

	private void SetInfo()
	{
		ToolScript.DestoryGameobjectList(objList);
		objList.Clear();
		float val = 0f;
		int i = 0;
		for (int count = idList.Count; i < count; i++)
		{
			val = CreateItem(idList[i], infoList[i], val);
		}
	}

	private float CreateItem(string name, string text, float starPosition)
	{
		GameObject gameObject = (GameObject)Object.Instantiate(cellPrefab);
		gameObject.transform.parent = base.transform;
		gameObject.transform.localEulerAngles = Vector3.zero;
		gameObject.transform.localScale = Vector3.one;
		gameObject.name = name;
		UIEventListener.Get(gameObject).onClick = OnClickItem;
		Transform transform = gameObject.transform.FindChild("Label");
		if (transform != null)
		{
			UILabel component = transform.GetComponent<UILabel>();
			if (component != null)
			{
				component.text = text;
			}
		}
		int num = (int)GetCellLength(text);
		gameObject.GetComponent<UISprite>().width = num;
		// Each cell is centred on its own width. With starPosition 0 and width 80: x = 0 + 20 + 40
		// - 320 = -260, and the returned start for the next cell is 100, so each cell has a 20 gap
		// before it.
		gameObject.transform.localPosition = new Vector3(starPosition + 20f + (float)(num / 2) - 320f, 0f, 0f);
		objList.Add(gameObject);
		return 20f + starPosition + (float)num;
	}

	public void OnClickChange()
	{
		GetRandom();
		SetInfo();
	}

	/// <summary>
	/// Update clears lockTime after maxLockTime seconds. Clicks within one second of the last
	/// accepted one are ignored.
	/// </summary>
	public void OnClickItem(GameObject go)
	{
		if (!lockTime)
		{
			nowTime = 0f;
			lockTime = true;
			if (clickCallback != null)
			{
				clickCallback(go.name);
			}
		}
	}

	/// <summary>
	/// Fixed entries go in first and are removed from the pool before the random fill. Each
	/// reserves its width plus the 20 gap: 100 = 80 + 20 for a two-character text, 124 = 104 + 20
	/// for a three-character one.
	/// </summary>
	private void GetRandomWithoutValue(bool showLike, bool showFloor2)
	{
		idList.Clear();
		infoList.Clear();
		textArray = QuicklyReplayManager.GetTextArrayDic();
		SetAnalysisInfo();
		float num = 0f;
		if (showLike)
		{
			idList.Add(QuicklyReplayManager.GetTypeThoughName("点赞"));
			infoList.Add("点赞");
			textArray = QuicklyReplayManager.GetTextArrayDic();
			textArray.Remove(QuicklyReplayManager.GetTypeThoughName("点赞"));
			SetAnalysisInfo();
			num += 100f;
		}
		if (showFloor2)
		{
			idList.Add(QuicklyReplayManager.GetTypeThoughName("抢沙发"));
			infoList.Add("抢沙发");
			textArray = QuicklyReplayManager.GetTextArrayDic();
			textArray.Remove(QuicklyReplayManager.GetTypeThoughName("抢沙发"));
			SetAnalysisInfo();
			num += 124f;
		}
		// Keeps drawing until the budget is used up or no remaining text fits in what is left.
		while (num < (float)showMaxValue)
		{
			float randomInfo = GetRandomInfo((float)showMaxValue - num);
			if (randomInfo == -1f)
			{
				break;
			}
			num += randomInfo + 20f;
		}
	}

	private void GetRandom()
	{
		idList.Clear();
		infoList.Clear();
		textArray = QuicklyReplayManager.GetTextArrayDic();
		SetAnalysisInfo();
		for (float num = 0f; num < (float)showMaxValue; num += 0f)
		{
			float randomInfo = GetRandomInfo((float)showMaxValue - num);
			if (randomInfo == -1f)
			{
				break;
			}
			num += randomInfo + 20f;
		}
	}

	/// <summary>
	/// Picks a random non-empty length bucket whose width plus the 20 gap fits maxLength, then a
	/// random text from it. The text is removed so it cannot repeat in this row. Returns its width,
	/// or -1 when nothing fits. Example: maxLength 120 allows lengths 1 (56+20) and 2 (80+20) but
	/// not 3 (104+20=124).
	/// </summary>
	private float GetRandomInfo(float maxLength)
	{
		List<int> notNullList = GetNotNullList();
		List<int> list = new List<int>();
		if (notNullList.Count == 0)
		{
			return -1f;
		}
		int i = 0;
		for (int count = notNullList.Count; i < count; i++)
		{
			if (GetLengthToValue(notNullList[i] + 1) + 20f <= maxLength)
			{
				list.Add(notNullList[i]);
			}
		}
		if (list.Count == 0)
		{
			return -1f;
		}
		int index = Random.Range(0, list.Count);
		index = list[index];
		int index2 = Random.Range(0, analysisArray[index].Count);
		string text = analysisArray[index][index2];
		idList.Add(QuicklyReplayManager.GetTypeThoughName(text));
		infoList.Add(text);
		analysisArray[index].Remove(text);
		return GetLengthToValue(index + 1);
	}

	private float GetCellLength(string text)
	{
		int length = text.Length;
		float lengthToValue = GetLengthToValue(length);
		return lengthToValue;
	}

	/// <summary>
	/// Width is 56 for one character plus 24 for each further one, up to 7 characters. Any other
	/// count yields 0.
	/// </summary>
	private float GetLengthToValue(int number)
	{
		float result = 0f;
		switch (number)
		{
		case 1:
			result = 56f;
			break;
		case 2:
			result = 80f;
			break;
		case 3:
			result = 104f;
			break;
		case 4:
			result = 128f;
			break;
		case 5:
			result = 152f;
			break;
		case 6:
			result = 176f;
			break;
		case 7:
			result = 200f;
			break;
		}
		return result;
	}

	/// <summary>
	/// Seven buckets, where index = text length - 1, cover lengths 1 to 7. Texts repeated under
	/// different keys collapse into one entry.
	/// </summary>
	private void SetAnalysisInfo()
	{
		analysisArray.Clear();
		for (int i = 0; i < 7; i++)
		{
			analysisArray.Add(new List<string>());
		}
		foreach (KeyValuePair<string, string> text in textArray)
		{
			int length = GetLength(text.Value);
			if (!analysisArray[length - 1].Contains(text.Value))
			{
				analysisArray[length - 1].Add(text.Value);
			}
		}
	}

	private int GetLength(string info)
	{
		return info.Length;
	}

	private bool LeastAreNull(int value)
	{
		value++;
		bool result = true;
		for (int i = 0; i < value; i++)
		{
			if (i < analysisArray.Count && analysisArray[i].Count != 0)
			{
				result = false;
				break;
			}
		}
		return result;
	}

	private List<int> GetNotNullList()
	{
		List<int> list = new List<int>();
		int i = 0;
		for (int count = analysisArray.Count; i < count; i++)
		{
			if (analysisArray[i].Count != 0)
			{
				list.Add(i);
			}
		}
		return list;
	}
}
