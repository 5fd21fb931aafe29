using UnityEngine;

/// <summary>
/// Logs Tnk Ad SDK callbacks and reacts to the ad close type.
/// </summary>
public class TnkHandler : TnkAd.EventHandler
{
	/// <summary>
	/// Checked in onLoad, whose branch is empty.
	/// </summary>
	public bool isOkToShow = true;
	
	//@동영상 광고(Watch Video) 플레이 완료 이벤트
	public override void onVideoCompleted(bool skipped)
	{
		Debug.Log("#### onVideoCompleted " + skipped);
	}
	
	//@플레이 포인트 조회에 성공했다면 조회되는 포인트 값이 넘어옴
	public override void onReturnQueryPoint (int point)
	{
		Debug.Log("##### onReturnQueryPoint " + point);
	}
	
	//@포인트형 아이템 구매가 완료되었을때 이벤트 (포인트 차감,쿠폰 사용방식으로 판매하고 싶을때 사용)
	public override void onReturnPurchaseItem (long curPoint, long seqId)
	{
		Debug.Log("##### onReturnPurchaseItem point = " + curPoint);
		Debug.Log("##### onReturnPurchaseItem seqId = " + seqId);
		
	}
	
	//@플레이 포인트 지급내역 조회에 성공했다면 결과 [-1:실패 / 0:승인 / 1:승인대기 / 2:승인]
	public override void onReturnQueryPublishState (int state)
	{
		Debug.Log("##### onReturnQueryPublishState " + state);
	}
	
	//@특정 조건으로 띄우기에서는 이 이벤트의 호출을 기다렸다 특정 뷰를 보여줌
	public override void onClose (int type)
	{
		Debug.Log("##### TnkAd.Listener onClose " + type);	
		
		// Type 2 quits the application; type 0 notifies CompleteFreeCharge, and no receiver is
		// required.
		if(type == 2)
			Application.Quit();
		else if(type == 0)
			gameObject.SendMessage("CompleteFreeCharge", SendMessageOptions.DontRequireReceiver);
	}
	
	//@단순 에러 메시지
	public override void onFailure(int errCode)
	{
		Debug.Log("##### TnkAd.Listener onFailure " + errCode);
	}
	
	//@배너,팝업,동영상에서 모두 호출된다.배너는 광고를 정상적으로 로딩하고 화면에 보여준다.팝업에서는 이벤트가 오면 팝업을 띄운다.동영상에서는 이 이벤트가 오면 동영상을 다운로드해둔다.
	public override void onLoad ()
	{
		Debug.Log("##### TnkAd.Listener onLoad "); //광고가 로드되었을 때
		
		if( isOkToShow )
		{
			
		}
	}
	
	//@배너,팝업,동영상에서 모두 호출된다.배너는 지원하지 않는다.팝업에서는 팝업이 보여지는 시점에 호출된다.동영상은 이벤트 시점에 바로 보여줘야한다.
	public override void onShow()
	{
		Debug.Log("##### TnkAd.Listener onShow "); //광고가 화면에 표시된 직후
	}
	
}
