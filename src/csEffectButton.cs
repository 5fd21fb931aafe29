/*
 * Switches a button between two looks: SetButtonEffect sets the background sprite to the on or off
 * name from the inspector and shows or hides the effect object.
 */
using UnityEngine;
using DefineNamespaceCommon;

public class csEffectButton : MonoBehaviour
{

	[SerializeField]
	private UISprite 		_spriteBG;

	[SerializeField]
	private GameObject		_objEffect;

	[SerializeField]
	private string			_strOn = string.Empty;

	[SerializeField]
	private string			_strOff = string.Empty;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void SetButtonEffect(bool b)
	{
		_spriteBG.spriteName = b ? _strOn : _strOff;

		_objEffect.SetActive(b);
	}
}
