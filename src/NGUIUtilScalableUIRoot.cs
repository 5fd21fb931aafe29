/*
 * Forces the NGUI UIRoot on the same object into fixed-size scaling once at Awake. It raises the
 * virtual height when the screen is narrower than manualWidth:manualHeight, so the full design
 * width stays visible.
 */
using UnityEngine;

public class NGUIUtilScalableUIRoot : MonoBehaviour
{
	public int manualWidth = 960;
	public int manualHeight = 640;
	
	private UIRoot uiRoot_ = default( UIRoot );
	
	public float ratio{
		get{
			if ( false == uiRoot_ ){
				return 1.0f;	
			}
			
			return Screen.height / ( float )uiRoot_.manualHeight;
		}
	}
	
	private void Awake()
	{
		uiRoot_ = GetComponent<UIRoot>();
		Init();
	}
	
	private void Init()
	{
		if (!uiRoot_ || manualWidth <= 0 || manualHeight <= 0) return;
		
		int newManualHeight = manualHeight;
		// At 1024x768 with 960x640 the ratio is (768*960)/(1024*640) = 1.125, so the height
		// becomes 720. Wider screens keep 640.
		float screenWHratio = (float)(Screen.height * manualWidth) / (float)(Screen.width * manualHeight) ;
		if( 1.0f < screenWHratio ) {
			newManualHeight = (int)(newManualHeight * screenWHratio) ;
		}
		
		if (uiRoot_.scalingStyle != UIRoot.Scaling.FixedSize)
			uiRoot_.scalingStyle = UIRoot.Scaling.FixedSize;
		
		if (uiRoot_.manualHeight != newManualHeight)
			uiRoot_.manualHeight = newManualHeight;
		
		if (uiRoot_.minimumHeight > 1)
			uiRoot_.minimumHeight = 1;
		
		if (uiRoot_.maximumHeight < int.MaxValue)
			uiRoot_.maximumHeight = int.MaxValue;
	}
}
