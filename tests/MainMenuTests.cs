using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Game
{
    [Fact]
    public void StartLogsInAndHandsTheGameDataOn()
    {
        EnterMenu();
        // The server gives each new player an id of the player count plus one, so the first login
        // on a fresh server gets id 1. Its 300000 coins are the server's startCoin.
        Assert.Equal("1", MainMenu.PlayerID);
        Assert.Equal(300000, MainMenu.PlayerCoin);
        Assert.Equal(11, MainMenu.FISHINFO.Count);
        Assert.Equal("Cá Hề", MainMenu.FISHINFO[1]._fishname);
        Assert.Equal(10, MainMenu.Guninfo.Length);
        Assert.Equal("Tester", Text("PlayerInfo/Name"));
        // Coins are shown shortened, so 300000 reads as 300.0 K, as the ShortenNumber checks below
        // confirm.
        Assert.Equal("300.0 K", Text("PlayerInfo/Coin"));
        // The server turns its wheel list into keys c1, c2 and so on, so C12 shows the twelfth
        // entry.
        Assert.Equal("50000", Text("Wheel/C12"));
        // The server renames each reward key from a minute count to an underscore, the count and
        // p, so the key 5 arrives as _5p.
        Assert.Equal(1000, NGUIMessage.instance.TimeCounting._5p);
        // The one mail is the welcome mail the server adds when a player first logs in.
        Assert.Single(Find("Mailbox/Grid").GetComponent<UIGrid>().GetChildList());
        string coin = null;
        // GetUserCoin is a coroutine with a callback. The short run lets it resume, since the WWW
        // stub makes its request on creation and the coroutine picks up the reply on a later
        // frame.
        NGUIMessage.instance.StartCoroutine(NGUIMessage.instance.GetUserCoin(c => coin = c));
        Do("run 0.1");
        Assert.Equal("300000", coin);
        Do("click Menu/BtnExchange OnClick");
        Assert.Equal("20000", Text("Exchange/Option1/Value"));
        Assert.Equal("300000", Text("Exchange/MyCoin"));
    }

    [Fact]
    public void PlayerInfoPanelShowsTheAvatarOfTheLoginKind()
    {
        // tempCoin is static and is zeroed before entering the menu. The test then expects an
        // EffAddMoney clone that is removed within 3 seconds.
        MainMenu.tempCoin = 0;
        EnterMenu();
        Assert.NotNull(GameObject.Find("EffAddMoney(Clone)"));
        Do("run 3");
        Assert.Null(GameObject.Find("EffAddMoney(Clone)"));
        Do("click PlayerInfo onOpeninfoPanel");
        Do("run 0.1");
        Assert.True(Find("PlayerInfo/InfoPanel").activeSelf);
        // The cash of 50000 is the player's startCash from the server's game data.
        Assert.Equal("50000", Text("PlayerInfo/InfoPanel/Cash"));
        Assert.True(Find("PlayerInfo/InfoPanel/AvatarDefault").activeSelf);
        Assert.False(Find("PlayerInfo/Avatar").activeSelf);
        // Facebook mode is switched on through the statics, with a three-byte avatar, and
        // reopening the panel swaps the default avatar for the Facebook ones.
        PlayerInfo.LoginasFacebook = true;
        NGUIMessage.Avatarbyte = new byte[] { 1, 2, 3 };
        Do("click PlayerInfo onOpeninfoPanel");
        Assert.True(Find("PlayerInfo/Avatar").activeSelf);
        Assert.False(Find("PlayerInfo/InfoPanel/AvatarDefault").activeSelf);
        Assert.NotNull(Find("PlayerInfo/InfoPanel/AvatarFB").GetComponent<UITexture>().mainTexture);
        Do("click PlayerInfo onCloseinfoPanel");
        Assert.False(Find("PlayerInfo/InfoPanel").activeSelf);

        PlayerInfo info = Find("PlayerInfo").GetComponent<PlayerInfo>();
        // Millions get two decimals and M, thousands one decimal and K, and 1000 itself is left as
        // it is.
        Assert.Equal("2.50 M", info.ShortenNumber("2500000"));
        Assert.Equal("1.5 K", info.ShortenNumber("1500"));
        Assert.Equal("1000", info.ShortenNumber("1000"));
    }

    [Fact]
    public void RenameChecksTheNameThenAsksTheServer()
    {
        EnterMenu();
        Do("click PlayerInfo onClickChangeName");
        // A seventeen-letter name, an empty name and Name are each refused with the same popup
        // text.
        foreach (string bad in new[] { "ABCDEFGHIJKLMNOPQ", "", "Name" })
        {
            Find("PlayerInfo/ChangeName/NewName").GetComponent<UILabel>().text = bad;
            Do("click PlayerInfo onClickXacNhanNewName");
            Assert.Equal("Tên bạn vừa đặt không hợp lệ !!!", Text("NGUIMessage/SmallPopup/Main/Content"));
        }
        // The server's message also says BigFish, so the space is dropped before the name is sent.
        Do("type PlayerInfo/ChangeName/NewName Big Fish");
        Do("click PlayerInfo onClickXacNhanNewName");
        Do("run 0.1");
        Assert.Equal("BigFish", Text("PlayerInfo/Name"));
        Assert.Equal("BigFish", MainMenu.PlayerUsername);
        Assert.Equal("Your name is now BigFish", Text("NGUIMessage/Alert/Label"));
        Assert.False(Find("PlayerInfo/ChangeName").activeSelf);
    }

    [Fact]
    public void EmailAndPhoneGoToTheServer()
    {
        EnterMenu();
        Do("click PlayerInfo onOpeninfoPanel");
        Do("click PlayerInfo onChangeEmail");
        Assert.Equal("Thay Email", Text("PlayerInfo/Input/Title"));
        Do("type PlayerInfo/Input/Field a@b.vn");
        Do("click PlayerInfo/Input/BtnAccept OnClick");
        Do("click PlayerInfo onChangePhone");
        Do("type PlayerInfo/Input/Field 0901");
        Do("click PlayerInfo/Input/BtnAccept OnClick");
        Assert.Equal("a@b.vn", Text("PlayerInfo/InfoPanel/Email"));
        Assert.Equal("0901", Text("PlayerInfo/InfoPanel/Phone"));
        Do("click PlayerInfo onUpdateinfo");
        Do("run 0.1");
        Assert.Equal("Information updated", Text("NGUIMessage/Alert/Label"));
        // A second login with the same userid finds the existing player instead of adding one, so
        // it serves here to read the stored email and phone. The empty username is not used in
        // that case.
        var player = server.Handle("login", k => k == "userid" ? MainMenu.userid : "")["player"];
        Assert.Equal("a@b.vn", (string)player["email"]);
        Assert.Equal("0901", (string)player["phone"]);
    }

    [Fact]
    public void WheelBuysSpinsAndShowsResults()
    {
        EnterMenu();
        Do("click Menu/BtnWheel OnClick");
        Do("run 0.1");
        Assert.Equal("300000", Text("Wheel/Coins"));
        Assert.True(Find("Wheel/BtnSpin").GetComponent<BoxCollider>().enabled);
        Do("click Wheel onClickBtnMuaSpin");
        Do("click Wheel onClick5");
        Do("click Wheel onClickMua");
        Do("run 0.1");
        // Five spins cost 9500 coins, since 300000 minus 9500 is 290500.
        Assert.Equal(290500, MainMenu.PlayerCoin);
        Assert.Equal("5", Text("Wheel/SpinLeft"));
        Assert.False(Find("Wheel/Buy").activeSelf);
        Assert.Equal("Bought 5 spins", Text("NGUIMessage/SmallPopup/Main/Content"));

        // Save lowers the coins to 100 on the server only. The server then refuses 10 spins at
        // 18000, and the client's coin count stays at 290500.
        Save(MainMenu.PlayerID, 100);
        Do("click Wheel onClick10");
        Do("click Wheel onClickMua");
        Do("run 0.1");
        Assert.Equal(290500, MainMenu.PlayerCoin);
        Assert.Equal("Not enough coins: 10 spins cost 18000", Text("NGUIMessage/SmallPopup/Main/Content"));

        // ShowRewardLabel writes the given coin and spin values straight into the labels.
        Find("Wheel").GetComponent<QuaysoContent>().ShowRewardLabel(1234, "4");
        Assert.Equal("1234", Text("Wheel/Coins"));
        Assert.Equal("4", Text("Wheel/SpinLeft"));
    }

    [Fact]
    public void ExchangeChecksCashThenCoinsThenAsksTheServer()
    {
        EnterMenu();
        Do("click Menu/BtnExchange OnClick");
        Assert.False(Find("Exchange/Option4").activeSelf);
        // Option 3 fails on cash and option 2 on coins, and the client catches both with its own
        // messages.
        Do("click Exchange onValue3");
        Do("click Exchange onDoiThuong");
        Assert.Equal("Cash còn lại của bạn thấp hơn cash yêu cầu dịch vụ ", Text("NGUIMessage/SmallPopup/Main/Content"));
        Do("click Exchange onValue2");
        Do("click Exchange onDoiThuong");
        Assert.Equal("Bạn không đủ tiền để nhận quà !", Text("NGUIMessage/SmallPopup/Main/Content"));

        Do("click Exchange onMobile");
        // onMobile moves the frame to x 2, and the telco then sent with the exchange is VMS.
        Assert.Equal(2f, Find("Exchange/Frame").transform.localPosition.x);
        Do("click Exchange onValue1");
        Do("click Exchange onConfirm");
        Assert.Equal("Bạn có chắc muốn đổi quà tặng hay không ?", Text("NGUIMessage/BigPopup/Main/Content"));
        Do("click NGUIMessage/BigPopup/Main/BtnOK OnClick");
        Do("run 0.1");
        Assert.False(Find("NGUIMessage/BigPopup").activeSelf);
        // Option 1 costs 260000 coins and 20000 cash: 300000 coins fall to 40000 and 50000 cash to
        // 30000, and the client shows the server's new values.
        Assert.Equal(40000, MainMenu.PlayerCoin);
        Assert.Equal("30000", MainMenu.PlayerCash);
        Assert.Equal("40000", Text("PlayerInfo/Coin"));
        Assert.Equal("Gift 20000 (VMS) is on its way", Text("NGUIMessage/Alert/Label"));

        // Confirmed right after opening, the first option, whose thresholds are shown, is asked for.
        Save(MainMenu.PlayerID, 300000);
        // Save restores 300000 coins first, and reloading the scene opens the exchange fresh.
        // Paying for option 1 again leaves 40000 coins and 10000 cash, which is 30000 minus 20000.
        Program.Load("MainMenu_new");
        Do("run 1");
        Do("click Menu/BtnExchange OnClick");
        Do("click Exchange onConfirm");
        Do("click NGUIMessage/BigPopup/Main/BtnOK OnClick");
        Do("run 0.1");
        Assert.Equal(40000, MainMenu.PlayerCoin);
        Assert.Equal("10000", MainMenu.PlayerCash);
    }

    [Fact]
    public void LeaderboardRanksByTheChosenKind()
    {
        // Players a, b and c log in first with the names A, B and C and get ids 1, 2 and 3, so the
        // tester becomes id 4.
        foreach (string other in new[] { "a", "b", "c" })
        {
            server.Handle("login", k => k == "userid" ? other : other.ToUpper());
        }
        // Kill counts are comma-separated and counted from fish 1, so 0,0,4 gives B four kills of
        // fish 3 and C gets nine. Save also sets the coins, leaving B at 900000 and C at 100.
        Save("2", 900000, "0,0,4");
        Save("3", 100, "0,0,9");
        EnterMenu();
        Do("click Menu/BtnLeaderboard OnClick");
        Do("run 0.1");
        var rows = Find("Leaderboard/Scroll/Rows").GetComponent<UIGrid>().GetChildList();
        // The four rows are the four players, under the server's cap of 20. The name label joins
        // the id and the name, and B leads the coin ranking.
        Assert.Equal(4, rows.Count);
        Assert.Equal("2.B", rows[0].Find("Ten").GetComponent<UILabel>().text);
        Assert.Equal("900000", rows[0].Find("Achieve").GetComponent<UILabel>().text);
        // The first three ranks are coloured red, green and yellow, and the fourth shows its
        // number.
        Assert.Equal(Color.red, rows[0].Find("XepHang").GetComponent<UILabel>().color);
        Assert.Equal(Color.green, rows[1].Find("XepHang").GetComponent<UILabel>().color);
        Assert.Equal(Color.yellow, rows[2].Find("XepHang").GetComponent<UILabel>().color);
        Assert.Equal("4", rows[3].Find("XepHang").GetComponent<UILabel>().text);
        // The top row's collider is expected to be off.
        Assert.False(rows[0].GetComponent<Collider>().enabled);
        Assert.Equal("Top Xu", Text("Leaderboard/SortTitle"));

        Do("click Leaderboard onClickM3");
        Assert.True(Find("Leaderboard/BtnFishSelect").activeSelf);
        Do("click Leaderboard OpenFishPanel");
        Do("run 0.1");
        var buttons = Find("Leaderboard/FishPanel/Grid").GetComponent<UIGrid>().GetChildList();
        // The eleven fish buttons match the 11 fish in the login data, laid out six per line.
        Assert.Equal(11, buttons.Count);
        Assert.Equal(6, Find("Leaderboard/FishPanel/Grid").GetComponent<UIGrid>().maxPerLine);
        // The picture URL joins the server URL with img/fishs/fish3.jpg for the third button. The
        // server answers any img/ path with blank.jpg, so a texture is loaded.
        Assert.Equal(Url + "img/fishs/fish3.jpg", buttons[2].GetComponent<LeaderBoardArrowInfo>().url);
        Assert.NotNull(buttons[2].Find("Pic").GetComponent<UITexture>().mainTexture);
        // Confirming without picking gives Cá Nóc, and picking the button named with #3 then gives
        // Cá Bướm.
        Do("click Leaderboard onChonLoaiCa");
        Assert.Equal("Cá Nóc", Text("Leaderboard/FishName"));
        Do("click Leaderboard OpenFishPanel");
        Do("click Leaderboard/FishPanel/Grid/FishButton(Clone)#3 onClickThis");
        Do("click Leaderboard onChonLoaiCa");
        Assert.Equal("Cá Bướm", Text("Leaderboard/FishName"));
        Do("type Leaderboard/Select/SelectMethod/Label Tuần này");
        Do("click Leaderboard onChangeSelect");
        // The server ranks by kills of one fish only for the kind TopBanCaNhieuNhat, and it parses
        // the number after fish. C leads with 9, which shows the client sent that kind and fish3,
        // because with every kill count at 0 the stable ordering would keep 1.A first.
        Do("click Leaderboard onClickSort");
        Do("run 0.1");
        rows = Find("Leaderboard/Scroll/Rows").GetComponent<UIGrid>().GetChildList();
        Assert.Equal(4, rows.Count);
        Assert.Equal("3.C", rows[0].Find("Ten").GetComponent<UILabel>().text);
        Assert.Equal("9", rows[0].Find("Achieve").GetComponent<UILabel>().text);
        Assert.Equal("Top Bắn Nhiều Cá Nhất", Text("Leaderboard/SortTitle"));
    }

    [Fact]
    public void MailCoinsAreReceivedOnceAndMailsDeleted()
    {
        EnterMenu();
        Do("click Menu/BtnMailbox OnClick");
        // The only row is the welcome mail, and receiving it adds its 5000 coins.
        Do("click Mailbox/Grid/MailRow(Clone)/BtnOpen OnClick");
        Assert.True(Find("Mailbox/MailPopup/Window").activeSelf);
        Assert.Equal("Chào mừng", Text("Mailbox/MailPopup/Window/Title"));
        Assert.Equal("Nhận", Text("Mailbox/MailPopup/Window/BtnOK/Label"));
        Do("click Mailbox/MailPopup/Window/BtnOK OnClick");
        Do("run 0.2");
        Assert.Equal(305000, MainMenu.PlayerCoin);
        Assert.Equal("305.0 K", Text("PlayerInfo/Coin"));
        Assert.True(Find("Mailbox/Grid/MailRow(Clone)/Opened").activeSelf);
        // The server refuses a second receive because it has marked the mail as received, and the
        // coins stay at 305000.
        Do("click Mailbox/Grid/MailRow(Clone)/BtnOpen OnClick");
        Do("click Mailbox/MailPopup/Window/BtnOK OnClick");
        Do("run 0.2");
        Assert.Equal(305000, MainMenu.PlayerCoin);
        Assert.Equal("The coins of this mail were received already", Text("NGUIMessage/Alert/Label"));
        // Delete reuses the mail popup with its OK label set to Xoá, and confirming removes the
        // row.
        Do("click Mailbox/Grid/MailRow(Clone)/BtnDelete OnClick");
        Assert.Equal("Xoá", Text("Mailbox/MailPopup/Window/BtnOK/Label"));
        Do("click Mailbox/MailPopup/Window/BtnOK OnClick");
        Do("run 0.2");
        Assert.Empty(Find("Mailbox/Grid").GetComponent<UIGrid>().GetChildList());
    }

    [Fact]
    public void OnlineTimeIsCountedAndEachRewardPaid()
    {
        EnterMenu();
        // Engine.step is raised to 1 for the long runs below. It is static and shared with other
        // tests, so the finally block puts 1/30 back even when an assertion fails.
        Engine.step = 1f;
        try
        {
            Do("run 61");
            // After 61 seconds the slider is expected at 3/120, compared to three decimal places.
            Assert.Equal(3f / 120f, Find("NGUIMessage/OnlineTimeCount/Slider").GetComponent<UISlider>().value, 3);
            Do("run 7200");
            // The server's userinfo answers for whatever id the lambda returns. After two hours
            // the coins are the start amount plus the four online rewards, each paid once because
            // the server keeps the paid minute counts in a set.
            Assert.Equal(300000 + 1000 + 3000 + 5000 + 10000, int.Parse((string)server.Handle("userinfo", k => MainMenu.PlayerID)["coin"]));
        }
        finally
        {
            Engine.step = 1f / 30f;
        }
        Do("click NGUIMessage onCloseOnlineReward");
        Assert.False(Find("NGUIMessage/OnlineTimeCount").activeSelf);
    }

    [Fact]
    public void SmallPartsDoTheirJobs()
    {
        EnterMenu();
        // Daily is hidden by the cancel. Then, 1.1 seconds later, both Admin tweens play forward
        // until onFinisTween turns the sprite tween back.
        Do("click Data/Promotions/Promotion onClickOpenLink");
        Do("click Daily onClickCancelDaily");
        Assert.False(Find("Daily").activeSelf);
        Do("run 1.1");
        Assert.True(Find("Admin/Sprite").GetComponent<TweenAlpha>().forward);
        Assert.True(Find("Admin/Info").GetComponent<TweenTransform>().forward);
        Do("click Admin onFinisTween");
        Assert.False(Find("Admin/Sprite").GetComponent<TweenAlpha>().forward);

        // Adding AutoInvisible also brings a TweenAlpha, which is expected to fade forward to 0.
        TweenAlpha fade = new GameObject("Fade").AddComponent<AutoInvisible>().GetComponent<TweenAlpha>();
        Assert.Equal(0f, fade.to);
        Assert.True(fade.forward);

        // CameraResolution changes a 1920 by 1080 screen to a width of 1620, which is 1.5 times
        // the height. The size is set back to 1280 by 720 for later tests.
        Screen.width = 1920;
        Screen.height = 1080;
        new GameObject("Camera").AddComponent<CameraResolution>();
        Assert.Equal(1620, Screen.width);
        Screen.width = 1280;
        Screen.height = 720;

        int steps = 0;
        // Count runs on a UICoroutine hosted by MainMenu. More than one step in 0.1 seconds, and
        // no step after Stop, show that it ran and then ended.
        var routine = new UICoroutine(Find("MainMenu").GetComponent<MainMenu>(), Count(() => steps++));
        Do("run 0.1");
        routine.Stop();
        int stopped = steps;
        Do("run 0.1");
        Assert.True(stopped > 1);
        Assert.Equal(stopped, steps);

        // SetMail and SetTimeValue copy the fields of the given object into the receiver.
        var mail = new MailList { mail_id = 7, mail_coin = "50" };
        var copy = new MailList();
        copy.SetMail(mail);
        Assert.Equal("50", copy.mail_coin);
        var time = new OnlineTimeCount { _120p = 9 };
        var timeCopy = new OnlineTimeCount();
        timeCopy.SetTimeValue(time);
        Assert.Equal(9, timeCopy._120p);
    }

    /// <summary>
    /// Yields null forever and calls step on each resumption, so only Stop ends it.
    /// </summary>
    static System.Collections.IEnumerator Count(System.Action step)
    {
        while (true)
        {
            step();
            yield return null;
        }
    }
}
