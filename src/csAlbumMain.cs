/*
 * Album main screen built on csFullSCComponentBase; its only behaviour beyond the base class is
 * OnHelp, which opens the help for the album menu.
 */
using UnityEngine;

public class csAlbumMain : csFullSCComponentBase
{
	#region members
	#endregion
	
	#region Proeprties
	#endregion

	#region function
	#endregion
	
	#region MonoBehaviour functions
	// Use this for initialization
	
	
	protected override void Awake(){
		base.Awake ();	
	}
	
	protected override void Start () {
		// 先にスーパークラスの描画系の処理流す.
		base.Start ();
	}
	
	void OnDestroy() { 
	}
	#endregion
	#region event Handler
	private void OnHelp()
	{
		csHelp.showHelp(csHelp.MenuType.ALBUM);
	}
	#endregion
}
