/*
 * Builds the Room scene in one pass: shared effect prefabs, a camera, four backgrounds with only
 * the first shown, the swim paths, a UI Root whose GameController gets its labels, boss panels,
 * music and prefab arrays, and a NetworkManager with four inactive seats. Fish, bosses, bullets,
 * nets and gun effects are made as templates under the inactive Prefabs root. The static effect
 * fields are set first because Fish reads them for every fish and boss. SeatPositions is shared by
 * the seats and by the score and name labels placed beside them.
 */
using SWS;
using TextFx;
using UnityEngine;

/// <summary>
/// The Room scene: "UI Root" with GameController and the room's labels and boss panels,
/// NetworkManager with the four seats (inactive until taken), the backgrounds, the swim paths and
/// the prefabs of fish, bosses, bullets, nets and effects.
/// </summary>
public static class RoomScene
{
    /// <summary>
    /// Seat k uses index k-1. Seats 1 and 2 sit along the bottom at y -4.5, and seats 3 and 4 along
    /// the top at y 4.5.
    /// </summary>
    static readonly Vector3[] SeatPositions = { new Vector3(-3f, -4.5f, 0f), new Vector3(3f, -4.5f, 0f), new Vector3(3f, 4.5f, 0f), new Vector3(-3f, 4.5f, 0f) };

    /// <summary>
    /// These are set at the start of Build and read by Fish, so every fish and boss template gets
    /// the same four effect references.
    /// </summary>
    static TextFxNative textEffect;
    static GameObject explo, firework, whiteOut;

