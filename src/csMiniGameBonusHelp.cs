/*
 * Popup that shows ring and heart points with a plus sign and bomb points with a minus sign. Init
 * must be called before Start, since Start writes the labels from the stored points; points never
 * set show as zero. OnGameStart closes the popup through OnBack.
 */
using UnityEngine;

public class csMiniGameBonusHelp : csPopupComponentBase
{
	[SerializeField]
	private UILabel			_labelRingPoint;
	[SerializeField]
	private UILabel			_labelHeartPoint;
	[SerializeField]
	private UILabel			_labelBombPoint;

	private int				_pointRing			= 0;
	private int				_pointHeart			= 0;
	private int				_pointBomb			= 0;
	
	/// <summary>
	/// Instantiates the MiniGame/MiniGameBonusHelp prefab under parent at scale 0.1 by 0.1 and
	/// local z -300.
	/// </summary>
	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + @"MiniGame/MiniGameBonusHelp";
		GameObject item = Instantiate(Resources.Load(path), new Vector3(0,0,0), Quaternion.identity) as GameObject;
		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}
		
		item.transform.parent = parent.transform;
	     
		item.transform.localScale = new Vector3(0.1f, 0.1f, 1.0f);
		csAssistFunc.LocalTransformSetZ(item.transform, -300.0f);
		
		return item;
	}
	
	protected override void Awake ()
	{
		base.Awake();
	}
	
	protected override void Start ()
	{
		base.Start ();

		_labelRingPoint.text = "+" + _pointRing.ToString();
		_labelHeartPoint.text = "+" + _pointHeart.ToString();
		_labelBombPoint.text = "-" + _pointBomb.ToString();
	}


	public void Init(int ring, int heart, int bomb)
	{
		_pointRing = ring;
		_pointHeart = heart;
		_pointBomb = bomb;
	}

	void OnDestroy()
	{
		
	}

	void OnGameStart()
	{
		Debug.Log ("Start");
		OnBack();
	}
}
