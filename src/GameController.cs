using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using SWS;

/// <summary>
/// The room ("UI Root"): spawns the waves of fish, switches the music, runs the queued server calls
/// one at a time, saves the score and kills, and is the room's prefab pool for PhotonNetwork.
/// </summary>
public class GameController : MonoBehaviour, IPunPrefabPool
{
	public static GameController instance;
	public static int totalFish;
	public static bool isCurrentBoss;
	public static bool isRequesting;
	public static int TimetoNextBoss;
	public static int[] nbFish = new int[0];
	public static bool closeFire;
	public static bool canFire;
	public static bool isPausedOrChangeGun;
	public static bool isChatting;
	public static bool moreCoinOpening;
	public static bool isMoreCoinOpen;

	public bool isCanSave;
	public bool CloseMusic;

	/// <summary>Fish prefabs, one a kind; each has its fishType.</summary>
	public GameObject[] Fishes;
	public GameObject[] Boss;
	public GameObject[] Bullets;
	public GameObject[] Nets;
	public string[] Paths;
	public int fishPerWave = 10;
	public float waveTime = 60f;
	public float saveTime = 30f;

	public GameObject[] Musics;
	/// <summary>0 is the boss notice, 1 to 3 the bosses.</summary>
	public GameObject[] BossMusics;

	public GameObject CurrentBoss;
	public GameObject ThongbaoBoss;
	public UITweener BossIcon;
	public GameObject RipEffect;
	public GameObject Pos1;
	public GameObject Pos2;
	public UILabel NameLabel;
	public string[] BossName;
	public GameObject BossDieEffect;
	public GameObject BossChet;
	public AudioClip CongratulationSound;
	public GameObject[] RandomPosition;
	public GameObject[] PhaoHoaEffect;
	public AudioClip PhaohoaSound1;

	Queue<IEnumerator> actions = new Queue<IEnumerator>();
	bool runningActions;

	void Awake()
	{
		instance = this;
		PhotonNetwork.PrefabPool = this;
		nbFish = new int[MainMenu.FISHINFO.Count];
		isCurrentBoss = false;
		isRequesting = false;
		canFire = false;
		isPausedOrChangeGun = false;
	}

	void Start()
	{
		if (PhotonNetwork.isMasterClient)
		{
			StartCoroutine(normalOrSorted());
			InvokeRepeating("NextWave", waveTime, waveTime);
		}
		StartCoroutine(RandomMusic());
		InvokeRepeating("SaveData", saveTime, saveTime);
	}

	public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
	{
		GameObject prefab = System.Array.Find(Fishes, f => f.name == prefabId) ?? System.Array.Find(Boss, b => b.name == prefabId);
		return Instantiate(prefab, position, rotation);
	}

	public void Destroy(GameObject gameObject)
	{
		Object.Destroy(gameObject);
	}

	/// <summary>
	/// Queues a server call; each starts when the one before has cleared isRequesting.
	/// </summary>
	public void EnqueueAction(IEnumerator action)
	{
		actions.Enqueue(action);
		if (!runningActions)
		{
			StartCoroutine(RunActions());
		}
	}

	IEnumerator RunActions()
	{
		runningActions = true;
		while (actions.Count > 0)
		{
			while (isRequesting)
			{
				yield return null;
			}
			isRequesting = true;
			StartCoroutine(actions.Dequeue());
		}
		runningActions = false;
	}

	/// <summary>
	/// Clears the last wave and spawns a new one: random kinds on random paths, or a line of one
	/// kind on one path, each named "sortedfish".
	/// </summary>
	public IEnumerator normalOrSorted()
	{
		foreach (GameObject old in GameObject.FindGameObjectsWithTag("fish"))
		{
			PhotonNetwork.Destroy(old);
		}
		bool sorted = Random.Range(0, 2) == 1;
		int kind = Random.Range(0, Fishes.Length);
		string path = Paths[Random.Range(0, Paths.Length)];
		for (int i = 0; i < fishPerWave; i++)
		{
			if (!sorted)
			{
				kind = Random.Range(0, Fishes.Length);
				path = Paths[Random.Range(0, Paths.Length)];
			}
			Vector3 start = WaypointManager.Paths[path].waypoints[0].position;
			GameObject aFish = PhotonNetwork.Instantiate(Fishes[kind].name, start, Quaternion.identity, 0);
			if (sorted)
			{
				aFish.name = "sortedfish";
			}
			if (aFish.GetComponent<Mover>() == null)
			{
				aFish.GetComponent<splineMove>().SetPath(WaypointManager.Paths[path]);
				aFish.GetComponent<splineMove>().StartMove();
			}
			totalFish = GameObject.FindGameObjectsWithTag("fish").Length;
			yield return new WaitForSeconds(sorted ? 0.5f : 1f);
		}
	}

	void NextWave()
	{
		fireBullet.bgType = fireBullet.bgType % 4 + 1;
		fireBullet.instance.photonView.RPC("changeBackground", PhotonTargets.All, fireBullet.bgType);
	}

	/// <summary>
	/// Waits a frame, so that a caller can clear CloseMusic after starting it, then plays one of the
	/// room's songs unless the music is closed.
	/// </summary>
	public IEnumerator RandomMusic()
	{
		yield return null;
		if (!CloseMusic)
		{
			FalseActiveMusic();
			Musics[Random.Range(0, Musics.Length)].SetActive(true);
		}
	}

	public void FalseActiveMusic()
	{
		foreach (GameObject music in Musics)
		{
			music.SetActive(false);
		}
	}

	/// <summary>-1 stops the boss music, 0 plays the notice, 1 to 3 a boss's.</summary>
	public void EnableBossMusic(int index)
	{
		foreach (GameObject music in BossMusics)
		{
			music.SetActive(false);
		}
		if (index >= 0)
		{
			BossMusics[index].SetActive(true);
		}
	}

	void SaveData()
	{
		if (isCanSave)
		{
			EnqueueAction(SaveScore());
		}
	}

	IEnumerator SaveScore()
	{
		int[] kills = nbFish;
		nbFish = new int[kills.Length];
		return ReqAPI.instance.SaveScore(MainMenu.PlayerID, fireBullet.myScore, kills, (aBool, aString) =>
		{
			Debug.Log("Save : " + aString);
			isRequesting = false;
		});
	}

	/// <summary>Leaves the room for the main menu, saving first when the score may be saved.</summary>
	public void ForceQuit()
	{
		if (isCanSave)
		{
			isCanSave = false;
			StartCoroutine(SaveScore());
		}
		SceneManager.LoadScene("MainMenu_new");
	}
}
