// Stand-in for the Simple Waypoint System plug-in (not SWS): paths registered by name, and
// splineMove moving its object along a path's points in straight lines at its speed.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;

        void Awake() { WaypointManager.Paths[name] = this; }
    }

    public static class WaypointManager
    {
        public static Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 1f;
        /// <summary>The message sent to this object at the path's end, as the inspector's event would.</summary>
        public string endMessage;
        int next;
        bool moving;
        float pausedUntil;

        public void SetPath(PathManager path) { pathContainer = path; }
        public void ResetToStart() { next = 0; if (pathContainer != null && pathContainer.waypoints.Length > 0) transform.position = pathContainer.waypoints[0].position; }
        public void StartMove() { ResetToStart(); moving = true; pausedUntil = 0f; }
        public void ChangeSpeed(float value) { speed = value; }
        /// <summary>Stops for the given seconds; 0 stops until StartMove.</summary>
        public void Pause(float seconds) { pausedUntil = seconds > 0f ? Time.time + seconds : float.MaxValue; }

        void Update()
        {
            if (!moving || Time.time < pausedUntil || pathContainer == null) return;
            if (next >= pathContainer.waypoints.Length)
            {
                moving = false;
                if (!string.IsNullOrEmpty(endMessage)) SendMessage(endMessage);
                return;
            }
            Vector3 target = pathContainer.waypoints[next].position, pos = transform.position;
            float stepLength = speed * Time.deltaTime;
            if (Vector3.Distance(pos, target) <= stepLength) { transform.position = target; next++; }
            else transform.position = pos + (target - pos).normalized * stepLength;
        }
    }
}
