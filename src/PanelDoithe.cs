/*
 * Runs a reward-redemption panel. The player picks a carrier, which slides the Khungchon frame
 * over its button and sets PayMethod, then picks one ListinfoDoithe entry with an onValue handler.
 * Confirming opens a yes/no dialog that calls back onDoiThuong. That method checks the player's
 * cash and coin against the thresholds currently shown in the labels, then calls ReqAPI.Exchange.
 * The reply updates MainMenu's balances and this panel's labels. Awake needs ListinfoDoithe to
 * have at least as many entries as the longer of LbValue and ShowValue.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class PanelDoithe : MonoBehaviour
{
    /// <summary>
    /// Highlight frame placed over the selected carrier button; Awake snaps it onto ViettelGO so it
    /// matches the default PayMethod.
    /// </summary>
    public GameObject Khungchon;

    public GameObject ViettelGO;
    public GameObject VinaGO;
    public GameObject MobileGO;
    public UIPopupList MenhgiaPoplist;

    int ChoosenCash;
    public UILabel NoticeLabel;

    public UILabel LbMincoin;
    public UILabel LbMinCash;
    public UILabel myCoin;
    public UILabel myCash;

    public GameObject byCard;

    public List<infoDoiThe> ListinfoDoithe;

    string minCoin;
    string minCash;
    //VTT, VMS, VNP
    const string Viettel = "VTT";
    const string Mobi = "VMS";
    const string Vina = "VNP";

    /// <summary>
    /// One of the three carrier codes, sent as the method argument of Exchange.
    /// </summary>
    string PayMethod;

    int Currentselect;

    /// <summary>
    /// Awake sets these to the first entry, whose thresholds it shows; a value button replaces them.
    /// </summary>
    string _paytype;
    string _payvalue;

    /// <summary>
    /// LbValue[a] and ShowValue[a] both index ListinfoDoithe by position, so entry a drives button
    /// a.
    /// </summary>
    public UILabel[] LbValue;
    public GameObject[] ShowValue;

    string telco;
    void Awake()
    {
        ChoosenCash = 200000;
        Khungchon.transform.position = ViettelGO.transform.position;
        if (NGUIMessage.Language == NGUIMessage.VNL)
        {
            NoticeLabel.text = "Lưu ý : Bạn cần đạt 260k xu mới có thể nhận quà !!!";
        }
        if (NGUIMessage.Language == NGUIMessage.ENL)
        {
            NoticeLabel.text = "Note: You need to gain 260k golds to receive gifts !!!";
        }
        
        // Each value button's caption comes from the entry at the same index.
        for (int a = 0; a < LbValue.Length; a++)
        {
            LbValue[a].text = ListinfoDoithe[a]._value;
        }
        LbMincoin.text = ListinfoDoithe[0]._minuscoins;
        LbMinCash.text = ListinfoDoithe[0]._minuscash;
        _paytype = ListinfoDoithe[0]._type;
        _payvalue = ListinfoDoithe[0]._value;

        for (int a = 0; a < ShowValue.Length; a++)
        {
            // Only the exact string "0" hides a button; any other value, including an empty
            // string, shows it.
            if (ListinfoDoithe[a]._show == "0")
            {
                ShowValue[a].SetActive(false);
            }
            else
            {
                ShowValue[a].SetActive(true);
            }
        }
        PayMethod = Viettel;
        byCard.SetActive(true);
        minCoin = LbMincoin.text;
        minCash = LbMinCash.text;
        // These balance labels are filled once here and refreshed again only by the Exchange reply
        // in onDoiThuong.
        myCoin.text = MainMenu.PlayerCoin.ToString();
        myCash.text = MainMenu.PlayerCash.ToString();
    }

    void Start()
    {
        
        
    }
    /// <summary>
    /// onValue1 to onValue6 select entries 0 to 5. Each stores the type and value for Exchange and
    /// writes that entry's thresholds into LbMincoin and LbMinCash, which onDoiThuong later parses.
    /// byCard is shown for entries 0, 1, 4 and 5 and hidden for 2 and 3.
    /// </summary>
    public void onValue1()
    {
        _paytype = ListinfoDoithe[0]._type;
        _payvalue = ListinfoDoithe[0]._value;
        LbMincoin.text = ListinfoDoithe[0]._minuscoins;
        LbMinCash.text = ListinfoDoithe[0]._minuscash;
        byCard.SetActive(true);
    }
    public void onValue2()
    {
        _paytype = ListinfoDoithe[1]._type;
        _payvalue = ListinfoDoithe[1]._value;
        LbMincoin.text = ListinfoDoithe[1]._minuscoins;
        LbMinCash.text = ListinfoDoithe[1]._minuscash;
        byCard.SetActive(true);
    }

    public void onValue3()
    {
        _paytype = ListinfoDoithe[2]._type;
        _payvalue = ListinfoDoithe[2]._value;
        LbMincoin.text = ListinfoDoithe[2]._minuscoins;
        LbMinCash.text = ListinfoDoithe[2]._minuscash;
        byCard.SetActive(false);
    }
    public void onValue4()
    {
        _paytype = ListinfoDoithe[3]._type;
        _payvalue = ListinfoDoithe[3]._value;
        LbMincoin.text = ListinfoDoithe[3]._minuscoins;
        LbMinCash.text = ListinfoDoithe[3]._minuscash;
        byCard.SetActive(false);
    }
    public void onValue5()
    {
        _paytype = ListinfoDoithe[4]._type;
        _payvalue = ListinfoDoithe[4]._value;
        LbMincoin.text = ListinfoDoithe[4]._minuscoins;
        LbMinCash.text = ListinfoDoithe[4]._minuscash;
        byCard.SetActive(true);
    }
    public void onValue6()
    {
        _paytype = ListinfoDoithe[5]._type;
        _payvalue = ListinfoDoithe[5]._value;
        LbMincoin.text = ListinfoDoithe[5]._minuscoins;
        LbMinCash.text = ListinfoDoithe[5]._minuscash;
        byCard.SetActive(true);
    }
    public void onClickClose()
    {
        gameObject.SetActive(false);
    }


    public void onViettel()
    {
        // Only x and y are tweened, over half a second. PayMethod changes at once, so a confirm
        // during the tween already uses the new carrier.
        iTween.MoveTo(Khungchon, iTween.Hash(
            "x", ViettelGO.transform.position.x,
            "y", ViettelGO.transform.position.y,
            "time", 0.5f));
        PayMethod = Viettel;
    }

    public void onMobile()
    {
        iTween.MoveTo(Khungchon, iTween.Hash(
            "x", MobileGO.transform.position.x,
            "y", MobileGO.transform.position.y,
            "time", 0.5f));
        PayMethod = Mobi;
    }



    public void onVina()
    {
        iTween.MoveTo(Khungchon, iTween.Hash(
            "x", VinaGO.transform.position.x,
            "y", VinaGO.transform.position.y,
            "time", 0.5f));
        PayMethod = Vina;
    }

    /// <summary>
    /// Sets ChoosenCash and the notice text; with a language other than VNL or ENL the notice is
    /// left unchanged.
    /// </summary>
    public void on200k()
    {
        ChoosenCash = 20000;
        if (NGUIMessage.Language == NGUIMessage.VNL)
        {
            NoticeLabel.text = "Lưu ý : Bạn cần đạt 260k xu mới có thể nhận quà !!!";
        }
        if (NGUIMessage.Language == NGUIMessage.ENL)
        {
            NoticeLabel.text = "Note: You need to gain 260k golds to receive gifts !!!";
        }
        
    }

    public void on500k()
    {
        ChoosenCash = 650000;
        if (NGUIMessage.Language == NGUIMessage.VNL)
        {
            NoticeLabel.text = "Lưu ý : Bạn cần đạt 650k xu mới có thể nhận quà !!!";
        }
        if (NGUIMessage.Language == NGUIMessage.ENL)
        {
            NoticeLabel.text = "Note: You need to gain 650k golds to receive gifts !!!";
        }
        
    }

    /// <summary>
    /// The dialog calls back by method name on this gameObject, so renaming onDoiThuong breaks the
    /// confirm button.
    /// </summary>
    public void onConfirm()
    {
        if (NGUIMessage.Language == NGUIMessage.VNL)
        {
            NGUIMessage.instance.CALLBIGMESSAGE("Quà tặng", "Bạn có chắc muốn đổi quà tặng hay không ?",
               gameObject, "onDoiThuong");
        }
        if (NGUIMessage.Language == NGUIMessage.ENL)
        {
            NGUIMessage.instance.CALLBIGMESSAGE("Redeem Reward !", "Are you sure ? ",
              gameObject, "onDoiThuong");
        }
        
    }

    /// <summary>
    /// Closes the dialog, then checks cash before coin. For example, cash "300000" against a
    /// minimum of "250000" passes, but coin 200000 against "260000" shows the not-enough-coins
    /// message and sends no request.
    /// </summary>
    public void onDoiThuong()
    {
        NGUIMessage.instance.onClickCancelBigMessage();
        // int.Parse throws a FormatException if the stored cash or either label text is not a
        // plain integer, such as a value with separators.
        int tempCash = int.Parse(MainMenu.PlayerCash);
        int _tempMinCash = int.Parse(LbMinCash.text);
        int _tempminCoin = int.Parse(LbMincoin.text);
        Debug.Log("TEMPCASH :" + tempCash);
        Debug.Log("TEMPPAYCASH :" + _tempMinCash);
        Debug.Log("TEMPPAYCOIN : " + _tempminCoin);

        if (tempCash >= _tempMinCash)
        {
            if (MainMenu.PlayerCoin >= _tempminCoin)
            {
                
                // The callback does not check aBool: it always shows aString1 as an alert and
                // takes aString2 and aString3 as the new coin and cash. int.Parse on aString2
                // throws if the reply's coin is not an integer.
                StartCoroutine(ReqAPI.Instance.Exchange(
                    MainMenu.PlayerID,
                    _paytype, _payvalue,
                    PayMethod,
                    delegate (bool aBool, string aString1,string aString2,string aString3)
                    {
                        StartCoroutine(NGUIMessage.instance.CALLALERT(aString1));

                        MainMenu.PlayerCoin = int.Parse(aString2);
                        MainMenu.PlayerCash = aString3;

                        MainMenu.instance._playerInfo.Coin_Label.text = aString2;
                        myCoin.text = aString2;
                        myCash.text = aString3;
                    }));
            }
            else
            {
                if (NGUIMessage.Language == NGUIMessage.VNL)
                {
                    NGUIMessage.instance.CALLSMALLMESSAGE("Quà tặng !", "Bạn không đủ tiền để nhận quà !");
                }
                if (NGUIMessage.Language == NGUIMessage.ENL)
                {
                    NGUIMessage.instance.CALLSMALLMESSAGE("Redeem reward !", "Not enough coins");
                }


            }
        }
        else
        {
            if (NGUIMessage.Language == NGUIMessage.VNL)
            {
                NGUIMessage.instance.CALLSMALLMESSAGE("Quà tặng !", "Cash còn lại của bạn thấp hơn cash yêu cầu dịch vụ ");
            }
            if (NGUIMessage.Language == NGUIMessage.ENL)
            {
                NGUIMessage.instance.CALLSMALLMESSAGE("Redeem reward !", "You cant use this service cause your cashs is lacking");
            }

        }

    }
}
