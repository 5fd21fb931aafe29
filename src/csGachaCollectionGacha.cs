/*
 * Holds inspector references to a gacha background and three Collection groups, each with three
 * character buttons, an all button and a text object. The collection, gacha and purchase handlers
 * have empty bodies. Each per-character handler switches on char01, char02, char03 or all and
 * takes no action in any case.
 */
using UnityEngine;

public class csGachaCollectionGacha : MonoBehaviour {

	[SerializeField]
	GameObject objGachaBG;
	[SerializeField]
	Collection _collectionChar01;
	[SerializeField]
	Collection _collectionChar02;
	[SerializeField]
	Collection _collectionChar03;
	
	[System.Serializable]
	class Collection
	{
		public GameObject objBtn01;
		public GameObject objBtn02;
		public GameObject objBtn03;
		public GameObject objBtnAll;
		public GameObject objTxt;
	}
	
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

    void OnCollection()
	{
	}
	
	void OnGacha()
	{
	}
	
	void OnPurchase()
	{
	}
	
	void OnClickChar01(string param)
	{
		switch(param)
		{
		case "char01": break;
		case "char02": break;
		case "char03": break;
		case "all": break;
		}
	}
	
	void OnClickChar02(string param)
	{
		switch(param)
		{
		case "char01": break;
		case "char02": break;
		case "char03": break;
		case "all": break;
		}
	}
	
	void OnClickChar03(string param)
	{
		switch(param)
		{
		case "char01": break;
		case "char02": break;
		case "char03": break;
		case "all": break;
		}
	}


}
