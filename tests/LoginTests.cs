/*
 * Checks the Login scene that the Game base class loads for each test with PlayerPrefs emptied.
 * The tests cover language switching, how a guest start fills PlayerPrefs and the MainMenu
 * statics, a stored name winning over a typed one, the Facebook flow driven by process environment
 * variables, the quit confirmation and the NGUIMessage popups. Each test drives the scene with Do
 * commands and reads results back by object path.
 */
using System;
using UnityEngine;
using Xunit;

public class LoginTests : Game
{
    [Fact]
    public void LanguageSwitchesTheLoginTextsBothWays()
    {
        // PlayerPrefs were deleted in the Game constructor, so the scene opens with the Vietnamese
        // texts and language label.
        Assert.Equal("Đăng nhập !!!", Text("Login/Texts/Title"));
        Assert.Equal("Tiếng Việt", Text("Login/Language/Label"));
        // The language name is typed into the label before the click, which is the order in which
        // the test expects onChangeLanguage to pick it up.
        Do("type Login/Language/Label English");
        Do("click Login onChangeLanguage");
        Assert.Equal("Login !!!", Text("Login/Texts/Title"));
        Assert.Equal("Cancel", Text("Login/Texts/Cancel"));
        Assert.True(Find("Login/FlagEN").activeSelf);
        Assert.False(Find("Login/FlagVN").activeSelf);
        Do("type Login/Language/Label Tiếng Việt");
        Do("click Login onChangeLanguage");
        Assert.Equal("Vào chơi", Text("Login/Texts/StartNormal"));
        Assert.True(Find("Login/FlagVN").activeSelf);
    }

    [Fact]
    public void GuestStartStoresTheTypedNameAndLanguage()
    {
        Assert.True(Find("Login/Normal/InputName").activeSelf);
        Do("type Login/Normal/InputName/Label Tester");
        // Switching to English before starting makes the stored Language pref NGUIMessage.ENL
        // rather than the default.
        Do("type Login/Language/Label English");
        Do("click Login onChangeLanguage");
        Do("click Login onClickStartNormal");
        Assert.Equal("Tester", PlayerPrefs.GetString("username"));
        Assert.Equal(NGUIMessage.ENL, PlayerPrefs.GetString("Language"));
        Assert.Equal("Tester", MainMenu.PlayerUsername);
        // A guest's user id is expected to be the first five characters of the device identifier,
        // with the Facebook flag off.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier.Substring(0, 5), MainMenu.userid);
        Assert.False(PlayerInfo.LoginasFacebook);
        // After the start, Login is gone from the scene while the NGUIMessage object stays.
        Assert.Null(Find("Login"));
        Assert.NotNull(Find("NGUIMessage"));
    }

    [Fact]
    public void StoredNameWinsOverTypedName()
    {
        // The prefs are set before Login is loaded again because the test expects them to be read
        // at load: the name input is hidden, AvailableName shows the stored name and the texts are
        // English.
        PlayerPrefs.SetString("username", "Stored");
        PlayerPrefs.SetString("Language", NGUIMessage.ENL);
        Program.Load("Login");
        Assert.False(Find("Login/Normal/InputName").activeSelf);
        Assert.Equal("Stored", Text("Login/Normal/AvailableName"));
        Assert.Equal("Login !!!", Text("Login/Texts/Title"));
        // The typed Other is ignored on start, and MainMenu keeps the stored name.
        Do("type Login/Normal/InputName/Label Other");
        Do("click Login onClickStartNormal");
        Assert.Equal("Stored", MainMenu.PlayerUsername);
    }

