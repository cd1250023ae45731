/*
 * Drives a login screen that offers either a device-based normal login or a Facebook login, then
 * loads the main menu scene. Start initializes the Facebook SDK, restores the saved language and
 * shows the normal panel. Facebook initialization and login both end with two Graph API requests,
 * whose callbacks fill in the player name, the Facebook id and the avatar. Each start button
 * copies an id and a name into static fields on MainMenu and PlayerInfo and saves them to
 * PlayerPrefs before switching scenes. Switching language relabels widgets by index from the
 * NGUIMessage string tables and toggles paired sprite sets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System;

public class FBManager : MonoBehaviour
{
    public GameObject MainNormalLogin;
    public GameObject MainFBLogin;
    public GameObject BtnLogin;
    public GameObject BtnStartGame;
    public UILabel AvailableName;
    public UILabel InputLabel;
    public UILabel NAME_FB;
    public UITexture Avatar;
    public string IDFACEBOOK;
    public string IDNORMAL;
    public string PlName;
    public GameObject InputName;
    public UIPopupList LanguagePopupList;
    public UILabel onChangeLabel;
    public GameObject[] LoginSprite_VN;
    public GameObject[] LoginSprote_EN;
    public UILabel[] LoginLanguage;
    private void Awake()
    {
        MainNormalLogin.SetActive(true);
        MainFBLogin.SetActive(false);
        // The popup is refilled with two items, and their texts must match the strings that Start
        // writes and onChangeLanguage compares.
        LanguagePopupList.Clear();
        LanguagePopupList.AddItem("Tiếng Việt");
        LanguagePopupList.AddItem("English");
    }

    void Start()
    {
        // FB.Init is asynchronous, so onInitComplete can run after onClickBtnNormalGame below has
        // already run.
        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(onInitComplete, onHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }

        // With no saved "Language" key the default is VNL. The key is only written when a start
        // button is pressed.
        if (!PlayerPrefs.HasKey("Language"))
        {
            NGUIMessage.Language = NGUIMessage.VNL;
        }
        else
        {
            NGUIMessage.Language = PlayerPrefs.GetString("Language");
        }
        ChangeLanguageinLogin(NGUIMessage.Language);

        if (NGUIMessage.Language == NGUIMessage.VNL)
        {
            onChangeLabel.text = "Tiếng Việt";
        }
        else if (NGUIMessage.Language == NGUIMessage.ENL)
        {
            onChangeLabel.text = "English";
        }

        // The normal login panel is always the first view, even when Facebook is already logged
        // in.
        onClickBtnNormalGame();
    }

    public void ButtonInit()
    {
        FB.Init(onInitComplete, onHideUnity);
    }

    /// <summary>
    /// The SDK passes false while its own UI covers the game. A timeScale of 0 pauses time-scaled
    /// updates until it reports true again.
    /// </summary>
    private void onHideUnity(bool isUnityShown)
    {
        if (isUnityShown)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }

    }
    /// <summary>
    /// onClickBtnFBGame also calls this directly to sync the buttons with FB.IsLoggedIn. The two
    /// Graph callbacks may complete in either order.
    /// </summary>
    private void onInitComplete()
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("fb is logged in ");
            BtnLogin.SetActive(false);
            BtnStartGame.SetActive(true);

            FB.API("/me", HttpMethod.GET, GetUserInfoCallBack);
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, GetAvatarCallBack);
        }
        else
        {
            Debug.Log("fb is not logged in ");
            BtnLogin.SetActive(true);
            BtnStartGame.SetActive(false);
            NAME_FB.text = string.Empty;
        }
    }



    public void FBLogin()
    {
        // Only public_profile is requested, which covers the "name" and "id" fields read in
        // GetUserInfoCallBack.
        var perms = new List<string>() { "public_profile" };
        FB.LogInWithReadPermissions(perms, AuthLoginCallBack);
    }

    /// <summary>
    /// Logging out immediately opens a new login dialog, so this works as an account switch.
    /// </summary>
    public void FBLogOut()
    {
        FB.LogOut();
        FBLogin();
    }

    public void FBShare()
    {
    }

    public void FbGameRequest()
    {
        FB.AppRequest("Hey Come and Play this game !", null, null, null, null, string.Empty, "Summoners war ", null);
    }

    public void FBInvite()
    {
        FB.Mobile.AppInvite(new Uri("Link  Game on Appstore"), null, null);
    }

    private void AuthLoginCallBack(ILoginResult result)
    {
        if (result.Error != null)
        {
            Debug.Log("SUCCESS");
        }
        else
        {
            // The start button is enabled before these responses arrive, so IDFACEBOOK and PlName
            // keep their earlier values until GetUserInfoCallBack runs.
            FB.API("/me", HttpMethod.GET, GetUserInfoCallBack);
            FB.API("/me/picture?type=square&height=128&width=128", HttpMethod.GET, GetAvatarCallBack);
            BtnLogin.SetActive(false);
            BtnStartGame.SetActive(true);
        }
    }


    private void GetUserInfoCallBack(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            var Data = result.ResultDictionary;
            PlName = Data["name"].ToString();
            NAME_FB.text = PlName;
            IDFACEBOOK=Data["id"].ToString();
            Debug.Log("ID FB " + Data["id"]);
        }

    }

    void GetAvatarCallBack(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
        }
        else
        {
            Debug.Log("result callback : " + result.Texture.format + ":" + result.Texture.width + ":" + result.Texture.height);
            Avatar.mainTexture = result.Texture;
            // The JPG bytes go into the static NGUIMessage.Avatarbyte, which stays available after
            // SceneManager loads the next scene.
            byte[] _bytes = result.Texture.EncodeToJPG();
            NGUIMessage.Avatarbyte = _bytes;
        }

    }

    /// <summary>
    /// After one second it builds a new RGB24 texture with the avatar's dimensions, then stores its
    /// JPG encoding and a Base64 copy in NGUIMessage.
    /// </summary>
    IEnumerator EncodetobyteTexture(Texture2D avatarTexture)
    {
        yield return new WaitForSeconds(1.0f);
        Texture2D tempTex = new Texture2D(avatarTexture.width, avatarTexture.height, TextureFormat.RGB24, false);
        Debug.Log("tempTexture : " + tempTex.height + ":" + tempTex.width);
        NGUIMessage.Avatarbyte = tempTex.EncodeToJPG();
        NGUIMessage.myAvatarbyte = System.Convert.ToBase64String(NGUIMessage.Avatarbyte);
        Debug.Log("saved");
    }

    public void onClickBtnNormalGame()
    {
        MainFBLogin.SetActive(false);
        MainNormalLogin.SetActive(true);
        // IDNORMAL is the first five characters of the device identifier and becomes
        // MainMenu.userid in onClickStartNormal.
        IDNORMAL = SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
        Debug.Log(" USER ID NORMAL :" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5));
        // A saved "username" decides which widget is shown: the input field for a first run, or
        // the label holding the stored name.
        if (!PlayerPrefs.HasKey("username"))
        {
            InputName.SetActive(true);
            AvailableName.gameObject.SetActive(false);
        }
        else
        {
            InputName.SetActive(false);
            AvailableName.gameObject.SetActive(true);
            PlName = PlayerPrefs.GetString("username");

            AvailableName.text = PlName;
            Debug.Log(PlName);
        }
    }
    public void onClickBtnFBGame()
    {
        MainFBLogin.SetActive(true);
        MainNormalLogin.SetActive(false);
        // Calling onInitComplete here repeats both Graph requests every time the Facebook panel is
        // opened.
        onInitComplete();
    }

  public void  onClickStartNormal()
    {
        // This uses the same key check as onClickBtnNormalGame, so the name is read from whichever
        // widget that method made visible.
        if (!PlayerPrefs.HasKey("username"))
        {
            PlName = InputLabel.text;
        }
        else
        {
            PlName = AvailableName.text;
        }
        Debug.Log(PlName);


         MainMenu.userid = IDNORMAL;
        MainMenu.PlayerUsername = PlName;
        // Saving the name makes the next launch take the AvailableName branch.
        PlayerPrefs.SetString("username", PlName);
        PlayerInfo.LoginasFacebook = false ;
        PlayerPrefs.SetString("Language", NGUIMessage.Language);
        SceneManager.LoadScene("MainMenu_new");
    }
    public void onClickStartFB()
    {
        MainMenu.userid = IDFACEBOOK;
        MainMenu.PlayerUsername = PlName;
        // Uses a separate key, "usernameFB", which this class never reads back.
        PlayerPrefs.SetString("usernameFB", PlName);
        Debug.Log("ID FACEBOOK LOGIN :" + IDFACEBOOK);  
        PlayerInfo.LoginasFacebook = true;
        PlayerPrefs.SetString("Language", NGUIMessage.Language);
        SceneManager.LoadScene("MainMenu_new");
    }

    public void onClickClose()
    {
        // Passes this GameObject and the method name "APPLICATIONQUIT" along with the message
        // texts.
        NGUIMessage.instance.CALLBIGMESSAGE("Thoát Game !", "Bạn có đồng ý thoat game không ???", gameObject, "APPLICATIONQUIT");
    }

    public void APPLICATIONQUIT()
    {
        Application.Quit();
    }

    public void onChangeLanguage()
    {
        // Reads the label text that the popup sets. Any text other than the two expected items
        // changes nothing.
        if (onChangeLabel.text == "English")
        {
            NGUIMessage.Language = NGUIMessage.ENL;
            ChangeLanguageinLogin(NGUIMessage.ENL);
        }
        else if (onChangeLabel.text == "Tiếng Việt")
        {
            NGUIMessage.Language = NGUIMessage.VNL;
            ChangeLanguageinLogin(NGUIMessage.VNL);
        }
    }

    /// <summary>
    /// Index i of LoginLanguage takes entry i of the vietnam or english table, so each table needs
    /// at least LoginLanguage.Length entries. LoginSprote_EN is indexed with LoginSprite_VN's
    /// length, so it needs at least that many elements. Any other language string leaves the screen
    /// unchanged.
    /// </summary>
    private void ChangeLanguageinLogin(string _language)
    {
        if (_language == NGUIMessage.VNL)
        {
            for (int i = 0; i < LoginLanguage.Length; i++)
            {
                LoginLanguage[i].text = NGUIMessage.vietnam[i];
            }
            for (int j = 0; j < LoginSprite_VN.Length; j++)
            {
                LoginSprite_VN[j].SetActive(true);
                LoginSprote_EN[j].SetActive(false);
            }
        }
        else if (_language == NGUIMessage.ENL)
        {
            for (int i = 0; i < LoginLanguage.Length; i++)
            {
                LoginLanguage[i].text = NGUIMessage.english[i];
            }
            for (int j = 0; j < LoginSprite_VN.Length; j++)
            {
                LoginSprite_VN[j].SetActive(false);
                LoginSprote_EN[j].SetActive(true);
            }
        }
    }
}