    public static void Build()
    {
        textEffect = SceneTools.Prefab("TextEffect").AddComponent<TextFxNative>();
        explo = SceneTools.Prefab("Explo");
        firework = SceneTools.Prefab("Firework");
        whiteOut = SceneTools.Prefab("WhiteOut");
        GameObject camera = SceneTools.Make("Main Camera", null, 0f, 0f, true, "MainCamera");
        // The camera is set behind the z 0 plane, on which every other object is made.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        for (int i = 1; i <= 4; i++)
        {
            // Only BG1 starts enabled.
            SceneTools.Add<SpriteRenderer>("BG" + i).enabled = i == 1;
        }
        // Each path runs straight across the screen from its first point to its second.
        Path("way1", -9f, -1f, 9f, 1f);
        Path("way2", 9f, 2f, -9f, -2f);
        Path("way3", -9f, 3f, 9f, -3f);
        Path("way21", -10f, 0f, 10f, 0f);
        // A single waypoint at (0, 1), outside any path and tagged waypoint.
        Waypoint point = SceneTools.Add<Waypoint>("Waypoint1", null, 0f, 1f);
        point.tag = "waypoint";
        point.waitSeconds = 1f;
        point.speedOut = 3f;

        GameObject ui = SceneTools.Make("UI Root");
        GameController game = ui.AddComponent<GameController>();
        // normalOrSorted picks a wave's path only from these names and looks each one up in
        // WaypointManager.Paths.
        game.Paths = new[] { "way1", "way2", "way3" };
        for (int i = 1; i <= 4; i++)
        {
            // The labels flank their seat. For seat 1 at (-3, -4.5), the score goes to (-1.5,
            // -4.5) and the name to (-4.5, -4.5). Tags such as scoreP1 carry the seat number.
            SceneTools.Label("ScoreP" + i, ui, "0", "scoreP" + i).transform.position = SeatPositions[i - 1] + new Vector3(1.5f, 0f, 0f);
            SceneTools.Label("NameP" + i, ui, "", "nameP" + i).transform.position = SeatPositions[i - 1] + new Vector3(-1.5f, 0f, 0f);
        }
        SceneTools.Label("textTimer", ui);
        SceneTools.Label("Label", SceneTools.Make("Popup - JoinRoom", ui, 5.5f, 0f), "", "labelNameJoinRoom");
        GameObject goldAnimation = SceneTools.Make("Animation", SceneTools.Make("Popup - Goldfish", ui, 0f, 10f));
        SceneTools.Label("Label", goldAnimation);
        SceneTools.Label("Label1", goldAnimation);
        // The current-boss panel, the boss notice and the boss death panel all start inactive.
        game.CurrentBoss = SceneTools.Make("CurrentBoss", ui, 0f, 4f, false);
        SceneTools.Label("Coins", SceneTools.Make("Bg", game.CurrentBoss));
        game.ThongbaoBoss = SceneTools.Make("BossNotice", ui, 0f, 0f, false);
        game.BossIcon = SceneTools.Add<TweenAlpha>("Icon", game.ThongbaoBoss);
        game.NameLabel = SceneTools.Label("Name", game.ThongbaoBoss);
        game.Pos1 = SceneTools.Make("Pos1", game.ThongbaoBoss, -3f, 0f);
        game.Pos2 = SceneTools.Make("Pos2", game.ThongbaoBoss, 3f, 0f);
        game.BossName = new[] { "Rồng Băng", "Rồng Lửa", "Thần Đồng Cao" };
        game.BossChet = SceneTools.Make("BossDead", ui, 0f, 0f, false);
        SceneTools.Label("Name", game.BossChet);
        SceneTools.Label("Result", game.BossChet);
        // All music objects start inactive. RandomMusic and EnableBossMusic switch them on by
        // index, so the order here sets those indices.
        game.Musics = new[] { Music("Music1", ui), Music("Music2", ui), Music("Music3", ui) };
        game.BossMusics = new[] { Music("MusicNotice", ui), Music("MusicBoss1", ui), Music("MusicBoss2", ui), Music("MusicBoss3", ui) };
        game.RandomPosition = new[] { SceneTools.Make("Firework1", ui, -4f, 2f), SceneTools.Make("Firework2", ui, 4f, 2f) };
        // These three are templates under Prefabs, separate from the two Firework points placed on
        // the UI Root just above.
        game.PhaoHoaEffect = new[] { SceneTools.Prefab("Firework1"), SceneTools.Prefab("Firework2"), SceneTools.Prefab("Firework3") };
        game.RipEffect = SceneTools.Prefab("Rip");
        game.BossDieEffect = SceneTools.Prefab("BossDie");
        game.CongratulationSound = new AudioClip();
        game.PhaohoaSound1 = new AudioClip();

        // Bullet i and Net i share an index, and each bullet's bulletType equals that index; for
        // example, Bullet3 has type 3.
        game.Bullets = new GameObject[10];
        game.Nets = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            game.Bullets[i] = SceneTools.Prefab("Bullet" + i);
            bullet shot = game.Bullets[i].AddComponent<bullet>();
            shot.bulletType = i;
            game.Bullets[i].AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            game.Nets[i] = SceneTools.Prefab("Net" + i);
        }
        // Fish(i+1) gets fishType i+1. GameController.Instantiate finds prefabs by name in Fishes
        // and then in Boss, so these names are what PhotonNetwork.Instantiate is asked for.
        game.Fishes = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            game.Fishes[i] = Fish("Fish" + (i + 1), i + 1, "fish");
        }
        // Fish8 gets a Mover. normalOrSorted sets a spline path only on fish that lack one, so
        // Fish8 is not sent along a way path.
        game.Fishes[7].AddComponent<Mover>();
        // Bosses continue the type numbers at 9, 10 and 11 and carry the fishBoss tag, so
        // normalOrSorted's clearing of objects tagged fish leaves them.
        game.Boss = new[] { Fish("Boss1", 9, "fishBoss"), Fish("Boss2", 10, "fishBoss"), Fish("Boss3", 11, "fishBoss") };

        NetworkManager network = SceneTools.Add<NetworkManager>("NetworkManager");
        network.Seats = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            network.Seats[i] = Seat(i + 1);
        }
    }

    /// <summary>
    /// Both points are children of the path object, which sits at the origin, so their local and
    /// world positions match.
    /// </summary>
    static void Path(string name, float x1, float y1, float x2, float y2)
    {
        PathManager path = SceneTools.Add<PathManager>(name);
        path.waypoints = new[] { SceneTools.Make("P1", path.gameObject, x1, y1).transform, SceneTools.Make("P2", path.gameObject, x2, y2).transform };
    }

    /// <summary>
    /// Each music is an inactive child that holds an AudioSource.
    /// </summary>
    static GameObject Music(string name, GameObject parent)
    {
        GameObject music = SceneTools.Make(name, parent, 0f, 0f, false);
        music.AddComponent<AudioSource>();
        return music;
    }

    /// <summary>
    /// Builds a fish or boss template. Its NetworkSmooth is the only component its PhotonView
    /// observes, and its splineMove has CallFromSplitMove as its end message.
    /// </summary>
    static GameObject Fish(string name, int type, string tag)
    {
        GameObject go = SceneTools.Prefab(name);
        go.tag = tag;
        PhotonView view = go.AddComponent<PhotonView>();
        go.AddComponent<splineMove>().endMessage = "CallFromSplitMove";
        go.AddComponent<BoxCollider2D>();
        fish aFish = go.AddComponent<fish>();
        aFish.fishType = type;
        aFish.DepthGO = go.AddComponent<SpriteRenderer>();
        view.ObservedComponents.Add(go.AddComponent<NetworkSmooth>());
        // The bubble starts hidden, while the shadow is an active child with its own shadow
        // component.
        aFish.bubble = SceneTools.Make("Bubble", go, 0f, 0f, false);
        SceneTools.Make("Shadow", go).AddComponent<shadow>();
        aFish.my_text_effect = textEffect;
        aFish.explo = explo;
        aFish.firework = firework;
        aFish.white_Out = whiteOut;
        return go;
    }

    /// <summary>
    /// Builds seat number 1 to 4, inactive and tagged Player followed by its number.
    /// </summary>
    static GameObject Seat(int number)
    {
        GameObject seat = SceneTools.Make("Player" + number, null, 0f, 0f, false, "Player" + number);
        seat.transform.position = SeatPositions[number - 1];
        // Seats 3 and 4 are turned 180 degrees about z, so their children, such as BulletOut 0.8
        // up the gun, point down the screen.
        if (number >= 3)
        {
            seat.transform.rotation = Quaternion.AngleAxis(180f, Vector3.forward);
        }
        // The PhotonView owner is the seat number.
        seat.AddComponent<PhotonView>().ownerId = number;
        fireBullet gun = seat.AddComponent<fireBullet>();
        gun.gameTimerMax = 30;
        gun.gun1 = SceneTools.Make("gunPos", seat);
        gun.Guns = new GameObject[10];
        // Ten guns are made under gunPos, and only Gun0 starts active.
        for (int i = 0; i < 10; i++)
        {
            gun.Guns[i] = SceneTools.Make("Gun" + i, gun.gun1, 0f, 0f, i == 0);
        }
        gun.BulletOut = SceneTools.Make("BulletOut", gun.gun1, 0f, 0.8f);
        SceneTools.Add<UISprite>("Fire", gun.gun1).enabled = false;
        gun._gunValue = SceneTools.Label("GunValue", seat);
        gun.myAvatar = SceneTools.Add<UITexture>("Avatar", seat);
        gun.myGun1 = SceneTools.Make("Gun1", seat, 0f, 0f, false);
        gun.myGun2 = SceneTools.Make("Gun2", seat, 0f, 0f, false);
        // Prefab makes a new template on each call, so each of the four seats gets its own
        // MouseDown, OutOfCoins, BgChange and GunFlash objects under Prefabs.
        gun.MousedownEffect = SceneTools.Prefab("MouseDown");
        gun.Het_dan = SceneTools.Prefab("OutOfCoins");
        gun.bgChange = SceneTools.Prefab("BgChange");
        gun.ChangeGun_Flash = SceneTools.Prefab("GunFlash");
        gun.tickSound = new AudioClip();
        gun.bgChangeSound = new AudioClip();
        gun.bgChangeSound1 = new AudioClip();
        return seat;
    }
}
