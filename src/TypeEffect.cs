/*
 * Reveals mText in _label one character at a time from Update, paced by charsPerSecond. SetText
 * starts a new string, Stop jumps to the full text, and boolDon turns true once all of it is
 * shown.
 */
using UnityEngine;

public class Nullable
{
    /// <summary>
    /// Lets a Nullable be used as a condition, true when the reference is not null.
    /// </summary>
    public static implicit operator bool(Nullable o)
    {
        return o != null;
    }
}
public class TypeEffect : MonoBehaviour
{

    [SerializeField]
    private UILabel _label;

    public string mText;

    private int mOffset;
    private float mNextChar;
    public int charsPerSecond = 1;
    public bool boolDon = false;

    // Update is called once per frame
    void Update()
    {
        string str = string.Empty;

        if (mText == null)
            return;
        if (mOffset < mText.Length)
        {
            if (mNextChar <= Time.time)
            {
                // Adds at most one character per frame: with charsPerSecond 4, a 10-character
                // string takes about 2.5 s.
                float seconds = 1f / charsPerSecond;
                mNextChar = Time.time + seconds;
                str = mText.Substring(0, ++mOffset);
                this._label.text = str;
            }
            else
            {
                str = mText.Substring(0, mOffset);
                this._label.text = str;
            }
        }
        else
        {
            boolDon = true;
            this._label.text = mText;
        }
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
        mNextChar = 0;
        mText = string.Empty;
    }

}
