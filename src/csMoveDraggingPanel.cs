using UnityEngine;
using System.Collections;

/// <summary>
/// ドラッグしたアニメーションをさせる
/// </summary>
public class csMoveDraggingPanel : MonoBehaviour
{
	public float TargetX;
	/// <summary>
	/// メインのパネル
	/// </summary>
	public GameObject MainPanel;
	/// <summary>
	/// パネル
	/// </summary>
	public UIPanel Panel;

	public SpringPanel Spring;


	/// <summary>
	/// GameObjectにこのスクリプトをアサインさせる
	/// </summary>
	/// <param name="x">target x.</param>
	/// <param name="time">s times.</param>
	/// <param name="obj">Object.</param>
	public static void SetMoveDraggingPanelToX(float x,float time , GameObject obj)
	{
		// A new component is added on every call and removes itself when the tween finishes, so
		// repeated calls can leave several tweens driving the same object at once.
		csMoveDraggingPanel move = obj.AddComponent<csMoveDraggingPanel>();
		move.MainPanel = obj;
		if(move.MainPanel==null)
		{
		Debug.Log("MainPanel");
		}

		move.Panel = obj.GetComponent<UIPanel>();
		if(move.Panel==null)
		{
		Debug.Log("PANEL");
		}

		// Without a UIPanel nothing is animated and the added component is not removed.
		if (move.Panel != null)
		{
			move.moveTarget(x,time);
		}
	}

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// NGUIでスマートにアニメーションをさせるのにiTweenのonupdateを使う
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="time">Time.</param>
	public void moveTarget(float x,float time)
	{
		// iTween finds changeValue and finishedAnimation by name, so renaming either stops the
		// per-frame update or the cleanup.
		Hashtable ht = iTween.Hash(
			"from",			MainPanel.transform.localPosition.x,
			"to",			x,
			"time",			time,
			"onupdate",     "changeValue" ,
			"oncomplete",	"finishedAnimation",
			"oncompletetarget", this.gameObject,
			"easetype",		iTween.EaseType.easeInOutQuad
			);
		iTween.ValueTo(this.gameObject, ht);
	}
	/// <summary>
	/// アニメーションしている間、移動しているスクリプトを外部イベント（クリックイベント）に反応させる
	/// </summary>
	/// <param name="newValue">New value.</param>
	void changeValue(float newValue)
	{
		//ドラッグしている座標に移動
		csAssistFunc.LocalTransformSetX(MainPanel.transform, newValue);

		//クリックしたあとにスクロールすると、クリックイベントがおかしくことの対処
		if(Panel==null)
		{
			Panel = MainPanel.GetComponent<UIPanel>();
		}

		//UIPanelのアニメーション中（画面外をドラッグすると）に、クリックしたアイテムの反応しない対処
		if(Panel!=null)
		{
			Vector4 pos = Panel.clipRange;
			// The clip window moves opposite to the panel so the same content stays inside it. For
			// example, newValue 100 gives clip x -100.
			pos.x=-newValue;

			Panel.clipRange = pos;
		}


		// Keeping the SpringPanel target on the tweened x stops the spring from pulling the panel
		// back to its old target.
		Spring = MainPanel.GetComponent<SpringPanel>();
		if(Spring!=null)
		{
			Vector3 pos = Spring.target;
			pos.x=newValue;
			Spring.target = pos;
		}
	}
	/// <summary>
	/// アニメーション終了時間を知らせる
	/// </summary>
	void finishedAnimation()
	{
		Destroy(this);
	}
}
