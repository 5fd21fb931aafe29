using UnityEngine;

/// <summary>
/// Shows a "+count" label, then moves it with a tween that calls "close" when done.
/// </summary>
public class csCollectPop : csPopupComponentBase
{
	// UI
	[SerializeField]	private GameObject _objParticle;									// 파티클 연출
	[SerializeField]	private GameObject _objImg;											// 이미지
	[SerializeField]	private UILabel _LabelCnt;											// 숫자
	
	
	/// <summary>
	/// 초기화
	/// </summary>
	protected override void Start()
	{
		base.Start();
	}
	
	public void init( int cnt )
	{
		_LabelCnt.text = "+" + cnt;
	}
	
	private void OnPlay()
	{
		// 이미지 끄고
		_objImg.SetActive( false );
		
		// 파티클 연출 시작
		_objParticle.SetActive( true );
		PlayLabel();
	}
	
	/// <summary>
	/// 숫자 라벨을 보여주고 이동시킨 뒤 팝업을 닫는다.
	/// </summary>
	private void PlayLabel()
	{
		_LabelCnt.gameObject.SetActive( true );
		
		// Moves over 1 second after a 0.3 second delay, then calls close on this object.
		iTweenManager.MoveToY( 0.3f, 1f, _LabelCnt.gameObject, "easeOutCubic", "close", gameObject );
	}
}
