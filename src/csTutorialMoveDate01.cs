/*
 * Single-message popup. getObjectFromPrefab spawns the prefab under a parent at local Z -500.
 * Start fills the label with string TU00001, replacing each @s with the current character name. A
 * click destroys the popup and raises evClose.
 */
using UnityEngine;

public class csTutorialMoveDate01 : csFullSCComponentBase
{
	public delegate void onClose();
	public event onClose evClose;

	#region SerializeField Fields

	[SerializeField]
	private UILabel labelText;

	#endregion


	#region Design Messages

	public static GameObject getObjectFromPrefab(GameObject parent)
	{
		string path = C.getPrefabPath() + "Tutorial/TutorialMoveDate01";

		GameObject item = Instantiate(Resources.Load(path),
				new Vector3(0, 0, 0),
				Quaternion.identity) as GameObject;

		if (item == null)
		{
			Debug.Log("ERROR !!!! createInstance !!!!!!!!! item is null");
		}

		item.transform.parent = parent.transform;
		item.transform.localScale = new Vector3(1, 1, 1);

		// Sync Z
		csAssistFunc.LocalTransformSetZ(item.transform, -500);

		return item;
	}

	#endregion

	#region MonoBehaviour Callbacks

	protected override void Awake()
	{
		base.Awake();
	}

	protected override void Start()
	{
		base.Start();
		labelText.text = csGameManager.GetString("TU00001").Replace("@s", csGameManager.GetCurrentCharName());
	}

	#endregion

	#region Event Messages

	private void OnClick()
	{
		// Destroy takes effect at the end of the frame, so evClose subscribers still run while
		// this object exists.
		Destroy(gameObject);
		if (evClose != null)
		{
			evClose();
		}
	}

	#endregion
}
