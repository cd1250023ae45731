/*
 * Moves this object toward a waypoint taken from objects tagged "waypoint", using speed and turn
 * damping read from its fish component after a 2.2 second delay. Update moves it only once a
 * waypoint is set and while not paused. Within 0.1 units of the waypoint, it applies that
 * waypoint's wait and speed settings, the master client destroys it over Photon, and
 * GameController.totalFish is recounted.
 */
using UnityEngine;
using System.Collections;

public class Mover : MonoBehaviour
{

	public static bool Canmove = true;

	public GameObject[] wayPoints;
	public float speed;
	public bool isCircular;
	public bool inReverse = true;	
	private GameObject currentWaypoint;
	private int currentIndex;
	private bool isWaiting;
	private float speedStorage;
	public int currentWaypointIndex;
	public float damping;

	void Start()
	{
		StartCoroutine(waitToGetData());
	
	}
	IEnumerator waitToGetData() {
		wayPoints = GameObject.FindGameObjectsWithTag ("waypoint");
		yield return new WaitForSeconds (2.2f);
		speed = gameObject.GetComponent<fish>().fishMovespeed;
		damping = gameObject.GetComponent<fish>().fishRotatespeed;
		// Update skips movement until this sets currentWaypoint; currentWaypointIndex must lie in
		// 0..wayPoints.Length-1.
		currentWaypoint = wayPoints [currentWaypointIndex];


	}
	void Update()
	{
		if (currentWaypoint != null && !isWaiting)
		{
			MoveTowardsWaypoint();
		}
	}

	void Pause()
	{
		// Pause toggles, so the delayed Invoke of Pause undoes the pause after waitSeconds.
		isWaiting = !isWaiting;
	}

	void MoveTowardsWaypoint()
	{
		
		Vector3 vec = transform.position;
		Vector3 dir = currentWaypoint.transform.position;
		// Points the object's up axis at the waypoint; Slerp by deltaTime*damping eases the turn.
		Quaternion rot = Quaternion.LookRotation(Vector3.forward, dir - vec);
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime*damping);
		if (Vector3.Distance(transform.position, currentWaypoint.transform.position) > 0.1f)
		{
	
			Vector3 dirVec = currentWaypoint.transform.position - transform.position;
			dirVec.Normalize();
			// Normalized direction times speed*deltaTime gives speed units per second; speed 2 at
			// 50 fps moves 0.04 per frame.
			transform.Translate(dirVec.x * speed * Time.deltaTime, dirVec.y * speed * Time.deltaTime, dirVec.z * speed * Time.deltaTime, Space.World);
	
		}
		else
		{
			if (currentWaypoint.GetComponent<Waypoint>().waitSeconds > 0)
			{
				Pause();
				Invoke("Pause", currentWaypoint.GetComponent<Waypoint>().waitSeconds);
			}

			if (currentWaypoint.GetComponent<Waypoint>().speedOut > 0)
			{
				// Keeps the prior speed so a later waypoint without speedOut restores it; zero
				// means nothing stored.
				speedStorage = speed;
				speed = currentWaypoint.GetComponent<Waypoint>().speedOut;			
			}
			else if (speedStorage != 0)
			{
				speed = speedStorage;
				speedStorage = 0;
			}
			if (PhotonNetwork.isMasterClient) {
				PhotonNetwork.Destroy (gameObject);

			}
			GameController.totalFish = GameObject.FindGameObjectsWithTag ("fish").Length;


		}
	}

	void NextWaypoint()
	{
		if (isCircular)
		{
			if (!inReverse)
				currentIndex = currentIndex + 1 >= wayPoints.Length ? 0 : currentIndex + 1;
			else
				currentIndex = currentIndex == 0 ? wayPoints.Length-1 : currentIndex - 1;
		}
		else
		{
			// Flips direction at either end before stepping, so the index bounces between 0 and
			// Length-1.
			if (!inReverse && currentIndex + 1 >= wayPoints.Length || inReverse && currentIndex == 0)
			{
				inReverse = !inReverse;
			}

			currentIndex = !inReverse ? currentIndex + 1 : currentIndex - 1;
		}

		// The next waypoint is picked at random from the whole array.
		currentWaypoint = wayPoints[Random.Range(0, wayPoints.Length)];
	}
}
