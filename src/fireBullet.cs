/*
 * Runs one player's cannon in a networked multiplayer shooting scene. It reads mouse input, spends
 * score on each shot, spawns bullets locally and mirrors them to other clients through Photon
 * RPCs. Start fetches the player's score from the server, loads gun prices and broadcasts the
 * player's state, and every client writes score, name, gun and avatar into the UI for the player
 * slot named in each RPC. The master client runs a one-second countdown in gameTimerMax and pushes
 * it to all clients; at 5 with no boss present it announces and then spawns one. Static fields
 * such as gunType, myScore and gunValue are shared by every instance of this component, and
 * instance points to whichever instance ran Start last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using CodeStage.AntiCheat.ObscuredTypes;

public class fireBullet : Photon.MonoBehaviour {

	/// <summary>
	/// Index of the local player's selected gun into gunValue and Guns; the two click handlers
	/// cycle it through 0 to 9 with wraparound.
	/// </summary>
	public static int gunType;
	/// <summary>
	/// Per-object gun index written by changeGun on the object tagged for that player slot, so
	/// remote players' guns are tracked here rather than in the static gunType.
	/// </summary>
	public int CurrentGunType;
	/// <summary>
	/// Cost in score of one shot for each gun type, parsed in Start and shown in the _gunValue
	/// label by changeGun.
	/// </summary>
	public static int[] gunValue;
	public static int bgType = 1;
	/// <summary>
	/// Aim is clamped between shootingMinAngle and 180 minus shootingMinAngle, which is 5 to 175
	/// degrees with the default.
	/// </summary>
	public static float shootingMinAngle = 5f, shootingMaxAngle = 175f;
	/// <summary>
	/// Held as an ObscuredInt and converted to a plain int before every RPC, because RPC parameters
	/// are sent as int.
	/// </summary>
	public static ObscuredInt myScore;
	public static int myOwnerID;

	public AudioClip tickSound, bgChangeSound, bgChangeSound1;
	public GameObject MousedownEffect;
	public bool joinroom_ef = false;
	/// <summary>
	/// Seconds left in the current countdown; the master decrements it in MatchGameTimer, and
	/// increaseGameTime overwrites it on every client.
	/// </summary>
	public int gameTimerMax;
	public static int gameTimer, gameTimerLeft;
	public GameObject Popup_Joinroom, Het_dan, bgChange, ChangeGun_Flash;

	//instance
	public static fireBullet instance;
	public GameObject gun1;
	public UITexture myAvatar;

	/// <summary>
	/// Cached in Start and used as the play position for one-shot sounds.
	/// </summary>
	Vector3 camPos = new Vector3();
	Vector3 posTempOut = new Vector3();
	/// <summary>
	/// Paths chosen from the player slot by Gun_delay; fireeffect is kept in a field so Gundelay
	/// can hide the same sprite later.
	/// </summary>
	private string texttofind = string.Empty, fireeffect = string.Empty;
	private float _shootingAngle = 90f;
	/// <summary>
	/// Guard so that only one MatchGameTimer coroutine is pending, since ActivateGameTimer is
	/// called every frame.
	/// </summary>
	private bool tempTimer = true;
	/// <summary>
	/// canTween is cleared in Gun_delay and restored by Gundelay; canAniJoin is restored by
	/// PopupJoinroom.
	/// </summary>
	private bool canTween = true, canAniJoin = true;

	// Use this for initialization
	void Start () {
		// The statics are reset here because static fields keep their values across scene loads.
		instance = this;
		gunType = 0;
		myScore = 0;
		// The server callback gives the score as a string; int.Parse throws on non-numeric text,
		// and a failed request forces a quit. canFire is set true in this method only after a
		// successful fetch.
		StartCoroutine (ReqAPI.Instance.GetUserInfo (MainMenu.PlayerID, (bool aBool, string aString) => {
			if(aBool){
				myScore = int.Parse (aString);
				int scoreInt = myScore;
				// A fetched score of zero calls ForceQuit.
				if (scoreInt == 0)
				{
					GameController.instance.ForceQuit();
				}
				GameController.instance.isCanSave = true;
				photonView.RPC ("changeScore", PhotonTargets.All, NetworkManager.myPlayer, scoreInt);
				GameController.canFire = true;
			}else{
				GameController.instance.ForceQuit();
			}

		}));
		myOwnerID = photonView.ownerId;

		// Each entry of MainMenu.Guninfo must be numeric, or int.Parse throws a FormatException
		// and the rest of Start does not run.
		gunValue = new int[MainMenu.Guninfo.Length];
		for (int i = 0; i < gunValue.Length; i++) {
			gunValue [i] = int.Parse (MainMenu.Guninfo [i]);
		}

		camPos = GameObject.Find ("Main Camera").transform.position;
		timerText = GameObject.Find ("textTimer");

		myGun1.SetActive (true);
		myGun2.SetActive (true);

		// Sending updateData to All makes every client run it and re-broadcast its own slot's
		// score, name, gun and avatar from its own static state, so a newly joined player learns
		// everyone's current state.
		photonView.RPC ("updateData", PhotonTargets.All);
		// Sent to Others only, so the join notice appears on every screen except the joiner's.
		photonView.RPC ("JoinRoomNew", PhotonTargets.Others, MainMenu.PlayerUsername);
	}
		
	[PunRPC]
	public void JoinRoomNew(string newNameJoin){
		GameObject aPopup = GameObject.Find ("Popup - JoinRoom");
		// The popup animates only when its x, formatted with the invariant culture so the decimal
		// point is always '.', matches one of two exact strings. While it is sliding the position
		// matches neither, so a second notice during an animation is dropped.
		if (aPopup.transform.position.x.ToString (System.Globalization.CultureInfo.InvariantCulture) == "5.5" || aPopup.transform.position.x.ToString (System.Globalization.CultureInfo.InvariantCulture) == "-5.56378") {
			GameObject.FindGameObjectWithTag ("labelNameJoinRoom").GetComponent<UILabel> ().text = newNameJoin + " vừa vào phòng";
			if (NetworkManager.isReverse) {
				// The first MoveTo slides the popup in over one second; the second, delayed 3
				// seconds, slides it back out. isReverse selects mirrored local x targets.
				iTween.MoveTo (aPopup, iTween.Hash ("x", 1850, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			} else {
				iTween.MoveTo (aPopup, iTween.Hash ("x",680, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			}

			if (NetworkManager.isReverse) {
				iTween.MoveTo (aPopup, iTween.Hash ("x", 3280, "time", 1f, "delay", 3, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			} else {
				iTween.MoveTo (aPopup, iTween.Hash ("x",-296,  "time", 1f, "delay", 3, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			}
			
		}
	}

	[PunRPC]
	public void updateData(){
		int scoreInt = myScore;
		photonView.RPC ("changeScore", PhotonTargets.All, NetworkManager.myPlayer, scoreInt);
		photonView.RPC ("usernameChange", PhotonTargets.All, NetworkManager.myPlayer, MainMenu.PlayerUsername);
		photonView.RPC ("changeGun", PhotonTargets.All, NetworkManager.myPlayer, gunType);
		if (PlayerInfo.LoginasFacebook) {
			// The avatar is sent only when PlayerInfo.LoginasFacebook is true.
			photonView.RPC ("LoadAvatar", PhotonTargets.All, NetworkManager.myPlayer, NGUIMessage.Avatarbyte);
		}
		CheckBG ();
	}

	[PunRPC]
	void LoadAvatar(int _player, byte[] _avatarByte){
		// The 128x128 size is only a placeholder, since LoadImage resizes the texture to the
		// decoded image. The target is found by tag, so slot 3 looks up "Player3".
		Texture2D loadedTexture = new Texture2D (128,128);
		loadedTexture.LoadImage (_avatarByte);
		GameObject _Player = GameObject.FindGameObjectWithTag ("Player" + _player);
		_Player.GetComponent<fireBullet>().myAvatar.mainTexture = loadedTexture;
	}

	void CheckBG(){
		// On reversed clients the four backgrounds are turned 180 degrees about Z, like the other
		// mirrored elements in this file.
		if (NetworkManager.isReverse) {
			GameObject.Find ("BG1").transform.rotation = Quaternion.AngleAxis (180, Vector3.forward);
			GameObject.Find ("BG2").transform.rotation = Quaternion.AngleAxis (180, Vector3.forward);
			GameObject.Find ("BG3").transform.rotation = Quaternion.AngleAxis (180, Vector3.forward);
			GameObject.Find ("BG4").transform.rotation = Quaternion.AngleAxis (180, Vector3.forward);
		}
	}

	/// <summary>
	/// Called from callOpenCurrentBoss while a boss is active; ChangeBGColor_White sets the same
	/// four sprites back to white.
	/// </summary>
	public void ChangeBGColor_Gray()
	{
		GameObject.Find ("BG1").GetComponent<SpriteRenderer>().color = Color.gray;
		GameObject.Find ("BG2").GetComponent<SpriteRenderer>().color = Color.gray;
		GameObject.Find ("BG3").GetComponent<SpriteRenderer>().color = Color.gray;
		GameObject.Find ("BG4").GetComponent<SpriteRenderer>().color = Color.gray;
	}

	public void ChangeBGColor_White()
	{
		GameObject.Find ("BG1").GetComponent<SpriteRenderer>().color = Color.white;
		GameObject.Find ("BG2").GetComponent<SpriteRenderer>().color = Color.white;
		GameObject.Find ("BG3").GetComponent<SpriteRenderer>().color = Color.white;
		GameObject.Find ("BG4").GetComponent<SpriteRenderer>().color = Color.white;
	}

	// Update is called once per frame
	void Update () {
		// GetButton stays true while the button is held, so fire is continuous; resetCanFire
		// limits it to one shot per 0.075 s, about 13 per second.
		if (Input.GetButton ("Fire1")) {
			if (!GameController.isPausedOrChangeGun && !GameController.isChatting && !GameController.moreCoinOpening) {
				// The z value of 4.6 is the distance from the camera at which the screen point is
				// projected into the world.
				Vector3 mousePosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 4.6f));
				Vector3 gunposition = transform.position;

				// Slots 1 and 2 fire only at points at or above the gun; slots 3 and 4 fire only
				// at points at or below it.
				if (NetworkManager.myPlayer == 1 || NetworkManager.myPlayer == 2) {
					if (mousePosition.y >= gunposition.y) {
						if (GameController.canFire) {
							GameController.canFire = false;
							StartCoroutine (resetCanFire ());
							// Atan2 gives the angle from +X in degrees. A point straight above
							// gives 90, so the gun's Z rotation is 0; a point level and to the
							// right gives 0, clamped to 5, so the rotation is -85.
							_shootingAngle = Mathf.Rad2Deg * Mathf.Atan2 ((mousePosition.y - gunposition.y), (mousePosition.x - gunposition.x));
							_shootingAngle = Mathf.Clamp (_shootingAngle, shootingMinAngle, 180 - shootingMinAngle);
							gun1.transform.rotation = Quaternion.Euler (0, 0, _shootingAngle - 90);
							checkAndFireBullet ();

							// A click effect is spawned at the cursor and destroyed after one
							// second.
							GameObject clone = Instantiate (MousedownEffect, new Vector3 (mousePosition.x, mousePosition.y, mousePosition.z), MousedownEffect.transform.rotation);
							Destroy (clone, 1f);
						}
					}
				} else {
					if (mousePosition.y <= gunposition.y) {
						if (GameController.canFire) {
							GameController.canFire = false;
							StartCoroutine (resetCanFire ());
							// The direction vector is negated for slots 3 and 4. A point straight
							// below gives 90 and then a gun rotation of 180.
							_shootingAngle = Mathf.Rad2Deg * Mathf.Atan2 ((-mousePosition.y + gunposition.y), (-mousePosition.x + gunposition.x));
							_shootingAngle = Mathf.Clamp (_shootingAngle, shootingMinAngle, 180 - shootingMinAngle);
							gun1.transform.rotation = Quaternion.Euler (0, 0, _shootingAngle + 90);
							checkAndFireBullet ();

							GameObject clone = Instantiate (MousedownEffect, new Vector3 (mousePosition.x, mousePosition.y, mousePosition.z), MousedownEffect.transform.rotation);
							Destroy (clone, 1f);
						}
					}
				}

			}
		}

		ActivateGameTimer();
	}

	/// <summary>
	/// Only the master client drives the countdown. Because MatchGameTimer sets tempTimer back
	/// after its one-second wait, a new tick starts on the next frame, giving roughly one tick per
	/// second.
	/// </summary>
	public void ActivateGameTimer(){
		if (PhotonNetwork.isMasterClient) {
			if (tempTimer) {
				tempTimer = false;
				StartCoroutine (MatchGameTimer ());
			}
		}
	}

	IEnumerator MatchGameTimer(){
		yield return new WaitForSeconds (1f);
		gameTimerMax--;
		photonView.RPC ("increaseGameTime", PhotonTargets.All, gameTimerMax);
		// tempTimer is restored before the boss branch, so the countdown keeps ticking on a new
		// coroutine while this one waits 4 seconds.
		tempTimer = true;
		if (gameTimerMax == 5 && !GameController.isCurrentBoss) {

			// Random.Range with int bounds excludes the maximum, so bossType is 0, 1 or 2.
			int bossType = Random.Range (0, 3);

			photonView.RPC ("OpenNifitication", PhotonTargets.All, bossType);
			yield return new WaitForSeconds (4f);
			photonView.RPC ("CreateBOSS", PhotonTargets.All, bossType);
		}
		// When a boss is active, the master ends it one second before the countdown reaches zero.
		if (gameTimerMax == 1 && GameController.isCurrentBoss) {
			GameObject theBoss = GameObject.FindGameObjectWithTag ("fishBoss");
			theBoss.GetComponent<fish> ().AutoDestroyBoss ();
		}
			
	}

	[PunRPC]
	IEnumerator OpenNifitication(int bossType){
		GameController.instance.ThongbaoBoss.SetActive (true);
		if (NetworkManager.isReverse) {
			GameController.instance.ThongbaoBoss.transform.rotation = Quaternion.AngleAxis (180, Vector3.forward);
		}
		GameController.instance.BossIcon.Play (true);
		GameObject clone1 = Instantiate (GameController.instance.RipEffect, GameController.instance.Pos1.transform);
		GameObject clone2 = Instantiate (GameController.instance.RipEffect, GameController.instance.Pos2.transform);

		GameController.instance.NameLabel.text = GameController.instance.BossName [bossType];
		GameController.instance.EnableBossMusic (0);
		yield return new WaitForSeconds (5f);
		GameController.instance.ThongbaoBoss.SetActive (false);
	}

	[PunRPC]
	void CreateBOSS(int bossType){
		// Every client receives this RPC, but only the master maps bossType to an event and
		// fetches boss data. Values other than 0, 1 and 2 leave eventType at 0.
		if (PhotonNetwork.isMasterClient) {
			int eventType = 0;
			if (bossType == 0) {
				eventType = (int)gameEventType.RongBang;
			}
			if (bossType == 1) {
				eventType = (int)gameEventType.RongLua;
			}
			if (bossType == 2) {
				eventType = (int)gameEventType.Thanndongcao;
			}
			StartCoroutine (ReqAPI.instance.GetBoss (eventType, (string CurrentValue, string NextimeBoss, string BossDuration, string MaxValue) =>{

				// A scene object belongs to the room rather than to this player. RPCBoss finds it
				// by the fishBoss tag, which is why it is spawned before the RPCs are sent.
				GameObject currentSpawnBoss = PhotonNetwork.InstantiateSceneObject(GameController.instance.Boss[bossType].name, new Vector3 (-100f, -100f, 0f), Quaternion.identity, 0, null);
				string path = "way21";

				photonView.RPC ("RPCBoss", PhotonTargets.All, path, bossType, CurrentValue, NextimeBoss, BossDuration, MaxValue);
				// CurrentValue and BossDuration must parse as integers, or int.Parse throws inside
				// the callback.
				photonView.RPC ("callOpenCurrentBoss", PhotonTargets.All, int.Parse(CurrentValue),int.Parse(BossDuration));
			}));
		}
	}

	[PunRPC]
	void RPCBoss(string path, int bossType, string CurrentVL, string NextTime, string BossDuration, string MaxValue){
		GameController.isCurrentBoss = true;
		GameController.instance.CloseMusic = true;
		GameController.instance.FalseActiveMusic ();
		GameController.instance.EnableBossMusic (bossType + 1);

		GameObject theBoss = GameObject.FindGameObjectWithTag ("fishBoss");

		theBoss.GetComponent<fish>().fishValue = int.Parse(CurrentVL);
		GameController.TimetoNextBoss = int.Parse(NextTime);
		theBoss.GetComponent<fish> ().bossDuration = int.Parse(BossDuration);
		theBoss.GetComponent<fish> ().bossMaxValue = int.Parse (MaxValue);
		theBoss.GetComponent<fish>().isBoss = true;
		if (bossType != 2) {
			theBoss.GetComponentInParent<splineMove>().SetPath(WaypointManager.Paths[path]);
			theBoss.GetComponentInParent<splineMove>().ResetToStart ();
			theBoss.GetComponentInParent<splineMove> ().StartMove ();
		} else {
			theBoss.gameObject.transform.position = Vector3.zero;
			if (NetworkManager.isReverse) {
				theBoss.transform.rotation = Quaternion.AngleAxis (180f, Vector3.forward);
			}
		}

	}

	[PunRPC]
	void callOpenCurrentBoss(int fishVL, int _Duration){
		GameController.instance.CurrentBoss.SetActive (true);
		if (NetworkManager.isReverse) {
			GameController.instance.CurrentBoss.transform.rotation = Quaternion.AngleAxis (180f, Vector3.forward);
		}
		fireBullet.instance.ChangeBGColor_Gray ();
		GameController.instance.CurrentBoss.transform.Find ("Bg/Coins").GetComponent<UILabel> ().text = fishVL.ToString ();
		if (PhotonNetwork.isMasterClient) {
			fireBullet.instance.gameTimerMax = _Duration;
		}
	}

	[PunRPC]
	public void increaseGameTime(int timeleft){
		gameTimerMax = timeleft;
		// During a boss the tick sound plays for each value below 3: 2, 1, 0 and below.
		if (timeleft < 3 && GameController.isCurrentBoss) {
			AudioSource.PlayClipAtPoint (tickSound, camPos);
		}
		// A negative value only zeroes gameTimer and leaves the label unchanged; timerText is
		// looked up again if it has been lost.
		if (timeleft < 0) {
			gameTimer = 0;
		} else {
			if (timerText == null) {
				timerText = GameObject.Find ("textTimer");
			}
			timerText.GetComponent<UILabel> ().text = timeleft.ToString ();
		}
	}

	/// <summary>
	/// After 3 seconds a countdown stuck at exactly 0 is restarted at 180.
	/// </summary>
	IEnumerator CheckGameFlow(){
		yield return new WaitForSeconds (3f);
		if (gameTimerMax == 0) {
			gameTimerMax = 180;
		}
	}

	[PunRPC]
	IEnumerator changeBackground(int type){
		GameObject clone = Instantiate (bgChange, bgChange.transform.position, bgChange.transform.rotation);
		if (NetworkManager.isReverse) {
			clone.transform.position = new Vector3 (0, 5f, 0);
			clone.transform.rotation = Quaternion.AngleAxis (90f, Vector3.right);
		}
		Destroy (clone, 4f);
		AudioSource.PlayClipAtPoint (bgChangeSound1, camPos);
		yield return new WaitForSeconds (1f);
		AudioSource.PlayClipAtPoint (bgChangeSound,GameObject.Find("Main Camera").transform.position);
		GameObject.Find("BG1").GetComponent<SpriteRenderer>().enabled=false;
		GameObject.Find("BG2").GetComponent<SpriteRenderer>().enabled=false;
		GameObject.Find("BG3").GetComponent<SpriteRenderer>().enabled=false;
		GameObject.Find("BG4").GetComponent<SpriteRenderer>().enabled=false;
		GameObject.Find("BG" + type).GetComponent<SpriteRenderer>().enabled=true;

		StartCoroutine (GameObject.Find ("UI Root").GetComponent<GameController> ().RandomMusic ());
		// Only the master starts normalOrSorted.
		if (PhotonNetwork.isMasterClient) {
			StartCoroutine(GameObject.Find ("UI Root").GetComponent<GameController> ().normalOrSorted());
		}
	}

	IEnumerator resetCanFire(){
		yield return new WaitForSeconds (0.075f);
		GameController.canFire = true;
	}

	/// <summary>
	/// The shot is paid for before the bullet is created. With a score of 100 and a gun cost of 10,
	/// the score becomes 90 and is broadcast to every client. If the score is below the cost, the
	/// popup plays instead, and the extra-coin panel is flagged unless one is already opening.
	/// </summary>
	private void checkAndFireBullet(){
		if (myScore >= gunValue [gunType]) {
			if (!GameController.isPausedOrChangeGun) {
				myScore = myScore - gunValue [gunType];

				createBullet (gunType);

				int scoreInt = myScore;
				photonView.RPC ("changeScore", PhotonTargets.All, NetworkManager.myPlayer, scoreInt);
			}
		} else {
			GameObject aNohet = Instantiate (Het_dan, new Vector3 (0f, 0f, 0f), Het_dan.transform.rotation);
			iTween.PunchScale (aNohet, iTween.Hash ("x", 1.3f , "y", 1.3f, "z", 1.3f, "time", 1.5f, "delay", 0.05f, "looptype", iTween.LoopType.none));
			iTween.MoveBy (aNohet, iTween.Hash ("y", 1.5, "time", 1.5f, "delay", 0.05f, "looptype", iTween.LoopType.none));
			iTween.FadeTo (aNohet, iTween.Hash ("alpha", 0, "time", 1.5f));
			if (NetworkManager.isReverse) {
				aNohet.transform.rotation = Quaternion.AngleAxis (180, Vector3.forward);
			}
			// The popup is destroyed at 1.4 s, before its 1.5 s tweens finish.
			Destroy (aNohet, 1.4f);
			if (!GameController.moreCoinOpening) {
				GameController.isMoreCoinOpen = true;
			}
		}
	}

	/// <summary>
	/// The bullet spawns at BulletOut and takes the rotation of the active gun. Other clients
	/// receive only the Z angle and rebuild the rotation about the forward axis.
	/// </summary>
	private void createBullet(int GUNTYPE){
		posTempOut = BulletOut.transform.position;
		GameObject aBullet = Instantiate (GameController.instance.Bullets [GUNTYPE], posTempOut, Guns [GUNTYPE].transform.rotation);
		aBullet.GetComponent<bullet>().ownerPlayer = NetworkManager.myPlayer;
		aBullet.GetComponent<bullet>().UserIDOwner = MainMenu.PlayerID;
		Gun_delay();
		photonView.RPC ("createBulletRPC", PhotonTargets.Others, NetworkManager.myPlayer, GUNTYPE, MainMenu.PlayerID, Guns[GUNTYPE].transform.eulerAngles.z);
	}

	[PunRPC]
	public void createBulletRPC(int _player, int _gunType, string _userID, float _gunRotationZ){
		Quaternion bulletRotation = Quaternion.AngleAxis (_gunRotationZ, Vector3.forward);

		GameObject _Player = GameObject.FindGameObjectWithTag ("Player" + _player);
		if (_Player == null || !IsValidGunType (_Player, _gunType)) {
			return;
		}
		Vector3 positiontemp = _Player.GetComponent<fireBullet> ().BulletOut.transform.position;
		GameObject bulletRPC =  Instantiate (GameController.instance.Bullets [_gunType], positiontemp, bulletRotation);
		bulletRPC.GetComponent<bullet> ().ownerPlayer = _player;
		bulletRPC.GetComponent<bullet> ().UserIDOwner = _userID;
	}




	/// <summary>
	/// Finds the gunPos and Fire paths for slot 1 to 4 and shows the muzzle sprite; Gundelay hides
	/// it 0.05 s later.
	/// </summary>
	void Gun_delay(){
		if (NetworkManager.myPlayer == 1 ) {
			texttofind = "Player1/gunPos";
			fireeffect = "Player1/gunPos/Fire";
		}

		if (NetworkManager.myPlayer == 2  ) {
			texttofind = "Player2/gunPos";
			fireeffect = "Player2/gunPos/Fire";
		}

		if (NetworkManager.myPlayer == 3 ) {
			texttofind = "Player3/gunPos";
			fireeffect = "Player3/gunPos/Fire";
		}

		if (NetworkManager.myPlayer == 4) {
			texttofind = "Player4/gunPos";
			fireeffect = "Player4/gunPos/Fire";
		}

		GameObject gun = GameObject.Find (texttofind);
		Vector3 position = gun.transform.position;

		if (canTween) {
			canTween = false;
		}
		GameObject.Find (fireeffect).GetComponent<UISprite> ().enabled = true;
		StartCoroutine (Gundelay ());
	}

	IEnumerator Gundelay(){
		yield return new WaitForSeconds (0.05f);
		canTween = true;
		// The object is looked up again and checked before use, because it may no longer exist
		// after the wait.
		if (GameObject.Find(fireeffect)) {
			GameObject.Find(fireeffect).GetComponent<UISprite> ().enabled = false;
		}
	}

	/// <summary>
	/// Pauses firing, then moves to the next gun, wrapping 9 to 0. Rapid clicks each start a timer,
	/// and the first timer to finish unpauses 0.4 s after the first click.
	/// </summary>
	void onClickTangSung(){
		GameController.isPausedOrChangeGun = true;
		StartCoroutine (setCanFireToTrue ());
		if (gunType < 9) {
			gunType = gunType + 1;
		} else {
			gunType = 0;
		}

		photonView.RPC ("changeGun", PhotonTargets.All, NetworkManager.myPlayer, gunType);		
	}

	/// <summary>
	/// Moves to the previous gun, wrapping 0 to 9, with the same 0.4 s pause as onClickTangSung.
	/// </summary>
	void onClickGiamSung(){
		GameController.isPausedOrChangeGun = true;
		StartCoroutine (setCanFireToTrue ());
		if (gunType > 0) {
			gunType = gunType - 1;
		} else {
			gunType = 9;
		}

		photonView.RPC ("changeGun", PhotonTargets.All, NetworkManager.myPlayer, gunType);	
	}

	IEnumerator setCanFireToTrue(){
		yield return new WaitForSeconds (0.4f);
		GameController.isPausedOrChangeGun = false;
	}

	[PunRPC]
	public void usernameLeft(string nameLeft){
		GameObject aPopup = GameObject.Find ("Popup - JoinRoom");
		if (aPopup.transform.position.x.ToString (System.Globalization.CultureInfo.InvariantCulture) == "5.5" || aPopup.transform.position.x.ToString (System.Globalization.CultureInfo.InvariantCulture) == "-5.56378") {
			GameObject.FindGameObjectWithTag ("labelNameJoinRoom").GetComponent<UILabel> ().text = nameLeft + " vừa thoát khỏi phòng";
			if (NetworkManager.isReverse) {
				iTween.MoveTo (aPopup, iTween.Hash ("x", 1850, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			} else {
				iTween.MoveTo (aPopup, iTween.Hash ("x",680, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			}

			if (NetworkManager.isReverse) {
				iTween.MoveTo (aPopup, iTween.Hash ("x", 3280, "time", 1f, "delay", 3, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			} else {
				iTween.MoveTo (aPopup, iTween.Hash ("x",-296,  "time", 1f, "delay", 3, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "islocal", true));
			}
		}
	}

	[PunRPC]
	public void usernameChange(int myplayer ,string usernameToChange){
		switch (myplayer) {
		case 1:
			GameObject.FindGameObjectWithTag ("nameP1").GetComponent<UILabel> ().text = usernameToChange;
			break;
		case 2:
			GameObject.FindGameObjectWithTag ("nameP2").GetComponent<UILabel> ().text = usernameToChange;
			break;
		case 3:
			GameObject.FindGameObjectWithTag ("nameP3").GetComponent<UILabel> ().text = usernameToChange;
			break;
		case 4:
			GameObject.FindGameObjectWithTag ("nameP4").GetComponent<UILabel> ().text = usernameToChange;
			break;
		default:
			break;
		}
	}

	IEnumerator PopupJoinroom(){
		yield return new WaitForSeconds (5f);
		canAniJoin = true;
	}

	[PunRPC]
	public void changeScore(int myplayer , int scoreChange){
		switch (myplayer) {
		case 1:
			GameObject.FindGameObjectWithTag ("scoreP1").GetComponent<UILabel> ().text = scoreChange.ToString();
			break;
		case 2:
			GameObject.FindGameObjectWithTag ("scoreP2").GetComponent<UILabel> ().text = scoreChange.ToString();
			break;
		case 3:
			GameObject.FindGameObjectWithTag ("scoreP3").GetComponent<UILabel> ().text = scoreChange.ToString();
			break;
		case 4:
			GameObject.FindGameObjectWithTag ("scoreP4").GetComponent<UILabel> ().text = scoreChange.ToString();
			break;
		default:
			break;
		}
	}

	[PunRPC]
	public void changeGun(int myplayer , int gunTypeChange){
		GameObject _Player = GameObject.FindGameObjectWithTag ("Player" + myplayer);
		if (_Player == null || !IsValidGunType (_Player, gunTypeChange)) {
			return;
		}
		_Player.GetComponent<fireBullet> ().CurrentGunType = gunTypeChange;
		Debug.Log ("Player change gun :" + _Player.name);
		for (int i = 0; i < _Player.GetComponent<fireBullet> ().Guns.Length; i++) {
			_Player.GetComponent<fireBullet> ().Guns[i].SetActive (false);
		}
		_Player.GetComponent<fireBullet> ().Guns[gunTypeChange].SetActive (true);
		_Player.GetComponent<fireBullet> ()._gunValue.text = gunValue [gunTypeChange].ToString();
		iTween.PunchScale (_Player.GetComponent<fireBullet> ().Guns[gunTypeChange], iTween.Hash ("x", 0.012f , "y", 0.012f, "z", 1.3f, "time", 0.4f, "delay", 0.05f, "looptype", iTween.LoopType.none));

		GameObject aGunFlash = Instantiate (ChangeGun_Flash, _Player.transform.position, ChangeGun_Flash.transform.rotation);
		Destroy (aGunFlash, 0.5f);
	}

	/// <summary>
	/// The index must fit both Guns and gunValue. With 10 guns and 8 prices, type 8 is rejected.
	/// </summary>
	private static bool IsValidGunType(GameObject player, int type){
		fireBullet fb = player.GetComponent<fireBullet> ();
		return fb != null && fb.Guns != null && gunValue != null
			&& type >= 0 && type < fb.Guns.Length && type < gunValue.Length;
	}

	/// <summary>
	/// The boss is destroyed only in the master's MatchGameTimer. If a boss is still marked current
	/// with the countdown already at or below zero, the new master destroys it and restarts the
	/// countdown at 180.
	/// </summary>
	public void CheckWhenBecomeNewMaster(){
		if (PhotonNetwork.isMasterClient) {
			if (GameController.isCurrentBoss == true && gameTimerMax <= 0) {
				GameObject theBoss = GameObject.FindGameObjectWithTag ("fishBoss");
				theBoss.GetComponent<fish> ().AutoDestroyBoss ();
				gameTimerMax = 180;
			}
		}
	}

	/// <summary>
	/// One object per gun type, indexed the same way as gunValue.
	/// </summary>
	public GameObject[] Guns;

	public UILabel _gunValue;

	/// <summary>
	/// Muzzle point; remote clients read it from the shooter's own component to place bullets.
	/// </summary>
	public GameObject BulletOut;
	public GameObject timerText;

	public GameObject myGun1, myGun2;
}
