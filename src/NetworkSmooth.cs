using UnityEngine;

public class NetworkSmooth : Photon.MonoBehaviour, IPunObservable {

	private Vector3 correctPlayerPos = new Vector3 (); //We lerp towards this
	private Quaternion correctPlayerRot = new Quaternion (); //We lerp towards this

	// Update is called once per frame
	void Update () 
	{
		if (photonView.isMine) 
		{
			//do nothing
		} 
		else
		{
			//Update remote player (smooth this, this looks good, at the cost of some accuracy)
			transform.position = Vector3.Lerp(transform.position, this.correctPlayerPos, 0.1f); //Lerp position
			transform.rotation = Quaternion.Lerp(transform.rotation, this.correctPlayerRot, 0.1f); //Lerp rotation
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) 
	{
		if (stream.isWriting) 
		{
			//We own this player: send the others our data

			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		}
		else
		{
			//Network player, receive data
			correctPlayerPos = (Vector3)stream.ReceiveNext ();
			// Values must be read in the order they were sent: position, then rotation.
			correctPlayerRot = (Quaternion)stream.ReceiveNext ();
		}
	}
}
