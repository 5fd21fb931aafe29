using UnityEngine;
using System.Security.Cryptography;
using ExitGames.Client.Photon.LoadBalancing;

public class csInitAvatarItemList : MonoBehaviour
{
	[SerializeField] protected	   csTableItemManager _tableManager;

	[SerializeField] private string _kind			= "DE";

	// Use this for initialization
	void Start ()
	{
		_tableManager.StartUpdate();
	}
	
	/// <summary>
	/// Table items are cleared when this list is destroyed, so none outlive it.
	/// </summary>
	void OnDestroy ()
	{
		_tableManager.removeAllItem();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	void addTableItem( csAvatarItemInfo itemInfo )
	{
	}

}
