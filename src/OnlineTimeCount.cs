/*
 * Stores four online-time values and shows progress on a slider; SetTimeValue copies the four
 * values from another instance.
 */
using UnityEngine;

public class OnlineTimeCount : MonoBehaviour
{
    public int _5p { get; set; }
    public int _30p { get; set; }
    public int _60p { get; set; }
    public int _120p { get; set; }
    public UISlider TimeSlider;

    public void SetTimeValue(OnlineTimeCount timeValue)
    {

        _5p = timeValue._5p;
        _30p = timeValue._30p;
        _60p = timeValue._60p;
        _120p = timeValue._120p;

    }

    public void Showpercent(float _percentvalue)
    {
        Debug.Log("1 Minutes to call " + _percentvalue);
        // UISlider values run from 0 to 1, so 0.5 fills half the bar.
        TimeSlider.value = _percentvalue;
    }
}
