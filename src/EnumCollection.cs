/// <summary>
/// Container for PUN-specific enumerations.
/// </summary>
/// \ingroup publicApi

public static class EncryptionDataParameters
{
    /// <summary>
    /// Byte keys for the encryption data. They are const, so referencing code compiles their values
    /// in and must be rebuilt if one changes.
    /// </summary>
    public const byte Mode = 0;
    /// <summary>
    /// Must stay distinct from Mode and Secret2, because each value is a separate key.
    /// </summary>
    public const byte Secret1 = 1;
    /// <summary>
    /// Must stay distinct from Mode and Secret1.
    /// </summary>
    public const byte Secret2 = 2;
}

/// <summary>
/// Mode for static authentication. Used to set Authmode of PhotonNetwork.PhotonServerSettings.
/// </summary>
/// \ingroup publicApi
public enum AuthModeOption
{
    /// <summary>
    /// No values are given, so Auth is 0, AuthOnce is 1 and AuthOnceWss is 2.
    /// </summary>
    Auth,
    /// <summary>
    /// Inserting or reordering members shifts the numbers of every member after it. That matters
    /// wherever the option is stored or sent as a number.
    /// </summary>
    AuthOnce,
    /// <summary>
    /// The trailing member currently has the highest implicit value, 2.
    /// </summary>
    AuthOnceWss
}

/// <summary>
/// States the high level peer connection for PUN, tracked in PhotonNetwork.networkingPeer.State
/// </summary>
/// <remarks>
/// PUN will automatically switch to the Master and Game servers.
/// The actual transport protocol to connect is based on PhotonServerSettings.
/// </remarks>
/// \ingroup publicApi
public enum ConnectionState
{
    /// <summary>The connection is unavailable. The client is not opening any connection (may fail on connect).</summary>
    Disconnected = 0,

    /// <summary>The client is connecting or reconnecting to a server. That server can be Name Server, Master or Game Server.</summary>
    Connecting = 1,

    /// <summary>The connection is live and the client could send (and receive) operations and events.</summary>
    Connected = 2,

    /// <summary>The transport is trying to disconnect but it may take some time. When done, the client will be Disconnected.</summary>
    Disconnecting = 3,

    /// <summary>Early state when not even the settings are read. Not used in PUN!</summary>
    InitializingApplication = 4
}

/// <summary>
/// Encryption mode for communication after the secure connection is established.
/// </summary>
public enum EncryptionMode
{
    /// <summary>
    /// This is the default encryption mode: Messages get encrypted only on demand (when you send operations with the encrypt paramter set to true).
    /// </summary>
    PayloadEncryption,

    /// <summary>
    /// With this encryption mode for UDP, the connection gets setup and initialized with random dataexchange afterwards all ongoing datagrams get encrypted. (work in progress)
    /// </summary>
    DatagramEncryption = 10,
}

/// <summary>Options to define how Rooms are visible and can be used in matchmaking.</summary>
/// \ingroup publicApi
///
public enum LobbyType : byte
{
    /// <summary>
    /// The lobby is default and synced with others on the server.
    /// </summary>
    /// The server will list the room but it is invisble to anyone in a lobby.
    /// Room can be used to play and clients can join it without filtering.
    Default = 0,

    /// <summary>Lobby that does not send a list of rooms but makes Matchmaking faster. Room can be used for matchmaking via JoinRandom.</summary>
    /// In this type of lobby, you only create rooms that can be found by matchmaking.
    /// The lobby should have filter options for Matchmaking.
    /// You will be able to use JoinRandom, which speeds up joining a specific room.
    /// The server will not send you a list of rooms, so you can't build a list that shows who's playing.
    SqlLobby = 2,

    /// <summary>
    /// This lobby is optimized to take away the load from a few servers, introducting a 100% chance of getting a room on JoinRandomRoom. Use this for TBS and when getting a random room is a must!
    /// </summary>
    /// In this type of lobby, the room list is unknown to clients.
    /// When matchmaking, the server will expand the filter to these options:
    ///  -Each room will be in one or more "groups" (a server side construct). Think of these as "region" or "mode" or "population" who have one AsyncRandomLobby each.
    ///  -If the current match making is done, the server will try to return a room on JoinRandomRoom. It checks other groups for a room. This is a 100% chance to return any existing and matching room!
    ///  -CreateRoom also ignores the current group. No matter what group was set, even random, the new room will be part of the AsyncRandomLobby always.
    AsyncRandomLobby = 3
}

