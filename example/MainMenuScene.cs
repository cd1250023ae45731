/*
 * Builds the MainMenu_new scene. A MainMenu root gets the player info, the wheel, the card
 * exchange, the mail grid, the row template and the mail popup in its fields. A Menu root holds
 * UIButtonActivate buttons that target the panels. The leaderboard, mailbox, data tables, daily
 * rewards and admin notice each get a separate root. Each Build helper makes its own root, fills
 * its component's fields with child widgets and returns it, and Build then wires the results into
 * MainMenu and the buttons. The mailbox, exchange and leaderboard start inactive, and the mail and
 * leaderboard row templates are made under the inactive Prefabs root.
 */
using UnityEngine;

/// <summary>
/// The MainMenu_new scene: MainMenu, the player info and its panels, the lucky wheel, the card
/// exchange, the leaderboard, the mailbox, the promotion, event and mission rows, the daily panel
/// and the admin notice. Panels open with the buttons under "Menu".
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        GameObject root = SceneTools.Make("MainMenu");
        MainMenu menu = root.AddComponent<MainMenu>();
        // Menu holds only buttons. Each child that Opener makes keeps the name passed to it, for
        // example Menu/BtnWheel.
        GameObject buttons = SceneTools.Make("Menu");

        menu._playerInfo = BuildPlayerInfo();
        menu._quayso = BuildWheel();
        menu._panelDoithe = BuildExchange();
        GameObject leaderboard = BuildLeaderboard();
        // The leaderboard button carries two components on one object: the UIButtonActivate from
        // Opener, which targets the leaderboard, and a UIButtonMessage that calls LoadAsDefault on
        // that same leaderboard object.
        UIButtonMessage load = Opener(buttons, "BtnLeaderboard", leaderboard).gameObject.AddComponent<UIButtonMessage>();
        load.target = leaderboard;
        load.functionName = "LoadAsDefault";
        Opener(buttons, "BtnWheel", menu._quayso.gameObject);
        Opener(buttons, "BtnExchange", menu._panelDoithe.gameObject);

        // The mailbox is made inactive and has no component of its own; the mail grid and the mail
        // popup are hung under it.
        GameObject mailbox = SceneTools.Make("Mailbox", null, 0f, 0f, false);
        Opener(buttons, "BtnMailbox", mailbox);
        menu.MailGrid = SceneTools.Add<UIGrid>("Grid", mailbox);
        // The row template lives under the inactive Prefabs root. Its open and delete buttons send
        // their messages to the row itself, where MailInfo sits.
        menu.prefabMail = SceneTools.Prefab("MailRow");
        MailInfo row = menu.prefabMail.AddComponent<MailInfo>();
        row.Decription = SceneTools.Label("Title", menu.prefabMail);
        row.NotOpenMail = SceneTools.Make("New", menu.prefabMail);
        row.OpenedMail = SceneTools.Make("Opened", menu.prefabMail);
        row.ButtonOpenMail = SceneTools.Button("BtnOpen", menu.prefabMail, menu.prefabMail, "SendIdtoOpenMail");
        row.ButtonDeleteMail = SceneTools.Button("BtnDelete", menu.prefabMail, menu.prefabMail, "SendIdtoDeleteMail");
        menu._mailPopup = SceneTools.Add<MailPopupControl>("MailPopup", mailbox);
        // The popup window starts inactive inside an active MailPopup object. Its OK and Cancel
        // buttons send to the MainMenu root, not to the popup.
        menu._mailPopup._popup_seemail = SceneTools.Make("Window", menu._mailPopup.gameObject, 0f, 0f, false);
        menu._mailPopup._title = SceneTools.Label("Title", menu._mailPopup._popup_seemail);
        menu._mailPopup._content = SceneTools.Label("Content", menu._mailPopup._popup_seemail);
        menu._mailPopup._btnOK = SceneTools.Button("BtnOK", menu._mailPopup._popup_seemail, root, "onClickMailOK").gameObject;
        // _btnOK holds the OK button's object, and the OK text is a label under that object.
        menu._mailPopup._textOK = SceneTools.Label("Label", menu._mailPopup._btnOK);
        menu._mailPopup._btnCancel = SceneTools.Button("BtnCancel", menu._mailPopup._popup_seemail, root, "onClickMailCancel").gameObject;

        // The promotion, event and mission tables are built on their own Data root and are not
        // stored in any MainMenu field.
        BuildData();
        DailyManager daily = SceneTools.Add<DailyManager>("Daily");
        // Seven days are made, with index i for the object named Day(i+1), so Day1 is index 0.
        // Each day's label and its received sprite sit on the same object.
        daily.dayReward = new UILabel[7];
        daily.dayRecieved = new UISprite[7];
        for (int i = 0; i < 7; i++)
        {
            daily.dayReward[i] = SceneTools.Label("Day" + (i + 1), daily.gameObject);
            daily.dayRecieved[i] = daily.dayReward[i].gameObject.AddComponent<UISprite>();
        }
        // The admin notice is a fading sprite plus an info label that also carries a
        // TweenTransform.
        menu._adminInfo = SceneTools.Add<AdminInfoMNG>("Admin");
        menu._adminInfo.SpriteAlpha = SceneTools.Add<TweenAlpha>("Sprite", menu._adminInfo.gameObject);
        menu._adminInfo.infoLabel = SceneTools.Label("Info", menu._adminInfo.gameObject);
        menu._adminInfo.infoLabel.gameObject.AddComponent<TweenTransform>();
    }

    /// <summary>
    /// Makes a named button under Menu that targets the panel. It returns the button so that Build
    /// can add more components to the same object.
    /// </summary>
    static UIButtonActivate Opener(GameObject buttons, string name, GameObject panel)
    {
        UIButtonActivate button = SceneTools.Add<UIButtonActivate>(name, buttons);
        button.target = panel;
        return button;
    }

    /// <summary>
    /// Builds the active PlayerInfo root with its header labels and avatar. It also makes three
    /// panels that start inactive: ChangeName, InfoPanel with the full profile labels, and Input
    /// with a field, a title, a content label and an accept button.
    /// </summary>
    static PlayerInfo BuildPlayerInfo()
    {
        PlayerInfo info = SceneTools.Add<PlayerInfo>("PlayerInfo");
        GameObject go = info.gameObject;
        info.ID_Label = SceneTools.Label("ID", go);
        info.Name_Label = SceneTools.Label("Name", go);
        info.Coin_Label = SceneTools.Label("Coin", go);
        info.EXP_Label = SceneTools.Label("EXP", go);
        info.ShowAvatar = SceneTools.Add<UITexture>("Avatar", go);
        info._defaultAvatar = SceneTools.Make("DefaultAvatar", go);
        // Made as a Prefab template, so the coin effect sits under Prefabs rather than under
        // PlayerInfo.
        info.effAddMoney = SceneTools.Prefab("EffAddMoney");
        info.Coinreward = new AudioClip();
        info.ChangeNamePanel = SceneTools.Make("ChangeName", go, 0f, 0f, false);
        info.NewName = SceneTools.Label("NewName", info.ChangeNamePanel);
        info.PlayerinfoPanel = SceneTools.Make("InfoPanel", go, 0f, 0f, false);
        GameObject panel = info.PlayerinfoPanel;
        info.AvatarFBinPanel = SceneTools.Add<UITexture>("AvatarFB", panel);
        info.AvatarDFinPanel = SceneTools.Make("AvatarDefault", panel);
        info.LbId = SceneTools.Label("Id", panel);
        info.LbName = SceneTools.Label("Name", panel);
        info.LbExp = SceneTools.Label("Exp", panel);
        info.LbCoin = SceneTools.Label("Coin", panel);
        info.LbCash = SceneTools.Label("Cash", panel);
        info.LbEmail = SceneTools.Label("Email", panel);
        info.LbPhone = SceneTools.Label("Phone", panel);
        info.PanelInput = SceneTools.Make("Input", go, 0f, 0f, false);
        info.Inputfield = SceneTools.Add<UIInput>("Field", info.PanelInput);
        info.Title = SceneTools.Label("Title", info.PanelInput);
        info.Content = SceneTools.Label("Content", info.PanelInput);
        // The accept button targets the PlayerInfo object, but no function name is set here.
        info.onAcceptInput = SceneTools.Button("BtnAccept", info.PanelInput, go, null);
        return info;
    }

    /// <summary>
    /// Unlike the exchange and the leaderboard, the wheel root is made active; only its Buy panel
    /// starts inactive.
    /// </summary>
    static QuaysoContent BuildWheel()
    {
        QuaysoContent wheel = SceneTools.Add<QuaysoContent>("Wheel");
        GameObject go = wheel.gameObject;
        // Twelve labels are made, with index i for C(i+1), so C1 is LabelContent[0].
        wheel.LabelContent = new UILabel[12];
        for (int i = 0; i < 12; i++)
        {
            wheel.LabelContent[i] = SceneTools.Label("C" + (i + 1), go);
        }
        wheel.SPINLEFT = SceneTools.Label("SpinLeft", go);
        wheel.TienHienTai = SceneTools.Label("Coins", go);
        wheel.PanelMua = SceneTools.Make("Buy", go, 0f, 0f, false);
        wheel.wheel = SceneTools.Add<I2.MiniGames.PrizeWheel>("PrizeWheel", go);
        // Spin comes first and Buy second in BtnCollider; each gets a BoxCollider that starts
        // disabled.
        wheel.BtnCollider = new[] { SceneTools.Make("BtnSpin", go), SceneTools.Make("BtnBuy", go) };
        foreach (GameObject button in wheel.BtnCollider)
        {
            button.AddComponent<BoxCollider>().enabled = false;
        }
        return wheel;
    }

    /// <summary>
    /// The exchange root starts inactive. Its three carrier objects sit in a row one unit up, at x
    /// -2, 0 and 2.
    /// </summary>
    static PanelDoithe BuildExchange()
    {
        PanelDoithe exchange = SceneTools.Add<PanelDoithe>("Exchange", null, 0f, 0f, false);
        GameObject go = exchange.gameObject;
        exchange.Khungchon = SceneTools.Make("Frame", go);
        exchange.ViettelGO = SceneTools.Make("Viettel", go, -2f, 1f);
        exchange.VinaGO = SceneTools.Make("Vina", go, 0f, 1f);
        exchange.MobileGO = SceneTools.Make("Mobile", go, 2f, 1f);
        exchange.MenhgiaPoplist = SceneTools.Add<UIPopupList>("Values", go);
        exchange.NoticeLabel = SceneTools.Label("Notice", go);
        exchange.LbMincoin = SceneTools.Label("MinCoin", go);
        exchange.LbMinCash = SceneTools.Label("MinCash", go);
        exchange.myCoin = SceneTools.Label("MyCoin", go);
        exchange.myCash = SceneTools.Label("MyCash", go);
        exchange.byCard = SceneTools.Make("ByCard", go);
        exchange.LbValue = new UILabel[6];
        exchange.ShowValue = new GameObject[6];
        // Six options are made, each with its own Value label; LbValue[i] is the label under
        // ShowValue[i], which is Option(i+1).
        for (int i = 0; i < 6; i++)
        {
            exchange.ShowValue[i] = SceneTools.Make("Option" + (i + 1), go);
            exchange.LbValue[i] = SceneTools.Label("Value", exchange.ShowValue[i]);
        }
        return exchange;
    }

    /// <summary>
    /// Returns the root object rather than the LeaderboardManager, since Build needs only the
    /// object, both as the Opener target and as the LoadAsDefault target.
    /// </summary>
    static GameObject BuildLeaderboard()
    {
        LeaderboardManager board = SceneTools.Add<LeaderboardManager>("Leaderboard", null, 0f, 0f, false);
        GameObject go = board.gameObject;
        board.MovingPanel = SceneTools.Make("Moving", go);
        board.MovingPanel.AddComponent<TweenAlpha>();
        // BtnFishSelect, Select and FishPanel start inactive. The moving panel, the select panel
        // and the scroll are active children of the inactive root.
        board.BtnFishSelect = SceneTools.Make("BtnFishSelect", go, 0f, 0f, false);
        board.SelectGO = SceneTools.Make("Select", go, 0f, 0f, false);
        // The sort-method list sits under Select, and onChangeLabel is the Label child of that
        // list, not of Select.
        board.onChangeLabel = SceneTools.Label("Label", SceneTools.Add<UIPopupList>("SelectMethod", board.SelectGO).gameObject);
        board.SelectPanel = SceneTools.Add<TweenAlpha>("SelectPanel", go);
        // ResetSV is the UIPanel on Scroll, and the rows grid LoadPlace is its child.
        board.ResetSV = SceneTools.Add<UIPanel>("Scroll", go);
        board.LoadPlace = SceneTools.Add<UIGrid>("Rows", board.ResetSV.gameObject);
        board.LabelChangeToSort = SceneTools.Label("SortTitle", go);
        board.LabelChangeToSeledted = SceneTools.Label("FishName", go);
        board.PanelSelectFish = SceneTools.Make("FishPanel", go, 0f, 0f, false);
        board.SelecPanelGrid = SceneTools.Add<UIGrid>("Grid", board.PanelSelectFish);

        // The row template's three labels, Ten, Achieve and XepHang, get only a name; none is kept
        // in a field here.
        board.prefabLeaderboard = SceneTools.Prefab("LeaderboardRow");
        board.prefabLeaderboard.AddComponent<Collider>();
        foreach (string label in new[] { "Ten", "Achieve", "XepHang" })
        {
            SceneTools.Label(label, board.prefabLeaderboard);
        }
        // The fish button template is a toggle with a LeaderBoardArrowInfo whose Fishpic is the
        // Pic texture, plus a NameLabel that is not stored in any field.
        board.FishNameGO = SceneTools.Prefab("FishButton");
        board.FishNameGO.AddComponent<UIToggle>();
        LeaderBoardArrowInfo arrow = board.FishNameGO.AddComponent<LeaderBoardArrowInfo>();
        arrow.Fishpic = SceneTools.Add<UITexture>("Pic", board.FishNameGO);
        SceneTools.Label("NameLabel", board.FishNameGO);
        return go;
    }

    /// <summary>
    /// Builds the Data root, which is also its own PanelDataMain, with three tables that each hold
    /// one row preset with a url and a title text.
    /// </summary>
    static void BuildData()
    {
        LoadDataManager data = SceneTools.Add<LoadDataManager>("Data");
        data.PanelDataMain = data.gameObject;
        data.TBKhuyenMai = SceneTools.Add<UITable>("Promotions", data.gameObject);
        data.TBSuKien = SceneTools.Add<UITable>("Events", data.gameObject);
        data.TBNhiemVu = SceneTools.Add<UITable>("Missions", data.gameObject);
        // Each row object is a child of its table's object.
        infoKhuyenMai promotion = SceneTools.Add<infoKhuyenMai>("Promotion", data.TBKhuyenMai.gameObject);
        promotion.url = "https://fishgame.example/promotion";
        promotion.Title = SceneTools.Label("Title", promotion.gameObject, "Khuyến mãi");
        infoSuKien ev = SceneTools.Add<infoSuKien>("Event", data.TBSuKien.gameObject);
        ev.url = "https://fishgame.example/event";
        ev.Title = SceneTools.Label("Title", ev.gameObject, "Sự kiện");
        infoNhiemVu mission = SceneTools.Add<infoNhiemVu>("Mission", data.TBNhiemVu.gameObject);
        mission.url = "https://fishgame.example/mission";
        mission.Title = SceneTools.Label("Title", mission.gameObject, "Nhiệm vụ");
    }
}
