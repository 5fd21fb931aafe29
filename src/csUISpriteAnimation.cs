using UnityEngine;

/// <summary>
/// Plays the sprite frames namePrefix1 to namePrefix{frameCount} on this object's UISprite at
/// framesPerSecond, once or looping. Reset starts it again from the first frame.
/// </summary>
[RequireComponent(typeof(UISprite))]
public class csUISpriteAnimation : MonoBehaviour {
	[SerializeField]
	private int framesPerSecond = 30;

	[SerializeField]
	private string namePrefix = string.Empty;

	[SerializeField]
	private int frameCount;

	[SerializeField]
	private bool loop = false;

	private UISprite mSprite;
	private float mDelta = 0f;
	private int mIndex = 0;
	private bool mActive = true;

	void Start () {
		mSprite = GetComponent<UISprite>();
		setFrame();
	}

	void Update () {
		if (!mActive || frameCount <= 0 || framesPerSecond <= 0)
			return;

		mDelta += Time.deltaTime;
		float rate = 1f / framesPerSecond;

		while (mDelta >= rate)
		{
			mDelta -= rate;
			mIndex++;

			if (mIndex >= frameCount)
			{
				if (!loop)
				{
					// The last frame stays on screen until the next Reset.
					mIndex = frameCount - 1;
					mActive = false;
					break;
				}
				mIndex = 0;
			}
		}
		setFrame();
	}

	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		setFrame();
	}

	private void setFrame()
	{
		if (mSprite == null)
			mSprite = GetComponent<UISprite>();
		if (mSprite != null && frameCount > 0)
		{
			mSprite.spriteName = namePrefix + (mIndex + 1);
		}
	}
}
