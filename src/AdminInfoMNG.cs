/*
 * Keeps admin-supplied settings as string flags and per-player-count integers, and runs a
 * repeating info banner whose alpha tween is played forward on a timer and reversed by
 * onFinisTween.
 */
using UnityEngine;

public class AdminInfoMNG : MonoBehaviour
{
    public string _info { get; set; }

    public string _telco { get; set; }

    public string _showExchange { get; set; }

    public string _showIAP { get; set; }

    public string _showSMS { get; set; }

    public string _showCard { get; set; }

    public string _showPaypal { get; set; }

    public int _1PlayerMaxFish { get; set; }

    public int _2PlayerMaxFish { get; set; }

    public int _3PlayerMaxFish { get; set; }

    public int _4PlayerMaxFish { get; set; }

    public TweenAlpha SpriteAlpha;
    public UILabel infoLabel;
    public string TelcoString;
    private void Start()
    {
        Debug.Log("Run run");
    }
    public void onLOOPSP()
    {
        // Starts after 1 second and repeats every 20 seconds; each extra call adds another
        // schedule.
        InvokeRepeating("AlphaSpriteON", 1f, 20f);
    }
    public void AlphaSpriteON()
    {
        SpriteAlpha.PlayForward();
        infoLabel.gameObject.GetComponent<TweenTransform>().PlayForward();
    }
    public void onFinisTween()
    {
        SpriteAlpha.PlayReverse();
    }

}
