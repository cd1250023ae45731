/*
 * Stores one event's id, title, description and URL; SetEvent copies all four values from another
 * instance onto this one.
 */
using UnityEngine;

public class ListEvent : MonoBehaviour
{
    public int event_id { get; set; }
    public string event_title { get; set; }
    public string event_decription { get; set; }
    public string event_url { get; set; }
    public void SetEvent(ListEvent eventList)
    {
        event_id = eventList.event_id;
        event_title = eventList.event_title;
        event_decription = eventList.event_decription;
        event_url = eventList.event_url;
    }
}
