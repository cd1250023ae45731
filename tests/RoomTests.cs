/*
 * Drives the fishing room scene end to end and checks seat setup, shooting costs, fish payouts,
 * the boss's lifetime, fish movement and queued server calls. Each test logs in through the menu,
 * loads the room, and advances time with scripted "run" steps. EnterRoom and Spawn put the room
 * and single fish in place. ServerCoins and the server.Handle calls read stored state back, so the
 * screen, the static fields and the server can be compared. Static fields such as
 * fireBullet.myScore, fireBullet.gunType and the GameController flags are read and written
 * directly, so each test sets what it needs after entering the room.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : Game
{
    /// <summary>Login, main menu, then the room; with sure kills every fish dies at its first hit.</summary>
    static fireBullet EnterRoom(bool sureKills = false)
    {
        EnterMenu();
        if (sureKills)
        {
            // The probability is written as a string on every FISHINFO entry before the room
            // loads, so every fish spawned afterwards reads the changed value.
            MainMenu.FISHINFO.ForEach(f => f._fishprobability = "10000");
        }
        Program.Load("Room");
        // The 0.2 second run lets the room's start-up finish before Player1 and its fireBullet are
        // looked up.
        Do("run 0.2");
        return Find("Player1").GetComponent<fireBullet>();
    }

    static fish Spawn(string prefab, float x, float y)
    {
        // The fish is created through PhotonNetwork at z 0, and the 0.1 second run lets its
        // start-up code run before the caller reads its fields.
        GameObject go = PhotonNetwork.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity, 0);
        Do("run 0.1");
        return go.GetComponent<fish>();
    }

    /// <summary>
    /// The server returns coin as a string, so int.Parse throws if it is missing or not a number.
    /// </summary>
    int ServerCoins() { return int.Parse((string)server.Handle("userinfo", k => MainMenu.PlayerID)["coin"]); }

    [Fact]
    public void EnteringSeatsThePlayerWithTheServerCoins()
    {
        EnterRoom();
        Assert.True(Find("Player1").activeSelf);
        Assert.False(Find("Player2").activeSelf);
        Assert.Equal(1, NetworkManager.myPlayer);
        Assert.False(NetworkManager.isReverse);
        Assert.Equal("300000", Text("UI Root/ScoreP1"));
        Assert.Equal("Tester", Text("UI Root/NameP1"));
        Assert.Equal("10", Text("Player1/GunValue"));
        Assert.True(GameController.canFire);
        Assert.True(GameController.instance.isCanSave);
        Assert.Single(GameController.instance.Musics, m => m.activeSelf);
        fish first = GameObject.FindGameObjectsWithTag("fish")[0].GetComponent<fish>();
        // fishType is 1-based, so fishType 3 reads FISHINFO[2].
        Assert.Equal(int.Parse(MainMenu.FISHINFO[first.fishType - 1]._fishvalue), first.fishValue);
        Do("run 3");
        Assert.True(GameObject.FindGameObjectsWithTag("fish").Length >= 3);
    }

    [Fact]
    public void NoCoinsOrAnUnknownPlayerSendsBackToTheMenu()
    {
        EnterMenu();
        // With 0 coins saved the room must not stay loaded: UI Root is gone and MainMenu is back.
        Save(MainMenu.PlayerID, 0);
        Program.Load("Room");
        Do("run 0.2");
        Assert.Null(Find("UI Root"));
        Assert.NotNull(Find("MainMenu"));
        Do("run 1");
        // An id of "999" is treated as an unknown player and also sends the game back to the menu.
        MainMenu.PlayerID = "999";
        Program.Load("Room");
        Do("run 0.2");
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void ShootingCostsTheGunValueAndGunsCycle()
    {
        fireBullet seat = EnterRoom();
        Do("aim 424 600");
        Do("press");
        Do("run 0.1");
        Do("release");
        // One shot with gun value 10 costs 10: 300000 - 10 = 299990.
        Assert.Equal(299990, (int)fireBullet.myScore);
        Assert.NotNull(GameObject.Find("Bullet0(Clone)"));
        Assert.NotNull(GameObject.Find("MouseDown(Clone)"));

        Do("click Player1 onClickGiamSung");
        // Gun types wrap around: stepping down from 0 gives 9, and stepping up twice gives 9 → 0 →
        // 1.
        Assert.Equal(9, fireBullet.gunType);
        Do("click Player1 onClickTangSung");
        Do("click Player1 onClickTangSung");
        Do("run 0.5");
        Assert.Equal(1, fireBullet.gunType);
        Assert.Equal("20", Text("Player1/GunValue"));
        Assert.True(seat.Guns[1].activeSelf);
        Assert.False(seat.Guns[0].activeSelf);

        // A score of 15 is below gun value 20, so the press fires nothing, the score stays at 15
        // and the out-of-coins popup opens.
        fireBullet.myScore = 15;
        Do("press");
        Do("run 0.2");
        Do("release");
        Assert.Equal(15, (int)fireBullet.myScore);
        Assert.NotNull(GameObject.Find("OutOfCoins(Clone)"));
        Assert.True(GameController.isMoreCoinOpen);
    }

    [Fact]
    public void AKilledFishPaysGunTimesFishValue()
    {
        EnterRoom(true);
        fish target = Spawn("Fish3", -3f, -2.6f);
        Do("aim 424 600");
        Do("press");
        Do("run 0.05");
        Do("release");
        Do("run 0.4");
        Assert.NotNull(GameObject.Find("Net0(Clone)"));
        // The shot costs 10, and the kill pays gun value 10 times Fish3's value of 5: 300000 - 10
        // + 50 = 300040.
        Assert.Equal(300000 - 10 + 10 * 5, (int)fireBullet.myScore);
        Assert.Equal("300040", Text("UI Root/ScoreP1"));
        // nbFish is indexed by fish type minus one, so Fish3 counts in slot 2.
        Assert.Equal(1, GameController.nbFish[2]);
        Assert.True(target.bubble.activeSelf);
        Assert.False(target.GetComponent<BoxCollider2D>().enabled);
        Do("run 2.6");
        // Unity's == null is true for a destroyed object, so this checks that the dead fish was
        // removed.
        Assert.True(target == null);

        fish gold = Spawn("Fish7", 5f, 0f);
        // Giving the gold-fish kill a 500 prize lifts the score from 300040 to 300540.
        gold.photonView.RPC("killedGoldFish", PhotonTargets.All, "Cá Vàng", 1, 500, 5f, 0f);
        Do("run 1.6");
        Assert.Equal("+500", Text("UI Root/Popup - Goldfish/Animation/Label1"));
        Assert.Equal(300540, (int)fireBullet.myScore);
    }

    [Fact]
    public void BossComesWithTheServerValueGrowsOnMissesAndItsKillerGetsAMail()
    {
        fireBullet seat = EnterRoom();
        // Setting gameTimerMax to 7 brings the boss in after about 7 seconds, and its notice shows
        // by 2.5 seconds.
        seat.gameTimerMax = 7;
        Do("run 2.5");
        Assert.True(Find("UI Root/BossNotice").activeSelf);
        Assert.True(Find("UI Root/MusicNotice").activeSelf);
        Do("run 4.5");
        fish boss = GameObject.FindGameObjectWithTag("fishBoss").GetComponent<fish>();
        // The event type is the third character of fishID read as a digit, for example '2' gives
        // "2".
        var bossData = server.Handle("getboss", k => ((int)boss.fishID[2] - '0').ToString());
        Assert.Equal((int)bossData["current"], boss.fishValue);
        Assert.True(boss.isBoss);
        Assert.Equal(boss.fishValue.ToString(), Text("UI Root/CurrentBoss/Bg/Coins"));
        // The timer is set from the boss duration, less up to 2 seconds already elapsed.
        Assert.InRange(seat.gameTimerMax, (int)bossData["duration"] - 2, (int)bossData["duration"]);
        Assert.False(Find("UI Root/Music1").activeSelf || Find("UI Root/Music2").activeSelf || Find("UI Root/Music3").activeSelf);

        int value = boss.fishValue;
        // A probability of 0 makes the hit a miss, and each miss adds 1 to the boss value.
        boss.fishProbability = 0;
        boss.photonView.RPC("damageToFish", PhotonTargets.MasterClient, 1, 0, 0, MainMenu.PlayerID);
        Do("run 0.1");
        Assert.Equal(value + 1, boss.fishValue);
        Assert.Equal((value + 1).ToString(), Text("UI Root/CurrentBoss/Bg/Coins"));

        boss.fishProbability = 10000;
        boss.photonView.RPC("damageToFish", PhotonTargets.MasterClient, 1, 0, 0, MainMenu.PlayerID);
        Do("run 1.5");
        Assert.True(Find("UI Root/BossDead").activeSelf);
        Assert.Equal("Tester", Text("UI Root/BossDead/Name"));
        Assert.False(GameController.isCurrentBoss);
        Do("run 5");
        Assert.True(boss == null);
        Assert.InRange(seat.gameTimerMax, 110, 120);

        Do("click UI Root ForceQuit");
        Do("run 1");
        Do("click Menu/BtnMailbox OnClick");
        var rows = Find("Mailbox/Grid").GetComponent<UIGrid>().GetChildList();
        // The mail is expected to carry value, which was read before the miss added one.
        Assert.Equal(value.ToString(), rows.Last().GetComponent<MailInfo>().Coins);
    }

    [Fact]
    public void ABossThatTimesOutIsSaved()
    {
        fireBullet seat = EnterRoom();
        seat.gameTimerMax = 7;
        Do("run 7");
        fish boss = GameObject.FindGameObjectWithTag("fishBoss").GetComponent<fish>();
        string eventType = ((int)boss.fishID[2] - '0').ToString();
        boss.fishProbability = 0;
        // A miss from the real player grows the value, which is then kept as grown.
        boss.photonView.RPC("damageToFish", PhotonTargets.MasterClient, 1, 0, 9, MainMenu.PlayerID);
        Do("run 0.1");
        int grown = boss.fishValue;
        boss.fishProbability = 10000;
        // A sure hit from the unknown id "999" neither kills the boss nor leaves a request
        // pending.
        boss.photonView.RPC("damageToFish", PhotonTargets.MasterClient, 1, 0, 9, "999");
        Do("run 0.1");
        Assert.False(GameController.isRequesting);
        Assert.False(boss.dead);
        seat.gameTimerMax = 3;
        Do("run 3");
        Assert.True(boss == null);
        Assert.False(Find("UI Root/CurrentBoss").activeSelf);
        // After the boss times out, the server's current boss value matches the grown value.
        Assert.Equal(grown.ToString(), (string)server.Handle("getboss", k => eventType)["current"]);
    }

    [Fact]
    public void FishMoveAndTheRoomKeepsItselfUp()
    {
        EnterRoom(true);
        fish mover = Spawn("Fish8", 0f, -3f);
        fish swimmer = Spawn("Fish1", 0f, 0f);
        swimmer.GetComponent<SWS.splineMove>().SetPath(SWS.WaypointManager.Paths["way1"]);
        swimmer.GetComponent<SWS.splineMove>().StartMove();
        Do("run 1");
        // After 1 second on way1 the swimmer is expected 1.5 units past -9, compared to whole
        // units.
        Assert.Equal(-9f + 1.5f, swimmer.transform.position.x, 0);
        Assert.Equal(swimmer.transform.position.y + 0.3f, swimmer.transform.Find("Shadow").position.y, 3);
        Do("run 2.5");
        Assert.True(mover.transform.position.y > -3f);
        Do("run 4");
        Assert.True(mover == null);

        swimmer.GetComponent<SWS.splineMove>().Pause(0f);
        // Owner id 2 makes the swimmer belong to another player, so NetworkSmooth follows the
        // received position, which is 10 units ahead.
        swimmer.photonView.ownerId = 2;
        ((IPunObservable)swimmer.GetComponent<NetworkSmooth>()).OnPhotonSerializeView(new PhotonStream(false, new object[] { swimmer.transform.position + new Vector3(10f, 0f, 0f), Quaternion.identity }), new PhotonMessageInfo());
        float x = swimmer.transform.position.x;
        Engine.Step();
        // A single engine step moves the swimmer 1 unit toward the received position.
        Assert.Equal(x + 1f, swimmer.transform.position.x, 3);

        // The next wave swaps the BG1 background for BG2, removes the fish and keeps exactly one
        // music track playing.
        Do("click UI Root NextWave");
        Do("run 1.1");
        Assert.False(Find("BG1").GetComponent<SpriteRenderer>().enabled);
        Assert.True(Find("BG2").GetComponent<SpriteRenderer>().enabled);
        Assert.True(swimmer == null);
        Assert.Single(GameController.instance.Musics, m => m.activeSelf);

        GameController.nbFish[0] = 3;
        fireBullet.myScore = 123456;
        // Within 30 seconds the room saves on its own, pushing the score and fish counts to the
        // server.
        Do("run 30");
        Assert.Equal(123456, ServerCoins());
        Assert.Equal("3", (string)server.Handle("leaderboard", k => k == "kind" ? "TopBanCaNhieuNhat" : "fish1")["rows"][0]["LB_totalFishtype"]);
    }

    [Fact]
    public void AQueuedServerCallWaitsForTheOneBefore()
    {
        EnterRoom();
        string log = "";
        // The two actions are queued back to back, but while isRequesting stays true only the
        // first runs.
        GameController.instance.EnqueueAction(Step(() => log += "a"));
        GameController.instance.EnqueueAction(Step(() => log += "b"));
        Do("run 0.2");
        Assert.Equal("a", log);
        GameController.isRequesting = false;
        Do("run 0.1");
        Assert.Equal("ab", log);
    }

    /// <summary>
    /// A one-step coroutine that runs the action at once and ends, so each queued entry finishes as
    /// soon as it starts.
    /// </summary>
    static IEnumerator Step(System.Action action)
    {
        action();
        yield break;
    }
}
