/*
 * Animates the alpha, and in some modes the scale or the position, of NGUI widgets through chained
 * iTween callbacks. Start picks up any UISprite, UITexture, UIPanel or UILabel on the same
 * GameObject and, when auto-start is on, launches the mode chosen in the Inspector. Every tween
 * reports its value to ChangeAlpha, which writes it to each widget found. Most tweens also name a
 * method to run when they complete, and the looping modes alternate between two such methods
 * without end. These callbacks are found by string name, so renaming the private methods breaks
 * the chains.
 */
using UnityEngine;

public class csKira : MonoBehaviour
{
	private enum AniType
	{
		kira,
		Blink,
		Fadeout,
		FadeIn,
		BlinkOnly,
		BlinkOnlyOnetime
	}
	
	[SerializeField]
	private AniType type;
	
	[SerializeField]
	private float delay = 0.0f;

	[SerializeField]
	private float duration = 0.0f;

	[SerializeField]
	private float keepTime = 0.0f;

	[SerializeField]
	private float keepTimeOff = 0.0f;

	[SerializeField]
	private float moveOffsetY = 0.0f;

	/// <summary>
	/// Holds the base scale in x and y. A zero component counts as unset and is filled from
	/// localScale the first time StartAnimation runs.
	/// </summary>
	private Rect recSize = new Rect(0, 0, 0, 0);
	
	private float startAlpha = 0.0f;
	
	[SerializeField]
	private float targetAlpha = 0.0f;
	
	[SerializeField]
	private bool isAutoStart;

	[SerializeField]
	private UISprite sprite = null;

	[SerializeField]
	private UITexture tex = null;
	
	[SerializeField]
	private UIPanel panel = null;
	
	[SerializeField]
	private UILabel label = null;
	
	[SerializeField]
	private float originAlpha = 0.0f;
	
	[SerializeField]
	private bool isUseOriginAlpha = false;
	
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		// A component found here replaces the Inspector reference; when none exists, the
		// serialized reference is kept.
		if( this.gameObject.GetComponent<UISprite>() != null )
		{
			sprite = this.gameObject.GetComponent<UISprite>();
		}
		
		if( this.gameObject.GetComponent<UITexture>() != null )
		{
			tex = this.gameObject.GetComponent<UITexture>();
		}
		
		if( this.gameObject.GetComponent<UIPanel>() != null )
		{
			panel = this.gameObject.GetComponent<UIPanel>();
		}
		
