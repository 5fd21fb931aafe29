/*
 * One row of the coin list. setInfo fills the labels from the item dictionary and keeps it, and a
 * click passes that same dictionary to evBuy.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;


public class csBuyCoinListItem : csTableItemBase {

	/// 골드 팝업에 _m 붙은 코인 아이템 골드 팝업 보너스 연출수정
	/// 골드 팝업에 _m 붙은 시리얼값 이상적용되면 그 값으로 팝업 모든 골드 보너스 연출 수정
	private const int MIN_COIN_ID = 900000;

	public delegate void OnBuy(Dictionary<string, string> dic);
	public event OnBuy evBuy;
	
	private Dictionary<string, string> _dic;
	
	[SerializeField] private UISprite _spriteCoin;
	[SerializeField] private UILabel _labelCoin;
	[SerializeField] private UILabel _labelPrice;
	[SerializeField] private UILabel _labelBonus;
	[SerializeField] private UISprite _objCurrency;
	[SerializeField] private GameObject _objSale;
	[SerializeField] private UILabel _labelSale;
	
	protected void Start() {
		base.Start();
		_objCurrency.spriteName = "coin_icon_won";
	}
	
	/// <summary>
	/// Sets the info.
	/// </summary>
	/// <param name="dic">Dic.</param>
	public void setInfo(Dictionary<string, string> dic ,int add_coin) {
		_dic = dic;


		// The dictionary must hold "coin_id", "name", "price" and "coin_cnt"; a missing key, or a
		// non-numeric id or price, throws.
		int iCoinId = int.Parse(dic["coin_id"]);
		bool bParseData = false;
		int iSaleData = 0;
		// Ids from MIN_COIN_ID+8 show the sale badge: 900008–900015 give 50%, 900016–900023 give
		// 30%, 900024–900031 give 20%, and 900032 or higher shows the badge with 0%.
		if( iCoinId >= MIN_COIN_ID+8) {
			bParseData = true;
			if( iCoinId < MIN_COIN_ID+16 ) {
				iSaleData = 50;
			} else if( iCoinId >= MIN_COIN_ID+16 && iCoinId < MIN_COIN_ID+24 ) {
				iSaleData = 30;
			} else if( iCoinId >= MIN_COIN_ID+24 && iCoinId < MIN_COIN_ID+32 ) {
				iSaleData = 20;
			}
		}
		_objSale.SetActive(bParseData);
		if (bParseData) {
			_labelSale.text = iSaleData +"%";
		}
		MyDebug.Log ("coin_id : " + iCoinId);

		_labelCoin.text = dic["name"];
		MyDebug.Log ("kNAME : " + _labelCoin.text);
		MyDebug.Log ("kPRICE : " + dic["price"]);
		_spriteCoin.spriteName = "coin_bd_" + dic["coin_cnt"];
		
		MyDebug.Log ("setInfo");
		// A price of 1200 formats as "1,200", followed by a space and the CM00027 string.
		_labelPrice.text = string.Format("{0:#,##0}", int.Parse(dic["price"])) + " " + csGameManager.GetString("CM00027");
		
		// A zero or negative bonus hides the label; otherwise "@d" in the ETC00019 text becomes
		// the bonus count.
		if (add_coin <= 0) {
			_labelBonus.gameObject.SetActive(false);
		}
        else
        {
            _labelBonus.text = csGameManager.GetString("ETC00019").Replace("@d", add_coin.ToString());
		}
	}

	void OnClick() {
		evBuy(_dic);
	}
}
