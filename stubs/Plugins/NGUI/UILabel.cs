// Stand-in for NGUI's UILabel: holds its text, line limit and shrink setting (and a widget's colour); nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	string mText = "";
	int mMaxLineCount = 0;
	bool mShrinkToFit = false;

	/// <summary>
	/// The text as set, with NGUI's colour markup left in it; null is kept as an empty text.
	/// </summary>
	public string text
	{
		get { return mText; }
		set { mText = (value == null) ? "" : value; }
	}

	/// <summary>
	/// The most lines the text may take; 0 is no limit.
	/// </summary>
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = Mathf.Max(value, 0); } }

	public bool shrinkToFit { get { return mShrinkToFit; } set { mShrinkToFit = value; } }

	/// <summary>
	/// The printed size in font units, counted rather than measured: one unit a character across the
	/// longest line and one unit a line down, at most maxLineCount lines.
	/// </summary>
	internal override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int count = lines.Length;
			if (mMaxLineCount > 0 && count > mMaxLineCount) count = mMaxLineCount;
			int longest = 0;
			for (int i = 0; i < count; ++i) longest = Mathf.Max(longest, lines[i].Length);
			return new Vector2(longest, count);
		}
	}
}
