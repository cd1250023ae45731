using UnityEngine;

/// <summary>
/// Flies straight ahead; on hitting a fish it shows the net, and a shot of this player's asks the
/// master client to damage the fish.
/// </summary>
public class bullet : MonoBehaviour
{
	public int ownerPlayer;
	public string UserIDOwner;
	public int bulletType;
	public int percent;
	public float speed = 8f;

	void Start()
	{
		Destroy(gameObject, 3f);
	}

	void Update()
	{
		transform.Translate(Vector3.up * speed * Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		fish target = other.GetComponent<fish>();
		if (target == null)
		{
			return;
		}
		target.Showparticle(transform.position, ownerPlayer, bulletType);
		if (ownerPlayer == NetworkManager.myPlayer)
		{
			target.photonView.RPC("damageToFish", PhotonTargets.MasterClient, ownerPlayer, percent, bulletType, UserIDOwner);
		}
		Destroy(gameObject);
	}
}
