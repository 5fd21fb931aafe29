/*
 * Shows the player's nickname, currencies, points and HP from the user info in GameInfo. Start
 * registers refresh for the "ELH_refresh" event and calls it once, and OnDestroy removes the same
 * registration. ReSetCoin, passed as the ClosePop callback of the coin purchase, updates only the
 * coin label.
 */
using UnityEngine;

public class csStatus : MonoBehaviour {
    #region public variable
    #endregion

    #region public method
    #endregion

    #region private variable
    [SerializeField]
    private UILabel LabelNick;
    [SerializeField]
    private UILabel LabelDia;
    [SerializeField]
    private UILabel LabelGacha;
    [SerializeField]
    private UILabel LabelCoin;
    [SerializeField]
    private UILabel LabelNice;
    [SerializeField]
    private UILabel LabelTalk;
    [SerializeField]
    private UILabel LabelHP;
    [SerializeField]
    private UISlider SliderHP;
    [SerializeField]
    private csMyRoom MR;
    #endregion

    #region unity
    void Start () {
        // The handler is registered by method name, so refresh has to keep that name, and
        // OnDestroy must remove it with the same three arguments.
        MR.GM.registEvent("ELH_refresh", gameObject, "refresh");
        refresh();
    }

    void Update () {
    }
    
    void OnDestroy(){
        MR.GM.removeEvent("ELH_refresh", gameObject, "refresh");
    }
    #endregion

    #region callback
    /// <summary>
    /// Null or empty values display as "0".
    /// </summary>
    string SetPoint(string str){
        if (string.IsNullOrEmpty(str))
            return "0";
        else
            return str;
    }
    
    private void OnBuyCoin(){
        MR.GM.BuyCoin(string.Empty ,new csPurchaseManager.ClosePop(ReSetCoin) );
    }
    
    public void ReSetCoin(){
        if(LabelCoin != null){
            LabelCoin.text = SetPoint(MR.GM.GameInfo.UserInfo.Coin);
        }
    }

	#endregion
		
    public void refresh(){
        if(LabelNick != null){
            LabelNick.text = MR.GM.GameInfo.UserInfo.NickName;
        }
        if(LabelDia != null){
            LabelDia.text = SetPoint(MR.GM.GameInfo.UserInfo.Dia);
        }
        if(LabelGacha != null){
            LabelGacha.text = SetPoint(MR.GM.GameInfo.UserInfo.GachaPoint);
        }
        if(LabelNice != null){
            LabelNice.text = SetPoint(MR.GM.GameInfo.UserInfo.Nice) ;
        }
        if(LabelTalk != null){
            LabelTalk.text = SetPoint(MR.GM.GameInfo.UserInfo.TalkPoint);
        }
        if(LabelCoin != null){
            LabelCoin.text = SetPoint(MR.GM.GameInfo.UserInfo.Coin);
        }
        if(LabelHP != null){
            // HP is shown against a fixed maximum of 100, and the slider gets the same fraction.
            // Example: HP 45 gives "45/100" and a slider value of 0.45.
            LabelHP.text = MR.GM.GameInfo.UserInfo.HP+"/"+100;
        }
        if(SliderHP != null){
            SliderHP.sliderValue = (float)MR.GM.GameInfo.UserInfo.HP/100;
        }
    }
}
