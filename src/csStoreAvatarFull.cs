/*
 * Shows the total ability and total sale coins of a set of avatar items in two localized labels,
 * replacing the "@d1" placeholder; both totals start at zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class csStoreAvatarFull : MonoBehaviour {
	[SerializeField]
	private UILabel	_labelNowAvility;	//전체 능력치 설명 라벨
	[SerializeField]
	private UILabel _labelAllCoin;		//전체 코인 설명 라벨
	

	void Start () {
		setDefaultLabels();
	}
	
	void OnDestroy(){
	}
	
	public void setAvatarItems( Dictionary<string, csListAvatarInfo> dic )
	{
		int avatarAllCoin = 0;
		int avatarAllAvility = 0;
		
		if(dic != null) {
			foreach (string key in  dic.Keys) {
				if(dic != null)
				{
					// SaleCoin is a string, and int.Parse throws if it is not a whole number.
					avatarAllCoin += int.Parse(dic[key].SaleCoin);
					avatarAllAvility += dic[key].Ability;
				}
			}	
		}
		
		setNowAvility(avatarAllAvility);
		setNowCoin(avatarAllCoin);
	}
	
	void setDefaultLabels () {
		setNowCoin (0);
		setNowAvility (0);
	}
	
	void setNowAvility (int avility) {
		
		_labelNowAvility.text = csGameManager.GetString("F000006").Replace("@d1", avility+"");
	}
	
	void setNowCoin (int coin) {
		
		_labelAllCoin.text = csGameManager.GetString("F000007").Replace("@d1", coin+"");
	}

}
