// Stand-in for Photon PUN (not PUN): an offline room with this client alone, as master client.
// RPCs to targets that include this client, and Destroy, are delivered on the next frame in the
// order sent, as network messages are; Instantiate and Destroy go through PhotonNetwork.PrefabPool.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public class PhotonPlayer
{
    public int ID;
    public PhotonPlayer(int id) { ID = id; }
}

public static class PhotonNetwork
{
    public static bool isMasterClient = true;
    public static PhotonPlayer player = new PhotonPlayer(1);
    public static IPunPrefabPool PrefabPool;
    internal static List<System.Action> pending = new List<System.Action>();
    static GameObject handler;

    internal static void Send(System.Action rpc)
    {
        if (handler == null)
        {
            handler = new GameObject("PhotonMono");
            Object.DontDestroyOnLoad(handler);
            handler.AddComponent<PhotonHandler>();
        }
        pending.Add(rpc);
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        return PrefabPool.Instantiate(prefabName, position, rotation);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        return PrefabPool.Instantiate(prefabName, position, rotation);
    }

    /// <summary>Sent as a message too, so that the RPCs sent before it reach the object first.</summary>
    public static void Destroy(GameObject targetGo)
    {
        Send(() => { if (targetGo != null) PrefabPool.Destroy(targetGo); });
    }

    public static void Destroy(PhotonView targetView)
    {
        if (targetView != null) Destroy(targetView.gameObject);
    }
}

public class PhotonHandler : MonoBehaviour
{
    void Update()
    {
        System.Action[] due = PhotonNetwork.pending.ToArray();
        PhotonNetwork.pending.Clear();
        foreach (System.Action rpc in due) rpc();
        foreach (PhotonView view in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<PhotonView>()).ToArray())
            foreach (Component observed in view.ObservedComponents)
                if (observed is IPunObservable o && view.isMine) o.OnPhotonSerializeView(new PhotonStream(true, null), new PhotonMessageInfo());
    }
}
