using UnityEngine;

/// <summary>
/// A point that Mover fish swim to: they wait there waitSeconds and leave at speedOut when set.
/// </summary>
public class Waypoint : MonoBehaviour
{
	public float waitSeconds;
	public float speedOut;
}
