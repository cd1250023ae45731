// Stand-in for the NGUI plug-in (not NGUI): widgets keep their values; a button message is sent by
// OnClick; tweens only remember that they were played.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIToggle : MonoBehaviour
{
    public bool startsActive;
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public void Clear() { items.Clear(); }
    public void AddItem(string text) { items.Add(text); }
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    void OnClick()
    {
        if (target != null) target.SendMessage(functionName, gameObject);
    }
}

public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    /// <summary>
    /// Does nothing here, while NGUI's Reposition lays the children out in rows.
    /// </summary>
    public void Reposition() { }
    public List<Transform> GetChildList() { return new List<Transform>(transform.children); }
}

public class UITable : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
}

public class UITweener : MonoBehaviour
{
    public bool forward;
    /// <summary>
    /// Only records the direction here; NGUI's Play runs the tween over its duration.
    /// </summary>
    public void Play(bool forward) { this.forward = forward; }
    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f, duration = 1f;
}

public class TweenTransform : UITweener { }

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return Object.Instantiate(prefab, parent.transform);
    }

    public static void Destroy(Object obj) { Object.Destroy(obj); }
}

public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null) target.SetActive(state);
    }
}
