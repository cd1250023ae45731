using UnityEngine;


/// <summary>
/// Defines how a IPunPrehabPool needs to implement instantiating and destroying networked objects.
/// </summary>
public interface IPunPrefabPool
{
    /// <summary>
    /// Returns the object for prefabId, placed at position and rotation.
    /// </summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    /// <summary>
    /// Counterpart of Instantiate for objects the pool handed out.
    /// </summary>
    void Destroy(GameObject gameObject);
}
