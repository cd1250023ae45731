/*
 * Runs one networked fish or boss. On Start it loads its stats from MainMenu.FISHINFO by fishType
 * and applies its scale, spline speed and sorting order. Hits arrive through the damageToFish RPC,
 * where only the master client rolls the catch. A normal catch is broadcast as killedFish; a boss
 * catch first waits for the KillTheBoss request queued on GameController and then broadcasts
 * killedBoss. The kill RPCs run on every client to play effects, and only the shooter's client
 * adds to fireBullet.myScore and broadcasts it through changeScore. Boss timeouts go through
 * SaveDataBoss, then CloseAllTabBoss on all clients, then PhotonNetwork.Destroy, and they share
 * the static GameController.isCurrentBoss and isRequesting flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SWS;
using DG.Tweening;
using UnityEngine.UI;
using TextFx;

/// <summary>
/// Chức năng : Khởi tạo , xử lý + tương tác với cá
/// </summary>

public class fish : Photon.MonoBehaviour
{
	public bool WaitingForDeleted = false;
    // biến này để xác định là cá boss hay không
    public bool isBoss = false;

    // fishType là cái chỉ số xác định đây là con cá số mấy trong danh sách.
    public int fishType;

    // các biến này để chứa giá trị từ file json lên.
    public string fishID;
    public string fishName;
    public int fishValue;
    public float fishScale;
    public float fishMovespeed;
    public float fishRotatespeed;
		public int fishProbability;
    public string fishFrequency;
    public int bossMaxValue;
	public int bossDuration;
    private int fishHealth =0;
    public bool dead = false;
    public bool canEat = false;
    public GameObject bubble;
    public GameObject popup_cavang;
    public GameObject firework;
    public GameObject white_Out;
    public GameObject explo;
    public AudioClip Cavang_sound;
    public AudioClip Firework_sound;
    public TextFxNative my_text_effect;
    /// <summary>
    /// Default sorting order as a string; getDataToThisFish overwrites it from the table before it
    /// is parsed into DepthGO.sortingOrder.
    /// </summary>
    string fishDepth = "-100";
    public SpriteRenderer DepthGO;
    public AudioClip Shotfish;
    /// <summary>
    /// When set to true, Update plays one red hit flash; isresettw stops the flash from restarting
    /// every frame until resetistween clears both flags.
    /// </summary>
    public bool isTweenColor = false;
	private int fishHealthTemp = 0;
	private bool isresettw = false;
	private int damtokill = 0;
    void Start () 
    {
        getDataToThisFish();
    }

    /// <summary>
    /// Master client only, and only while a boss is current and not yet killed. It saves the boss's
    /// value on the server. The callback then closes the boss UI on every client, clears
    /// isRequesting and destroys the networked object whether or not the save succeeded; only
    /// SECURITYSTRING depends on success.
    /// </summary>
    public void AutoDestroyBoss()
    {
        if (PhotonNetwork.isMasterClient && GameController.isCurrentBoss && !dead)
        {
            GameController.instance.EnqueueAction(ReqAPI.instance.SaveDataBoss(MainMenu.PlayerID + "", fishID, fishValue + "", (aBool, aString) => 
            {
                if (aBool)
                {
                    MainMenu.SECURITYSTRING = aString;
                }

                photonView.RPC("CloseAllTabBoss", PhotonTargets.All);

                GameController.isRequesting = false;
                
                PhotonNetwork.Destroy(gameObject);
            }));
        }
    }

	public void CallFromSplitMove()
	{

        // Same flow as AutoDestroyBoss, but it checks this fish's own isBoss flag instead of
        // GameController.isCurrentBoss.
        if (this.isBoss && PhotonNetwork.isMasterClient && !dead)
        {
            GameController.instance.EnqueueAction(ReqAPI.instance.SaveDataBoss(MainMenu.PlayerID + "", fishID, fishValue + "", (aBool, aString) =>
            {
                if (aBool)
                {
                    MainMenu.SECURITYSTRING = aString;
                }

                photonView.RPC("CloseAllTabBoss", PhotonTargets.All);

                GameController.isRequesting = false;

                PhotonNetwork.Destroy(gameObject);
            }));
        }
	}

    [PunRPC]
    void CloseAllTabBoss()
    {
		// Runs on every client: restarts the countdown to the next boss, clears the boss flag and
		// restores the normal background and music.
		fireBullet.instance.gameTimerMax = GameController.TimetoNextBoss;
        GameController.isCurrentBoss = false;
        fireBullet.instance.ChangeBGColor_White();
        GameController.instance.EnableBossMusic(-1);
        StartCoroutine(GameController.instance.RandomMusic());
        GameController.instance.CloseMusic = false;

        // Stops any call this component scheduled with Invoke before the boss panel is hidden.
        CancelInvoke();
        GameController.instance.CurrentBoss.SetActive(false);
    }

    void Update()
    {
        if (isTweenColor && !isresettw)
        {
            // Set before the tweens start, so later frames in the same window skip this block.
            isresettw = true;

            // Timeline: darken to (0.5, 0.3, 0.3) over 0.2 s, then return to white from 0.3 s to
            // 0.5 s; resetistween re-arms the flash after 0.45 s.
            iTween.ColorTo(GetComponentInChildren<SpriteRenderer>().gameObject, iTween.Hash("r", 0.5f, "g", 0.3f, "b", 0.3f, "time", 0.2f));
            iTween.ColorTo(GetComponentInChildren<SpriteRenderer>().gameObject, iTween.Hash("r", 1f, "g", 1f, "b", 1f, "delay", 0.3f, "time", 0.2f));

            StartCoroutine(resetistween());
        }
    }

    public IEnumerator resetistween()
    {
        yield return new WaitForSeconds(0.45f);

        isTweenColor = false;
        isresettw = false;
    }

    /// <summary>
    /// fishType is 1-based: fishType 1 reads FISHINFO[0], and fishType 0 would index -1. Floats
    /// parse with the invariant culture so "1.5" reads the same under any device locale, while the
    /// int.Parse calls use the current culture. A malformed string throws FormatException.
    /// </summary>
    public void getDataToThisFish()
    {
        fishID = MainMenu.FISHINFO[fishType - 1]._fishid;
        fishName = MainMenu.FISHINFO[fishType - 1]._fishname;
        fishValue = int.Parse(MainMenu.FISHINFO[fishType - 1]._fishvalue);
        fishScale = float.Parse(MainMenu.FISHINFO[fishType - 1]._fishscale, System.Globalization.CultureInfo.InvariantCulture);
        fishMovespeed = float.Parse(MainMenu.FISHINFO[fishType - 1]._fishmovespeed, System.Globalization.CultureInfo.InvariantCulture);
        fishRotatespeed = float.Parse(MainMenu.FISHINFO[fishType - 1]._fishrotatespeed, System.Globalization.CultureInfo.InvariantCulture);
		fishProbability = int.Parse(MainMenu.FISHINFO[fishType - 1]._fishprobability);
        fishFrequency = MainMenu.FISHINFO[fishType - 1]._fishfrequency;
        fishDepth = MainMenu.FISHINFO[fishType - 1]._fishdepth;

        // Only x and y are scaled; z stays 1 for the flat sprite.
        transform.localScale = new Vector3 (fishScale, fishScale, 1f);
			// Every type except 37 sets its parent splineMove speed from the table; type 37 keeps
			// its spline's own speed.
			if (fishType != 37) {
          GetComponentInParent<splineMove> ().ChangeSpeed(fishMovespeed);
			}

        // DepthGO is optional; when it is assigned, the table's depth becomes its sorting order.
        if (DepthGO != null)
        {
            DepthGO.sortingOrder = int.Parse(fishDepth);
        }
    }
	public virtual void OnMasterClientSwitched(){
		// After a master switch, only the new master recounts the "fish"-tagged objects and
		// reloads its stats. Reloading resets fishValue to the table value, including a boss value
		// raised by updateCoins.
		if(PhotonNetwork.isMasterClient)
		{
			GameController.totalFish = GameObject.FindGameObjectsWithTag("fish").Length;
			getDataToThisFish();
		}
	}
	[PunRPC]
	// viết như này chỉ có máy master mới chạy vào hàm damagetofish
    public void damageToFish(int _owner, int _percent, int _bulletType, string _userID) 
	{
		// Only the master rolls, so one client decides each hit even though the RPC may reach
		// others.
		if (PhotonNetwork.isMasterClient)
		{
            // Integer math: probability 500 with a 20 percent bonus gives 500 + 100 = 600.
            // Random.Range(1, 10001) returns 1..10000, so that is a 6% catch chance, and a total
            // of 10000 or more always catches.
            int total = fishProbability + (fishProbability * _percent / 100);
            int randomCalcule = Random.Range(1, 10001);
			if(isBoss)
			{
                Debug.LogError("Original Percent  - After Calculated : " + fishProbability + " : " + total);
			}
			if (randomCalcule > total) canEat = false;
            else canEat = true;

			// Each missed boss shot raises the boss pot by 10% of the gun value, at least 1, until
			// bossMaxValue is reached. Gun value 5 gives 5*10/100 = 0, which is raised to 1; gun
			// value 100 gives 10.
			if ((isBoss && fishValue < bossMaxValue) && canEat == false) // khi random Calculate trpong khoảng từ fishprobability + percent() thì ko ăn đc
			{
				int refund = fireBullet.gunValue[_bulletType] * 10 / 100;
				if (refund < 1) refund = 1;
				photonView.RPC("updateCoins", PhotonTargets.All, refund);
			}

            // The dead flag blocks a second catch while the first kill's RPCs and destroy are
            // still pending.
            if (canEat && dead == false)
				{
                    
                    

                    dead = true;
                    if (isBoss)
                    {
                        
                        if (PhotonNetwork.isMasterClient)
                        {
                            string timeconvert = System.DateTime.Now.ToString("HHHH_mmmm_dddd_MMMM");

                            // A boss kill counts only after the server confirms it. On failure
                            // dead is cleared so the boss can be caught again; isRequesting is
                            // cleared on both paths.
                            GameController.instance.EnqueueAction(ReqAPI.instance.KillTheBoss(MainMenu.PlayerID, _userID, fishID, timeconvert, (bool abool, string astring1, string astring2) =>
                            { 
                                if (abool)
                                {
                                    MainMenu.SECURITYSTRING = astring2;
                                    GameController.isRequesting = false;
                                    photonView.RPC("killedBoss", PhotonTargets.All, _owner, transform.position.x, transform.position.y, astring1);
                                }
                                else
                                {
                                    dead = false;
                                    GameController.isRequesting = false;
                                }
                            }));
                        }
                        
                    }
                    else
                    {
						// This local value hides the field: the reward is gun value times fish
						// value, so 10 × 20 = 200. A zero reward sends no killedFish broadcast.
						int fishValue = calculateValueKilledFish(_bulletType);
						if(fishValue != 0)
						{
							photonView.RPC("killedFish", PhotonTargets.All, _owner, fishValue, transform.position.x, transform.position.y);
						}
                        
                    }
                    // Both counters change only on the master. nbFish is indexed like FISHINFO and
                    // counts the fish caught of each type.
                    GameController.totalFish = GameObject.FindGameObjectsWithTag("fish").Length;
                    GameController.nbFish[fishType - 1]++;
                }
        }
    }
		// update coins cho cá boss đổi giá trị khi bắn tỉ lên luôn, 
		[PunRPC]
		void updateCoins(int _plusValue)
		{
            
            // The label counts up from the old value to the new one over 0.3 s by calling
            // UpdateScoreDisplay each step. The field itself is updated at once, so the next
            // refund builds on the new total.
            const float TIME_TO_TWEEN_VALUE = 0.3f;
            iTween.ValueTo(this.gameObject, iTween.Hash("from", fishValue, "to", fishValue+_plusValue, "time" , TIME_TO_TWEEN_VALUE, "onUpdate", "UpdateScoreDisplay"));
            fishValue += _plusValue;
        }

        private void UpdateScoreDisplay(float newValue)
        {
            // iTween passes a float, which is truncated for display.
            GameController.instance.CurrentBoss.transform.Find("Bg/Coins").GetComponent<UILabel>().text = ((int)newValue).ToString();
        }

        int plusValue(int _bulletType)
    {
        return plusGunType(_bulletType);

    }
    /// <summary>
    /// Bonus by gun type: types 0 to 4 step from 200 to 1000, types 5 to 9 give 1500, and any other
    /// number gives 0.
    /// </summary>
    int plusGunType(int gunType)
    {
        int plus = 0;

        if (gunType == 0)
        {
            plus = 200;
        }
        if (gunType == 1)
        {
            plus = 400;
        }
        if (gunType == 2)
        {
            plus = 600;
        }
        if (gunType == 3)
        {
            plus = 800;
        }
        if (gunType == 4)
        {
            plus = 1000;
        }
        if (gunType == 5)
        {
            plus = 1500;
        }
        if (gunType == 6)
        {
            plus = 1500;
        }
        if (gunType == 7)
        {
            plus = 1500;
        }
        if (gunType == 8)
        {
            plus = 1500;
        }
        if (gunType == 9)
        {
            plus = 1500;
        }
        return plus;
    }
	    int calculateValueKilledFish(int _BulletType)
    {
        return fireBullet.gunValue[_BulletType] * fishValue;
    }
    // hàm chạy khi con cá vàng chết, hiện ra score và hiệu ứng cá vàng xuất hiện
    [PunRPC]
    public IEnumerator killedGoldFish(string name, int owner, int plus, float GFx , float GFy)
    {
        // The firework spawns at a fixed spot near the screen centre, and the white flash spawns
        // where the gold fish was. The spline is paused so the fish stays put under the effect.
        GameObject Firework_Clone = Instantiate(firework, new Vector3(0, -1, 0), firework.transform.rotation);
        GameObject WhiteOut = Instantiate(white_Out, new Vector3 (GFx, GFy, 0), white_Out.transform.rotation);

        GameObject tempPopupGF = GameObject.Find("Popup - Goldfish");
        
        GetComponentInParent<splineMove>().Pause(0f);
        // When NetworkManager.isReverse is set, the popup and firework are turned 180 degrees
        // about the view axis.
        if (NetworkManager.isReverse)
        {
            tempPopupGF.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
            Firework_Clone.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        }
        Destroy(Firework_Clone, 2F);

        AudioSource.PlayClipAtPoint(Cavang_sound, GameObject.Find("Main Camera").transform.position);
        AudioSource.PlayClipAtPoint(Firework_sound, GameObject.Find("Main Camera").transform.position);

        // After 1.5 s the popup moves to the origin and shows the killer's name and bonus. It
        // punches in scale, then slides up 5 units after 3 s.
        yield return new WaitForSeconds(1.5f);

        tempPopupGF.transform.position = new Vector3(0, 0, 0);
		GameObject.Find("UI Root/Popup - Goldfish/Animation/Label").GetComponent<UILabel>().text = name;
		GameObject.Find("UI Root/Popup - Goldfish/Animation/Label1").GetComponent<UILabel>().text = "+" + plus;
        
        iTween.PunchScale(tempPopupGF, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 1.4f, "delay", 0.1f, "onupdate", "myUpdateFunction", "looptype", iTween.LoopType.none));
        iTween.MoveBy(tempPopupGF, iTween.Hash("y", 5f, "time", 0.2f, "delay", 3.0f, "onupdate", "myUpdateFunction", "looptype", iTween.LoopType.none));
        // Only the shooter's client adds the bonus, so each score total comes from a single client
        // that then broadcasts it.
        if (NetworkManager.myPlayer == owner)
        {
            fireBullet.myScore += plus;
			int temp = fireBullet.myScore;
            photonView.RPC("changeScorePlus", PhotonTargets.All, NetworkManager.myPlayer, temp);

        }
    }
	public void Showparticle (Vector3 particlePos,int ownerPlayer,int _BulletType) {
        // One net prefab per bullet type, indexed like GameController.Nets. It fades to zero alpha
        // over 0.2 s after 0.1 s and is removed at 0.7 s.
        GameObject fire = Instantiate(GameController.instance.Nets[_BulletType], particlePos, GameController.instance.Nets[_BulletType].transform.rotation);
        iTween.FadeTo(fire, iTween.Hash("alpha", 0, "time", 0.2f, "Delay", 0.1f));
        Destroy(fire, 0.7f);
    }
    // hàm chạy khi con cá bình thường chết, biến posX và posY để tạo ra textNetwork và effect ở vị trí con cá chết.

    [PunRPC]
    public void killedFish(int killerOwnerID,int fishValue, float posX, float posY)
    {
        // tạo hiệu ứng để chạy khi con cá chết

        // tạo bot cá biến thành textnetwork
        TextFxNative textEff = Instantiate(my_text_effect, new Vector3(posX, posY, -0.2f), my_text_effect.transform.rotation);
        // tạo bọt nước
        GameObject exploEff = Instantiate(explo, new Vector3(posX, posY, 0), explo.transform.rotation);
        // Dừng cá lại ở vị trí nguyên
        GetComponentInParent<splineMove>().Pause(0f);
        

        // chạy nguyên component của cái gameobject textnetwork vào cục textEff, gán cái string + fishValue vào

        textEff.SetText("+" + fishValue);

        // Turns the floating score text on reversed views, the same as the gold fish popup.
        if (NetworkManager.isReverse)
        {
            textEff.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        }

        // chạy delay cho cái textnetwork tự save luôn
        Destroy(textEff, 2f);
        // Disabling the collider stops further bullets from hitting a fish that is already dying.
        bubble.SetActive(true);
        GetComponent<BoxCollider2D>().enabled = false;
        // The destroy request goes to the master only; destroyFish waits 2.5 s so every client's
        // effects can play first.
        photonView.RPC("destroyFish", PhotonTargets.MasterClient);
        // Only the killer's client updates and broadcasts the total, and changeScore writes it
        // into that player's label everywhere.
        if (NetworkManager.myPlayer == killerOwnerID)
        {
            fireBullet.myScore += fishValue;

            int temp = fireBullet.myScore;

            photonView.RPC("changeScore", PhotonTargets.All, NetworkManager.myPlayer, temp);

        }
        
    }

    [PunRPC]
    IEnumerator killedBoss(int killerOwnerID, float posX, float posY, string _userName)
    {
        // Set on every client here, not only on the master where damageToFish set it.
        dead = true;

        GetComponentInParent<splineMove>().Pause(0f);
        bubble.SetActive(true);

        GetComponent<BoxCollider2D>().enabled = false;

        GameObject BossDieEff = Instantiate(GameController.instance.BossDieEffect, new Vector3(posX, posY, 0), GameController.instance.BossDieEffect.transform.rotation);

        Destroy(BossDieEff, 3.5f);

        // The boss shrinks to nothing over 2 s after a 0.5 s delay while the death effect plays.
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 2f, "delay", 0.5f));
        yield return new WaitForSeconds(1f);
        GameController.instance.BossChet.SetActive(true);
        if (NetworkManager.isReverse)
        {
            GameController.instance.BossChet.transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
        }
        iTween.PunchScale(GameController.instance.BossChet, iTween.Hash("x", 2f, "y", 2f, "time", 1f, "delay", 0.5f));
        GameController.instance.BossChet.transform.Find("Name").GetComponent<UILabel>().text = _userName;
        GameController.instance.BossChet.transform.Find("Result").GetComponent<UILabel>().text = "Vừa giết được boss vàng !! Phần thưởng đã được gửi vào hộp thư cá nhân.";
		GameController.instance.EnableBossMusic(-1);
        StartCoroutine(GameController.instance.RandomMusic());
        GameController.instance.CloseMusic = false;

        // Only the master restarts the boss timer and starts BossDieNote, so the fireworks are
        // triggered once for all clients.
        if (PhotonNetwork.isMasterClient)
        {
            fireBullet.instance.gameTimerMax = GameController.TimetoNextBoss;
            photonView.RPC("BossDieNote", PhotonTargets.All);
        }

        GameController.isCurrentBoss = false;
        GameController.instance.CurrentBoss.SetActive(false);
        fireBullet.instance.ChangeBGColor_White();

        AudioSource.PlayClipAtPoint(GameController.instance.CongratulationSound, GameObject.Find("Main Camera").transform.position);
        CancelInvoke();

        // The banner stays up for 5 s. The master then destroys the networked boss, which removes
        // it for everyone.
        yield return new WaitForSeconds(5f);

        GameController.instance.BossChet.SetActive(false);
        if (PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.Destroy(gameObject);
        }

    }

    [PunRPC]
    IEnumerator BossDieNote()
    {
        iTween.MoveFrom(GameController.instance.BossChet, iTween.Hash("y", 3, "time", 1f));
        yield return new WaitForSeconds(0.5f);
        // Random.Range with ints excludes the upper bound: the count is 6 to 9, and the loop runs
        // count - 1 times, so 5 to 8 fireworks. ScaleTimeR is -5 to 4, so the gap is 0.5 + r/10,
        // from 0.0 to 0.9 s, and stays the same for the whole burst.
        int RCountFirework = Random.Range(6, 10);
        int ScaleTimeR = Random.Range(-5, 5);
        for (int i = 0; i < RCountFirework - 1; i++)
        {
            // Picks one of the first three firework prefabs and a random anchor, under which the
            // clone is parented.
            int Rdom = Random.Range(0, 3);
            int RdomPosition = Random.Range(0, GameController.instance.RandomPosition.Length);
            float RFloat = 0.5f + ScaleTimeR / 10f;
            Debug.Log("RANDOM CREATE EFFECT : " + RFloat);
            yield return new WaitForSeconds(RFloat);
            GameObject clone = Instantiate(GameController.instance.PhaoHoaEffect[Rdom], GameController.instance.RandomPosition[RdomPosition].transform.position, GameController.instance.RandomPosition[RdomPosition].transform.rotation, GameController.instance.RandomPosition[RdomPosition].transform);
            if (NetworkManager.isReverse)
            {
                // On reversed views, the last anchor is turned 180 degrees and moved to (0, 2, 0)
                // on each pass.
                GameController.instance.RandomPosition[GameController.instance.RandomPosition.Length - 1].transform.rotation = Quaternion.AngleAxis(180, Vector3.forward);
                GameController.instance.RandomPosition[GameController.instance.RandomPosition.Length - 1].transform.position = new Vector3(0, 2, 0);
            }
            AudioSource.PlayClipAtPoint(GameController.instance.PhaohoaSound1, GameObject.Find("Main Camera").transform.position);
            GameController.closeFire = false;
        }
    }

    [PunRPC]
    IEnumerator destroyFish()
    {
            yield return new WaitForSeconds(2.5f);

        // An object named "sortedfish" is never destroyed here. For the others, the parent's
        // PhotonView is destroyed, which removes the whole networked parent.
        if (gameObject.name != "sortedfish")
        {
            PhotonNetwork.Destroy(gameObject.GetComponentInParent<PhotonView>());
        }
    }
	
	/// <summary>
	/// Punches the bubble, then flies the fish toward the object tagged iTween_ef and shrinks it to
	/// zero over 3 s. iTween_ef must already hold a score tag, as the changeScore methods set it
	/// just before calling.
	/// </summary>
	void iTweenEffect (){
		//gameObject pick effect
		iTween.PunchScale(bubble, iTween.Hash("x", 1.3f, "y", 1.3f, "z", 1.3f, "time", 1.4f, "delay", 0.1f, "onupdate", "myUpdateFunction", "looptype", iTween.LoopType.none));
		GameObject temp = GameObject.FindGameObjectWithTag (iTween_ef);
		iTween.MoveTo (gameObject, iTween.Hash ("x", temp.transform.position.x,"y",temp.transform.position.y,"z",temp.transform.position.z,"time", 3f, "delay", 0.7f,"onupdate", "myUpdateFunction", "looptype", iTween.LoopType.none));
		iTween.ScaleTo (gameObject, iTween.Hash("x", 0,"y",0,"z",0,"time", 3f, "delay", 0.8f,"onupdate", "myUpdateFunction", "looptype", iTween.LoopType.none));
	}
    private string iTween_ef = string.Empty;

		
		[PunRPC]
		public void changeScorePlus(int myplayer,int scoreChange)
		{
			// Players 1 to 4 map to the tags scoreP1 to scoreP4; any other number changes nothing.
			switch (myplayer) {
			case 1:
				GameObject.FindGameObjectWithTag ("scoreP1").GetComponent<UILabel>().text = scoreChange.ToString ();


            iTween_ef = "scoreP1";
			iTweenEffect ();
                break;
            case 2:
				GameObject.FindGameObjectWithTag ("scoreP2").GetComponent<UILabel>().text = scoreChange.ToString ();
                iTween_ef = "scoreP2";
                iTweenEffect();
                break;
            case 3:
				GameObject.FindGameObjectWithTag ("scoreP3").GetComponent<UILabel>().text = scoreChange.ToString ();
                iTween_ef = "scoreP3";
                iTweenEffect();
                break;
            case 4:
				GameObject.FindGameObjectWithTag ("scoreP4").GetComponent<UILabel>().text = scoreChange.ToString ();
                iTween_ef = "scoreP4";
                iTweenEffect();
                break;
            default:
                break;
		}
		}
    [PunRPC]
    public void changeScore(int myplayer, int scoreChange)
    {
        // Same mapping as changeScorePlus, but a missing score label is skipped, with no text
        // change and no fly-in effect.
        switch (myplayer)
        {
            case 1:
                GameObject score1 = GameObject.FindGameObjectWithTag("scoreP1");
                if (score1 != null)
                {
                    score1.GetComponent<UILabel>().text = scoreChange.ToString();
                    iTween_ef = "scoreP1";
                    iTweenEffect();
                }
                break;
            case 2:
                GameObject score2 = GameObject.FindGameObjectWithTag("scoreP2");
                if (score2 != null)
                {
                    score2.GetComponent<UILabel>().text = scoreChange.ToString();
                    iTween_ef = "scoreP2";
                    iTweenEffect();
                }
                break;
            case 3:
                GameObject score3 = GameObject.FindGameObjectWithTag("scoreP3");
                if (score3 != null)
                {
                    score3.GetComponent<UILabel>().text = scoreChange.ToString();
                    iTween_ef = "scoreP3";
                    iTweenEffect();
                }
                break;
            case 4:
                GameObject score4 = GameObject.FindGameObjectWithTag("scoreP4");
                if (score4 != null)
                {
                    score4.GetComponent<UILabel>().text = scoreChange.ToString();
                    iTween_ef = "scoreP4";
                    iTweenEffect();
                }
                break;
            default:
                break;
        }
    }
}