    [Fact]
    public void FacebookLoginShowsTheProfileAndStarts()
    {
        // With FB_USER_ID unset, FBLogin leaves the login button shown and the profile name empty.
        Environment.SetEnvironmentVariable("FB_USER_ID", null);
        Do("click Login onClickBtnFBGame");
        Assert.True(Find("Login/Facebook").activeSelf);
        Assert.True(Find("Login/Facebook/BtnLogin").activeSelf);
        Do("click Login FBLogin");
        Assert.True(Find("Login/Facebook/BtnLogin").activeSelf);
        Assert.Equal("", Text("Login/Facebook/Name"));

        // Environment variables are process-wide, so the finally block clears them for the tests
        // that follow.
        Environment.SetEnvironmentVariable("FB_USER_ID", "10001");
        Environment.SetEnvironmentVariable("FB_USER_NAME", "Facebook Friend");
        try
        {
            // The test expects this click, made with the variables set, to show the profile built
            // from them: the name, the start button and the avatar.
            Do("click Login FBLogOut");
            Assert.Equal("Facebook Friend", Text("Login/Facebook/Name"));
            Assert.False(Find("Login/Facebook/BtnLogin").activeSelf);
            Assert.True(Find("Login/Facebook/BtnStartGame").activeSelf);
            // The width of 128 comes from the WWW stub, whose texture property always makes a 128
            // by 128 Texture2D.
            Assert.Equal(128, Find("Login/Facebook/Avatar").GetComponent<UITexture>().mainTexture.width);
            Assert.NotNull(NGUIMessage.Avatarbyte);
            Do("click Login FbGameRequest");
            Do("click Login onClickStartFB");
            // onClickStartFB takes FB_USER_ID as the user id and stores the Facebook name under
            // usernameFB.
            Assert.Equal("10001", MainMenu.userid);
            Assert.Equal("Facebook Friend", PlayerPrefs.GetString("usernameFB"));
            Assert.True(PlayerInfo.LoginasFacebook);
        }
        finally
        {
            Environment.SetEnvironmentVariable("FB_USER_ID", null);
            Environment.SetEnvironmentVariable("FB_USER_NAME", null);
        }
    }

    [Fact]
    public void QuitAsksFirstAndCancelKeepsTheGame()
    {
        // Closing opens the big popup. Cancel hides it and leaves Application.quitRequested false,
        // a flag the Game constructor resets before each test, while OK sets it.
        Do("click Login onClickClose");
        Assert.True(Find("NGUIMessage/BigPopup").activeSelf);
        Assert.Equal("Thoát Game !", Text("NGUIMessage/BigPopup/Main/Title"));
        Do("click NGUIMessage/BigPopup/Main/BtnCancel OnClick");
        Assert.False(Find("NGUIMessage/BigPopup").activeSelf);
        Assert.False(Application.quitRequested);
        Do("click Login onClickClose");
        Do("click NGUIMessage/BigPopup/Main/BtnOK OnClick");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MessagePopupsShowAndHide()
    {
        NGUIMessage.instance.CALLSMALLMESSAGE("Title", "Body");
        Assert.True(Find("NGUIMessage/SmallPopup").activeSelf);
        Assert.Equal("Body", Text("NGUIMessage/SmallPopup/Main/Content"));
        Do("click NGUIMessage/SmallPopup/Main/BtnOK OnClick");
        Assert.False(Find("NGUIMessage/SmallPopup").activeSelf);

        // CALLALERT is a coroutine run on NGUIMessage. The alert is still shown after 3 seconds
        // and hidden 0.6 seconds later, so it stays up for somewhere between those two marks.
        NGUIMessage.instance.StartCoroutine(NGUIMessage.instance.CALLALERT("Hello"));
        Assert.True(Find("NGUIMessage/Alert").activeSelf);
        Assert.Equal("Hello", Text("NGUIMessage/Alert/Label"));
        Do("run 3");
        Assert.True(Find("NGUIMessage/Alert").activeSelf);
        Do("run 0.6");
        Assert.False(Find("NGUIMessage/Alert").activeSelf);

        // XuLiMd5Key is expected to give a 32-character lowercase hex digest for abc.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", NGUIMessage.instance.XuLiMd5Key("abc"));
    }
}
