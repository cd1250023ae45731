using UnityEngine;

/// <summary>
/// Seats the player in the room: seats 1 and 2 sit at the bottom, 3 and 4 at the top (reversed).
/// </summary>
public class NetworkManager : MonoBehaviour
{
	public static int myPlayer;
	public static bool isReverse;

	/// <summary>The seats Player1 to Player4, inactive until taken.</summary>
	public GameObject[] Seats;

	void Start()
	{
		OnJoinedRoom();
	}

	void OnJoinedRoom()
	{
		myPlayer = PhotonNetwork.player.ID;
		isReverse = myPlayer >= 3;
		Seats[myPlayer - 1].SetActive(true);
		Debug.Log("Seat : Player" + myPlayer);
	}

	void OnMasterClientSwitched(PhotonPlayer newMasterClient)
	{
		fireBullet.instance.CheckWhenBecomeNewMaster();
	}
}
