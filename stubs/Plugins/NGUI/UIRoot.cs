// Stand-in for NGUI's UIRoot: holds its scaling style and the heights it scales to; nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		PixelPerfect,
		FixedSize,
		FixedSizeOnMobiles,
	}

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	/// <summary>
	/// Whether the root follows the screen's height rather than a fixed one.
	/// </summary>
	public bool automatic { get { return scalingStyle != Scaling.FixedSize; } }
}
