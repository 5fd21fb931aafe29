using UnityEngine;

/// <summary>
/// 이벤트 외전의 각 에피정보 표현용 클래스 
/// </summary>
public class EventEpisodeInfo
{
	private string _title		=	string.Empty;	//제목
	private byte _sce_type;
	private bool _isClear;
	private string _summary		=	string.Empty;	//내용
	private string _sce_id		=	string.Empty;
	private byte _stage_no;

	/// <summary>
	/// 에피 클리어 여부 
	/// </summary>
	public bool IsClear
	{
		get{ return _isClear; }
		set{ _isClear = value;}
	}

	/// <summary>
	/// 에피 고유키 
	/// </summary>
	public string SceId
	{
		get{ return _sce_id; }
		set{ _sce_id = value;}
	}

	/// <summary>
	/// 에피 종류 번호 
	/// </summary>
	public byte SceType
	{
		get{ return _sce_type; }
		set{ _sce_type = value; }
	}

	/// <summary>
	/// 에피 몇화 인지 
	/// </summary>
	public byte StageNo
	{
		get{ return _stage_no; }
		set{ _stage_no = value;}
	}

	/// <summary>
	/// 에피스토리 내용 
	/// </summary>
	public string Summary
	{
		get{ return _summary; }
		set{ _summary = value;}
	}

	/// <summary>
	/// 에피스토리 제목
	/// </summary>
	public string Title
	{
		get{ return _title; }
		set{ _title = value;}
	}
}
