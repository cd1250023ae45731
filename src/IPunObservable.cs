/// <summary>
/// Defines how a script can be hooked into PhotonNetwork.Instantiate and get
/// the callbacks when a PUN-instantiated GameObject gets controlled locally, send to others, 
/// receives data from the remote client or a GameObject is destroyed locally.
/// </summary>
/// \ingroup publicApi
public interface IPunObservable
{
    /// <summary>Called by PUN several times per second, so that your script can write and read synchronization data for the PhotonView.</summary>
    /// This method will be called in scripts that are assigned as Observed component of a PhotonView.<br/>
    /// PhotonNetwork.SerializationRate affects how often this method is called.<br/>
    /// PhotonNetwork.sendInterval affects how often packages are sent by this client.<br/>
    /// Implementing this method, you can customize which data a PhotonView regularly synchronizes. 
    /// Your code defines what is being sent (content) and how your data is used by receiving clients. 
    /// 
    /// Unlike other callbacks, OnPhotonSerializeView only gets called when it is assigned to a PhotonView as PhotonView.observed script.
    /// 
    /// To make use of this method, the PhotonStream is essential. It will be in "writing" mode" on the client being the 
    /// owner of a PhotonView (PhotonStream.isWriting == true) and in "reading mode" on the remote clients that just receive
    /// the content from the owner. 
    /// \ingroup publicApi
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}