///<summary>
/// Defines which matchmaking algorithm to use.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>
    /// Fills up rooms (oldest first) to get players together as fast as possible.
    /// Default. Does not use a server-side room property for matchmaking.
    /// </summary>
    FillRoom,

    /// <summary>
    /// Distributes players across available rooms sequentially but takes filter into account.
    /// Requires server-side matchmaking
    /// </summary>
    SerialMatching,

    /// <summary>
    /// Joins a (fully) random room. Expected properties must match room's cutom properties.
    /// Requires server-side matchmaking
    /// </summary>
    RandomMatching
}

/// <summary>The ExitGames Photon server offers various options (mainly for matchmaking) to create a room.</summary>
public enum JoinMode : byte
{
    /// <summary>Joining players and creating rooms is possible until the room is full. You can join a room directly by name.</summary>
    Default = 0,

    /// <summary>Backport from Lite: Creates the room if it doesn't exist (on join). Can be combined with JoinOrRejoin.</summary>
    CreateIfNotExists = 1,

    /// <summary>Re-joining room (by name) if was player or in the list of inactive players (temp. disconnect). Can be combined with EnterType CreateIfNotExists.</summary>
    JoinOrRejoin = 2,

    /// <summary>Room will only allow joining players that were already player (active or on the player inactive list). This also means: you can't join directly. First join as player, leave and join later. This mode also requires you to set the desired room's name.</summary>
    RejoinOnly = 3
}

/// <summary>
/// Options for optimization of updates sent to the server. You can turn off some updates but keep others by setting transforms, rigidbody and animations.
/// </summary>
/// \ingroup publicApi
public enum OnSerializeTransform
{
    /// <summary>Position Updates</summary>
    OnlyPosition = 0,

    /// <summary>Rotation Updates</summary>
    OnlyRotation = 1,

    /// <summary>Scale Updates</summary>
    OnlyScale = 2,

    /// <summary>Position and Rotation Updates</summary>
    PositionAndRotation = 3,

    /// <summary>Position, Rotation and Scale Updates</summary>
    All = 4,
}

/// <summary>
/// Options for optimization of updates sent to the server. Use this to enable customization.
/// </summary>
/// \ingroup publicApi
public enum OnSerializeRigidBody
{
    /// <summary>Position, Velocity and Angular Velocity Updates</summary>
    All = 2,

    /// <summary>Velocity Updates</summary>
    OnlyVelocity = 0,

    /// <summary>Angular Velocity Updates</summary>
    OnlyAngularVelocity = 1,
}

/// <summary>
/// Ownership options allow the game logic to determine if and when ownership over a PhotonView can or should be transfered
/// </summary>
/// \ingroup publicApi

public enum OwnershipOption
{
    /// <summary>Fixed: The PhotonView keeps its owner. Ownership changes need to be explicitely implemented.</summary>
    Fixed = 0,
    /// <summary>Takeover: Ownership can be taken away from the current owner who can't object.</summary>
    Takeover = 1,
    /// <summary>Request: Ownership transfer has to be approved by the owner (or an instance implementing IOwnershipRequestCallback).</summary>
    Request = 2,
}

///<summary>Available logging levels for PUN's internal logging. The info includes warnings and errors.</summary>
/// \ingroup publicApi
public enum PhotonLogLevel
{
    /// <summary>Only errors. Minimal output. Note: Some might be "runtime errors" which you have to expect.</summary>
    ErrorsOnly,
    /// <summary>Logs some of the workflow, calls and results.</summary>
    Informational,
    /// <summary>Every available log call gets into the console/log. Only use for debugging.</summary>
    Full
}

/// <summary>
/// Internal join kinds, numbered implicitly from 0 in declaration order.
/// </summary>
internal enum JoinType
{
    /// <summary>
    /// CreateRoom is 0. A new member belongs at the end so existing numbers keep their meaning.
    /// </summary>
    CreateRoom,
    /// <summary>
    /// JoinRoom is 1.
    /// </summary>
    JoinRoom,
    /// <summary>
    /// JoinRandomRoom is 2.
    /// </summary>
    JoinRandomRoom,
    /// <summary>
    /// JoinOrCreateRoom is 3. The trailing comma is legal C# and adds no member.
    /// </summary>
    JoinOrCreateRoom,
}
