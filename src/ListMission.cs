/*
 * Stores one mission's id, title and description; SetMission copies all three values from another
 * instance onto this one.
 */
using UnityEngine;

public class ListMission : MonoBehaviour
{
    public int mission_id { get; set; }

    public string mission_title { get; set; }

    public string mission_decription { get; set; }
    public void SetMission(ListMission missionList)
    {
        mission_id = missionList.mission_id;
        mission_title = missionList.mission_title;
        mission_decription = missionList.mission_decription;
    }
}
