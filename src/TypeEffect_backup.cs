/*
 * Runs the same typing reveal as TypeEffect, but draws with GUI.Label in OnGUI at the rectangle
 * and font size given through SetRect and SetFontSize. OnGUI can run several times a frame, and
 * each call redraws the current prefix.
 */
using UnityEngine;

public class TypeEffect_backup : MonoBehaviour
{
	
	public	string	mText;
	private int		mFontSize;
	
	private int		mOffset;
	private float	mNextChar;
	public int		charsPerSecond = 1;
	public bool		boolDon = false;
	private Rect	mRec;

	void OnGUI ()
	{
		string		str = string.Empty;

		if (mText == null)
			return ;
		// Set on every call because GUI.skin is global, and other OnGUI code can change it.
		GUI.skin.label.fontSize = mFontSize;
		if (mOffset < mText.Length)
		{

			if (mNextChar <= Time.time)
			{
				float	seconds = 1f / charsPerSecond;
				mNextChar = Time.time + seconds;
				str	= mText.Substring(0, ++mOffset);
				GUI.Label(mRec, str);
			}
			else
			{
				str	= mText.Substring(0, mOffset);
				GUI.Label(mRec, str);
			}
		}
		else
		{
			boolDon = true;
			GUI.Label(mRec, mText);
		}
	}
	
	public void	SetRect(Rect rec)
	{
		mRec = rec;
	}
	
	public void SetFontSize(int fontSize)
	{
		mFontSize	= fontSize;
	}
	
	public void SetText(string str)
	{
		boolDon = false;
		mOffset = 0;
		mText = str;
	}

	public void Stop()
	{
		if (mText != null)
			mOffset = mText.Length;
	}
	
	public void Restart()
	{
		mOffset = 0;
		mNextChar= 0;
		mText = string.Empty;
	}
	
}