		if( this.gameObject.GetComponent<UILabel>() != null )
		{
			label = this.gameObject.GetComponent<UILabel>();
		}
		
		
		if(isAutoStart)
		{
			switch(type) {
			case AniType.kira:
				StartAnimation();
				break;				
			case AniType.Blink:
				StartAnimationBlink();
				break;
			case AniType.BlinkOnly:
				StartAnimationBlinkOnly();
				break;
			case AniType.Fadeout:
				StartAnimationFadeout();
				break;
			case AniType.FadeIn:
				StartAnimationFadeIn();
				break;
			}
		}
	}
	
	public void setDuration( float dura )
	{
		duration = dura;
	}
	
	/// <summary>
	/// ChangeAlpha is the iTween update target, so it must stay a method named ChangeAlpha that
	/// takes one float.
	/// </summary>
	private void ChangeAlpha( float v )
	{		
		if( sprite != null)
		{
			sprite.alpha = v;
		}
		
		if( tex != null)
		{
			tex.alpha = v;
		}

		if( panel != null)
		{
			panel.alpha = v;
		}
		
		if( label != null)
		{
			label.alpha = v;
		}
		
		
	}
	
	public void StartAnimation()
	{
		
		// Because the base scale is cached, a second StartAnimation call scales from the original
		// size and not from an already shrunken one.
		if( recSize.x == 0 )
		{
			recSize.x = this.gameObject.transform.localScale.x;
		}
		
		if( recSize.y == 0 )
		{
			recSize.y = this.gameObject.transform.localScale.y;
		}
		
		// The fractional part of delay sets where each sparkle starts. For delay 2.4 and base
		// scale 1, sc = 1 * (0.4 + 0.3) = 0.7, so the sparkle begins at 70% size and alpha 0.7.
		// Results above 1 are clamped to 1.
		float sc = recSize.x * ( ( delay % 1 ) + 0.3f );
		float sc2 = recSize.y * ( ( delay % 1 ) + 0.3f );
		
		if( sc > 1 )
			sc = 1.0f;

		if( sc2 > 1 )
			sc2 = 1.0f;

		this.gameObject.transform.localScale = new Vector3(sc, sc2, 1);
		
		float a = ( delay % 1 ) + 0.3f;
		
		if( a > 1 )
			a = 1.0f;

		startAlpha = a;
		
		
		ChangeAlpha( startAlpha );
		
		StartKira();
	}
	
	private void StartKira()
	{
		
		// The first leg grows back to full scale and alpha 1 over duration - delay + 0.01 seconds;
		// for duration 1 and delay 0.4 that is 0.61 s. Kira01 then starts the endless cycle. The
		// 0.01 keeps the time above zero when delay equals duration.
		iTweenManager.ScaleTo(recSize.x, recSize.y, duration - delay + 0.01f, this.gameObject,  "Kira01", this.gameObject);
		
		iTweenManager.PlayWithHashTable(startAlpha, 1.0f, (duration - delay) + 0.01f, "ChangeAlpha", "linear", this.gameObject);
		
	}
	
	/// <summary>
	/// Kira01 and Kira02 start each other on completion. One shrinks to 30% scale and alpha 0.3,
	/// the other grows back, each over duration seconds.
	/// </summary>
	private void Kira01()
	{
		iTweenManager.ScaleTo(recSize.x * 0.3f, recSize.y * 0.3f, duration, this.gameObject,  "Kira02", this.gameObject);
		
		iTweenManager.PlayWithHashTable(1.0f, 0.3f, duration, "ChangeAlpha", "linear", this.gameObject);
		
	}

	private void Kira02()
	{
		iTweenManager.ScaleTo(recSize.x, recSize.y, duration, this.gameObject, "Kira01", this.gameObject);
		
		iTweenManager.PlayWithHashTable(0.3f, 1.0f, duration, "ChangeAlpha", "linear", this.gameObject);
		
	}
	
	public void StartAnimationBlink()
	{
		startAlpha = 0.0f;
		
		ChangeAlpha( startAlpha );

		StartBlink();
	}
	
	private void StartBlink()
	{
		iTweenManager.PlayWithHashTable(startAlpha, 1.0f, duration, delay, "ChangeAlpha", "linear", this.gameObject, "Blink01", this.gameObject);
	}
	
	private void Blink01()
	{
		// Moves the object up by moveOffsetY while the alpha holds at 1. Blink02 moves it back
		// down by the same amount, so each cycle ends where it began.
		iTweenManager.MoveTo(this.gameObject.transform.position.y + moveOffsetY, keepTime, this.gameObject);
		
		// After keepTime, the alpha fades to targetAlpha. Blink02 then waits keepTimeOff, fades
		// back to 1 and calls Blink01 again.
		iTweenManager.PlayWithHashTable(1.0f, targetAlpha, duration, keepTime, "ChangeAlpha", "linear", this.gameObject, "Blink02", this.gameObject);
	}
	
	private void Blink02()
	{
		// Undoes Blink01's upward offset in 0.1 seconds.
		iTweenManager.MoveTo(this.gameObject.transform.position.y - moveOffsetY, 0.1f, this.gameObject);
		iTweenManager.PlayWithHashTable(targetAlpha, 1.0f, duration, keepTimeOff, "ChangeAlpha", "linear", this.gameObject, "Blink01", this.gameObject);
	}	
	
	public void StartAnimationFadeout()
	{
		// When several widgets are present, later checks overwrite earlier ones, so the label's
		// alpha wins over the panel's, the panel's over the texture's, and the texture's over the
		// sprite's. isUseOriginAlpha overrides them all, and with no widget the fade starts from
		// 0.
		float a = 0.0f;
		
		if( sprite != null)
		{
			a = sprite.alpha;
		}
		
		if( tex != null)
		{
			a = tex.alpha;
		}

		if( panel != null)
		{
			a = panel.alpha;
		}
		
		if( label != null)
		{
			a = label.alpha;
		}
		
		if( isUseOriginAlpha )
		{
			a = originAlpha;
		}
		
		
		StartFadeout(a);
	}	

	private void StartFadeout(float alpha)
	{
		iTweenManager.PlayWithHashTable(alpha, 0.0f, duration, delay, "ChangeAlpha", "linear", this.gameObject);
	}	
	
	
	public void StartAnimationFadeIn()
	{
		// Uses the same order of precedence as the fade-out but has no originAlpha override; with
		// no widget, the fade starts from 0.
		float a = 0.0f;
		
		if( sprite != null)
		{
			a = sprite.alpha;
		}
		
		if( tex != null)
		{
			a = tex.alpha;
		}
		
		if( panel != null)
		{
			a = panel.alpha;
		}
		
		if( label != null)
		{
			a = label.alpha;
		}
		
		StartFadeIn(a);
	}	
	
	private void StartFadeIn(float alpha)
	{
		iTweenManager.PlayWithHashTable(alpha, 1.0f, duration, delay, "ChangeAlpha", "linear", this.gameObject);
	}		
	
	public void StartAnimationBlinkOnly()
	{
		startAlpha = 0.0f;
		
		ChangeAlpha( startAlpha );
		
		StartBlinkOnly();
	}
	
	private void StartBlinkOnly()
	{
		iTweenManager.PlayWithHashTable(startAlpha, 1.0f, duration, delay, "ChangeAlpha", "linear", this.gameObject, "BlinkOnly01", this.gameObject);
	}
	
	/// <summary>
	/// Unlike Blink, BlinkOnly changes only the alpha and leaves the position alone.
	/// </summary>
	private void BlinkOnly01()
	{
		iTweenManager.PlayWithHashTable(1.0f, targetAlpha, duration, keepTime, "ChangeAlpha", "linear", this.gameObject, "BlinkOnly02", this.gameObject);
	}
	
	private void BlinkOnly02()
	{
		iTweenManager.PlayWithHashTable(targetAlpha, 1.0f, duration, keepTimeOff, "ChangeAlpha", "linear", this.gameObject, "BlinkOnly01", this.gameObject);
	}		

	public void StartAnimationBlinkOnlyOnetime()
	{
		startAlpha = 0.0f;
		
		ChangeAlpha( startAlpha );
		
		StartBlinkOnlyOnetime();
	}
	
	private void StartBlinkOnlyOnetime()
	{
		iTweenManager.PlayWithHashTable(startAlpha, 1.0f, duration, delay, "ChangeAlpha", "linear", this.gameObject, "BlinkOnlyOnetime01", this.gameObject);
	}
	
	private void BlinkOnlyOnetime01()
	{
		// No callback is named, so the sequence stops at targetAlpha after one fade in and one
		// fade out.
		iTweenManager.PlayWithHashTable(1.0f, targetAlpha, duration, keepTime, "ChangeAlpha", "linear", this.gameObject );
	}
}
