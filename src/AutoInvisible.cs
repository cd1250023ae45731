/*
 * Fades its object to fully transparent almost at once on Awake by adding a TweenAlpha from 1 to 0
 * that lasts 0.01 seconds.
 */
using UnityEngine;

public class AutoInvisible : MonoBehaviour
{
    void Awake()
    {
        this.gameObject.AddComponent<TweenAlpha>();
        this.gameObject.GetComponent<TweenAlpha>().from = 1;
        this.gameObject.GetComponent<TweenAlpha>().to = 0;
        this.gameObject.GetComponent<TweenAlpha>().duration = 0.01f;
        this.gameObject.GetComponent<TweenAlpha>().PlayForward();
    }
}
