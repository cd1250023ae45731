/*
 * Holds the daily-reward labels, stamp sprites and stamp sound, and hides its own object when
 * cancelled.
 */
using UnityEngine;
using SimpleTimer;
using GameData;
public class DailyManager : MonoBehaviour
{
    public UILabel[] dayReward;
    public UISprite[] dayRecieved;

    public AudioClip StampRecieved;
    
    public void onClickCancelDaily()
    {
        this.gameObject.SetActive(false);
    }
}
