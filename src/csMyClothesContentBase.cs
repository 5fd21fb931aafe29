/*
 * Base for closet content panels: holds the csMyClothes reference and offers empty virtual Start,
 * InitView and ViewClear hooks.
 */
using UnityEngine;

public class csMyClothesContentBase : MonoBehaviour 
{
	[SerializeField]
	protected csMyClothes	_clothes;

	// Use this for initialization
	virtual protected void Start () 
	{
	}
	
	private void OnDestroy()
	{
	}

	public virtual void InitView()
	{
	}

	public virtual void ViewClear()
	{
	}
}
