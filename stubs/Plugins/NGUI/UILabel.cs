// Stand-in for NGUI's UILabel: keeps its text and style; its height follows the wrapped lines (fixed character widths: full-width characters fontSize, others half of it).
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	static readonly Regex sSymbol = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|url=[^\]]*|/url)\]");

	string mText = "";
	int mFontSize = 16;
	int mSpacingX = 0;
	int mSpacingY = 0;
	Color mEffectColor = Color.black;

	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? "";
			if (v == mText) return;
			mText = v;
			ProcessText();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			if (value == mFontSize || value < 1) return;
			mFontSize = value;
			ProcessText();
		}
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set
		{
			if (value == mSpacingX) return;
			mSpacingX = value;
			ProcessText();
		}
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set
		{
			if (value == mSpacingY) return;
			mSpacingY = value;
			ProcessText();
		}
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		ProcessText();
	}

	public override void MarkAsChanged()
	{
		ProcessText();
	}

	protected override void OnResize()
	{
		base.OnResize();
		ProcessText();
	}

	bool mProcessing;

	/// <summary>The height grows or shrinks to the lines the text wraps into at the label's width.</summary>
	void ProcessText()
	{
		if (mProcessing) return;
		mProcessing = true;
		List<string> urls;
		List<int> urlStart, urlEnd;
		string plain = Strip(mText, out urls, out urlStart, out urlEnd);
		int lines = WrapLines(plain).Count;
		if (lines < 1) lines = 1;
		// The height always follows the wrapped lines, as with NGUI's ResizeHeight overflow;
		// NGUI's own default overflow, ShrinkContent, keeps the height and shrinks the font
		// instead.
		height = lines * mFontSize + (lines - 1) * mSpacingY;
		mProcessing = false;
	}

	float CharWidth(char c)
	{
		bool full = c >= 0x1100 && (c <= 0x115f || (c >= 0x2e80 && c <= 0xa4cf) || (c >= 0xac00 && c <= 0xd7a3) || (c >= 0xf900 && c <= 0xfaff) || (c >= 0xfe30 && c <= 0xfe4f) || (c >= 0xff00 && c <= 0xff60) || (c >= 0xffe0 && c <= 0xffe6) || char.IsSurrogate(c));
		return (full ? mFontSize : mFontSize * 0.5f) + mSpacingX;
	}

	/// <summary>Start and end (exclusive) index in the plain text of each printed line.</summary>
	List<int[]> WrapLines(string plain)
	{
		List<int[]> lines = new List<int[]>();
		int start = 0;
		float x = 0f;
		for (int i = 0; i < plain.Length; ++i)
		{
			char c = plain[i];
			if (c == '\n')
			{
				lines.Add(new int[] { start, i });
				start = i + 1;
				x = 0f;
				continue;
			}
			if (c == '\r') continue;
			float w = CharWidth(c);
			if (x + w > mWidth && i > start)
			{
				lines.Add(new int[] { start, i });
				start = i;
				x = 0f;
			}
			x += w;
		}
		lines.Add(new int[] { start, plain.Length });
		return lines;
	}

	/// <summary>The text without NGUI's symbols ([ff0000], [-], [b], [url=...]...), with the span of each link.</summary>
	static string Strip(string text, out List<string> urls, out List<int> urlStart, out List<int> urlEnd)
	{
		urls = new List<string>();
		urlStart = new List<int>();
		urlEnd = new List<int>();
		StringBuilder sb = new StringBuilder();
		int pos = 0;
		foreach (Match m in sSymbol.Matches(text))
		{
			sb.Append(text, pos, m.Index - pos);
			pos = m.Index + m.Length;
			string tag = m.Value;
			if (tag.StartsWith("[url="))
			{
				urls.Add(tag.Substring(5, tag.Length - 6));
				urlStart.Add(sb.Length);
				urlEnd.Add(-1);
			}
			else if (tag == "[/url]" && urlEnd.Count > 0 && urlEnd[urlEnd.Count - 1] < 0)
			{
				urlEnd[urlEnd.Count - 1] = sb.Length;
			}
		}
		sb.Append(text, pos, text.Length - pos);
		for (int i = 0; i < urlEnd.Count; ++i)
			if (urlEnd[i] < 0) urlEnd[i] = sb.Length;
		return sb.ToString();
	}

	/// <summary>The [url=...] link printed at that world position, or null.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		List<string> urls;
		List<int> urlStart, urlEnd;
		string plain = Strip(mText, out urls, out urlStart, out urlEnd);
		if (urls.Count == 0) return null;

		Vector3 local = NGUIMath.WorldToLocal(transform, worldPos);
		Vector3 topLeft = LocalCorner(1);
		float lineHeight = mFontSize + mSpacingY;
		int line = (int)System.Math.Floor((topLeft.y - local.y) / lineHeight);
		List<int[]> lines = WrapLines(plain);
		if (line < 0 || line >= lines.Count) return null;

		int index = -1;
		// Each line is taken to start at the label's left edge, with no alignment applied, while
		// NGUI finds the character from where it was actually printed.
		float x = topLeft.x;
		for (int i = lines[line][0]; i < lines[line][1]; ++i)
		{
			float w = CharWidth(plain[i]);
			if (local.x >= x && local.x < x + w)
			{
				index = i;
				break;
			}
			x += w;
		}
		if (index < 0) return null;
		for (int i = 0; i < urls.Count; ++i)
			if (index >= urlStart[i] && index < urlEnd[i]) return urls[i];
		return null;
	}
}
