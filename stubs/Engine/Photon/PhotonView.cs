// Stand-in for Photon PUN's PhotonView, Photon.MonoBehaviour, PunRPC, PhotonStream and
// PhotonMessageInfo (not PUN): an RPC runs the [PunRPC] methods of that name on the view's object,
// IEnumerator ones as coroutines; Others reach nobody in the offline room.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute { }

public class PhotonView : MonoBehaviour
{
    public int ownerId = 1;
    public List<Component> ObservedComponents = new List<Component>();

    public bool isMine { get { return ownerId == PhotonNetwork.player.ID; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
        GameObject go = gameObject;
        // Queued for the next frame even for this client; PUN runs a call to All on the sender at
        // once.
        PhotonNetwork.Send(() =>
        {
            if (go == null) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == methodName && x.GetCustomAttribute<PunRPC>() != null && x.GetParameters().Length == (parameters ?? new object[0]).Length);
                if (m == null || mb.destroyed) continue;
                try
                {
                    if (m.Invoke(mb, parameters) is IEnumerator e) mb.StartCoroutine(e);
                }
                catch (TargetInvocationException ex) { Debug.LogError(ex.InnerException); }
            }
        });
    }
}

public class PhotonStream
{
    public bool isWriting;
    List<object> data;
    int read;

    public PhotonStream(bool write, object[] incoming)
    {
        isWriting = write;
        data = new List<object>(incoming ?? new object[0]);
    }

    public void SendNext(object obj) { data.Add(obj); }
    public object ReceiveNext() { return data[read++]; }
}

public struct PhotonMessageInfo { }

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
