/*
 * Builds the Login scene from new objects through SceneTools: an NGUIMessage object with a small
 * popup, a big popup, a fading alert and an OnlineTimeCount panel, whose buttons send their
 * messages back to that object; a ReqAPI object aimed at the given server; a tagged camera; and a
 * Login object whose FBManager gets its normal and Facebook login panels, its language list and
 * flags, and one label for each entry of Texts.
 */
using UnityEngine;

/// <summary>
/// The Login scene: NGUIMessage with its popups and the OnlineTimeCount panel, ReqAPI pointed at the
/// server, the camera and the login screen (FBManager) with its widgets.
/// </summary>
public static class LoginScene
{
    /// <summary>The labels that FBManager fills from NGUIMessage's texts 0 to 16, in that order.</summary>
    static readonly string[] Texts = { "Title", "GuestTitle", "NameTitle", "NameHint", "StartNormal", "Hello", "StartFB", "BtnLogin", "BtnLogout", "BtnShare", "BtnInvite", "OK", "OKBig", "Cancel", "OnlineTitle", "OnlineClose", "OnlineNotice" };

    /// <summary>
    /// serverUrl comes from Program.Register, which passes the first command-line argument or its
    /// local default. Here it reaches only ReqAPI.URL.
    /// </summary>
    public static void Build(string serverUrl)
    {
        GameObject messages = SceneTools.Make("NGUIMessage");
        NGUIMessage message = messages.AddComponent<NGUIMessage>();
        message.SmallPOPUP = SceneTools.Make("SmallPopup", messages);
        message.MainSmall = SceneTools.Make("Main", message.SmallPOPUP);
        message.Title = SceneTools.Label("Title", message.MainSmall);
        message.Content = SceneTools.Label("Content", message.MainSmall);
        // The two OK buttons differ. The small popup's button sends onClickOKMessage to the
        // NGUIMessage object. The big popup's button is made with no target or function and is
        // kept as FunctionName.
        SceneTools.Button("BtnOK", message.MainSmall, messages, "onClickOKMessage");
        message.BigPopup = SceneTools.Make("BigPopup", messages);
        message.MainBig = SceneTools.Make("Main", message.BigPopup);
        message.BTitle = SceneTools.Label("Title", message.MainBig);
        message.BContent = SceneTools.Label("Content", message.MainBig);
        message.FunctionName = SceneTools.Button("BtnOK", message.MainBig, null, null);
        SceneTools.Button("BtnCancel", message.MainBig, messages, "onClickCancelBigMessage");
        message.Alertz = SceneTools.Make("Alert", messages);
        message.AllAlertz = message.Alertz.AddComponent<TweenAlpha>();
        message.messageAlert = SceneTools.Label("Label", message.Alertz);
        // The online-reward panel hangs under the NGUIMessage object, and its slider is a child of
        // the panel, so Program's show command finds it as NGUIMessage/OnlineTimeCount/Slider.
        message.TimeCounting = SceneTools.Add<OnlineTimeCount>("OnlineTimeCount", messages);
        message.TimeCounting.TimeSlider = SceneTools.Add<UISlider>("Slider", message.TimeCounting.gameObject);
        SceneTools.Button("BtnClose", message.TimeCounting.gameObject, messages, "onCloseOnlineReward");

        SceneTools.Add<ReqAPI>("ReqAPI").URL = serverUrl;

        // In this scene, the camera is the only object given the MainCamera tag.
        GameObject camera = SceneTools.Make("Main Camera", null, 0f, 0f, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraResolution>();
        camera.AddComponent<IntroClip>();

        GameObject login = SceneTools.Make("Login");
        FBManager fb = login.AddComponent<FBManager>();
        fb.MainNormalLogin = SceneTools.Make("Normal", login);
        fb.InputName = SceneTools.Make("InputName", fb.MainNormalLogin);
        fb.InputLabel = SceneTools.Label("Label", fb.InputName);
        fb.AvailableName = SceneTools.Label("AvailableName", fb.MainNormalLogin);
        fb.MainFBLogin = SceneTools.Make("Facebook", login);
        fb.BtnLogin = SceneTools.Make("BtnLogin", fb.MainFBLogin);
        fb.BtnStartGame = SceneTools.Make("BtnStartGame", fb.MainFBLogin);
        fb.NAME_FB = SceneTools.Label("Name", fb.MainFBLogin);
        fb.Avatar = SceneTools.Add<UITexture>("Avatar", fb.MainFBLogin);
        fb.LanguagePopupList = SceneTools.Add<UIPopupList>("Language", login);
        fb.onChangeLabel = SceneTools.Label("Label", fb.LanguagePopupList.gameObject);
        // Each language gets a one-element array holding its own flag object.
        fb.LoginSprite_VN = new[] { SceneTools.Make("FlagVN", login) };
        fb.LoginSprote_EN = new[] { SceneTools.Make("FlagEN", login) };
        GameObject texts = SceneTools.Make("Texts", login);
        // The array is sized from Texts, so LoginLanguage[i] is the label named Texts[i]; for
        // example, index 4 is StartNormal, at Login/Texts/StartNormal.
        fb.LoginLanguage = new UILabel[Texts.Length];
        for (int i = 0; i < Texts.Length; i++)
        {
            fb.LoginLanguage[i] = SceneTools.Label(Texts[i], texts);
        }
    }
}
