/*
 * Runs the spin-wheel panel, whose Awake publishes itself through the static instance. SetContent
 * copies the twelve integer slots from another instance, and ShowContent writes them into
 * LabelContent[0..11]. Buying spins works in two steps: onClick1, onClick5 or onClick10 sets the
 * quantity, then onClickMua sends BuySpin. Other code sets the static SHOWRESULT flag; Update then
 * refreshes the spin and coin labels from MainMenu on the next frame and re-enables both button
 * colliders.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;
using I2.MiniGames;
using UnityEngine;

public class QuaysoContent : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so it refers to the most recently awakened panel.
    /// </summary>
    public static QuaysoContent instance;
    public int c1 { get; set; }
    public int c2 { get; set; }
    public int c3 { get; set; }
    public int c4 { get; set; }
    public int c5 { get; set; }
    public int c6 { get; set; }
    public int c7 { get; set; }
    public int c8 { get; set; }
    public int c9 { get; set; }
    public int c10 { get; set; }
    public int c11 { get; set; }
    public int c12 { get; set; }
    public UILabel[] LabelContent;

    public UILabel SPINLEFT;

    public GameObject PanelMua;

    public PrizeWheel wheel;

    public UILabel TienHienTai;

    public static int PreviousCoins;

    void Awake()
    {
        instance = this;

        // The flag is static and outlives a previous panel, so clearing it keeps a stale true from
        // firing a refresh on load.
        SHOWRESULT = false;
    }

    public static bool SHOWRESULT;


    void Update()
    {
        if (SHOWRESULT)
        {
            // Cleared before the refresh so each time the flag is set, the refresh runs once.
            SHOWRESULT = false;

            SPINLEFT.text = MainMenu.PlayerSpin;
            TienHienTai.text = MainMenu.PlayerCoin.ToString();
            iTween.PunchScale(TienHienTai.gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.5f));

            // BtnCollider needs at least two entries, each with a BoxCollider, or this throws.
            BtnCollider[0].GetComponent<BoxCollider>().enabled = true;
            BtnCollider[1].GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Copies only the values; the labels change only when ShowContent is called.
    /// </summary>
    public void SetContent(QuaysoContent Content)
    {
        c1 = Content.c1;
        c2 = Content.c2;
        c3 = Content.c3;
        c4 = Content.c4;
        c5 = Content.c5;
        c6 = Content.c6;
        c7 = Content.c7;
        c8 = Content.c8;
        c9 = Content.c9;
        c10 = Content.c10;
        c11 = Content.c11;
        c12 = Content.c12;
    }

    /// <summary>
    /// LabelContent must hold at least twelve labels.
    /// </summary>
    public void ShowContent()
    {
        LabelContent[0].text = c1.ToString();
        LabelContent[1].text = c2.ToString();
        LabelContent[2].text = c3.ToString();
        LabelContent[3].text = c4.ToString();
        LabelContent[4].text = c5.ToString();
        LabelContent[5].text = c6.ToString();
        LabelContent[6].text = c7.ToString();
        LabelContent[7].text = c8.ToString();
        LabelContent[8].text = c9.ToString();
        LabelContent[9].text = c10.ToString();
        LabelContent[10].text = c11.ToString();
        LabelContent[11].text = c12.ToString();
    }

    public void onClickBtnMuaSpin()
    {
        PanelMua.gameObject.SetActive(true);
    }



    /// <summary>
    /// Defaults to 1, so buying without picking a quantity requests one spin.
    /// </summary>
    int SoLuongCanMua = 1;
    public void onClick1()
    {
        SoLuongCanMua = 1;
        Debug.Log(SoLuongCanMua);
    }
    public void onClick5()
    {
        SoLuongCanMua = 5;
        Debug.Log(SoLuongCanMua);
    }
    public void onClick10()
    {
        SoLuongCanMua = 10;
        Debug.Log(SoLuongCanMua);
    }

    public void onClickMua()
    {
        StartCoroutine(ReqAPI.Instance.BuySpin(
            MainMenu.PlayerID,SoLuongCanMua.ToString(),
            delegate (bool aBool,string aMessage, string aString1, string aString2)
            {
                // On failure MainMenu and the labels keep their values, but the server message is
                // still shown and the purchase panel still closes.
                if (aBool)
                {
                    MainMenu.PlayerCoin = int.Parse(aString1);
                    MainMenu.PlayerSpin =  aString2;
                    TienHienTai.text = aString1;
                    SPINLEFT.text = aString2;
                }
                NGUIMessage.instance.CALLSMALLMESSAGE(
                    "Mua số lượt quay !!",aMessage);
                PanelMua.SetActive(false);
            }
            ));

    }
    public void onClickCloseMuaPanel()
    {       
        PanelMua.SetActive(false);     
    }



    /// <summary>
    /// Updates only the two labels; MainMenu's stored balances are left as they are.
    /// </summary>
    public void ShowRewardLabel(int _coinResult,string _SolanQuay)
    {
        TienHienTai.text = _coinResult.ToString();
        SPINLEFT.text = _SolanQuay;
    }

    public GameObject[] BtnCollider;

    public void onCloseWheel()
    {
    }
}
