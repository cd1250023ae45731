// Stand-in for the iTween plug-in (not iTween): every tween applies its end state at once.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType { linear }
    public enum LoopType { none }

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return h;
    }

    static float Get(Hashtable args, string key, float current) { return args.Contains(key) ? System.Convert.ToSingle(args[key]) : current; }

    static Vector3 Apply(Hashtable args, Vector3 v) { return new Vector3(Get(args, "x", v.x), Get(args, "y", v.y), Get(args, "z", v.z)); }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (args.Contains("islocal") && (bool)args["islocal"]) target.transform.localPosition = Apply(args, target.transform.localPosition);
        else target.transform.position = Apply(args, target.transform.position);
    }

    /// <summary>
    /// Does nothing here; iTween's MoveFrom moves the object from the given values back to where it
    /// was.
    /// </summary>
    public static void MoveFrom(GameObject target, Hashtable args) { }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        target.transform.Translate(new Vector3(Get(args, "x", 0f), Get(args, "y", 0f), Get(args, "z", 0f)));
    }

    public static void ScaleTo(GameObject target, Hashtable args) { target.transform.localScale = Apply(args, target.transform.localScale); }

    /// <summary>
    /// PunchScale, ColorTo and FadeTo do nothing here, while iTween animates scale, color and
    /// alpha.
    /// </summary>
    public static void PunchScale(GameObject target, Hashtable args) { }

    public static void ColorTo(GameObject target, Hashtable args) { }

    public static void FadeTo(GameObject target, Hashtable args) { }

    /// <summary>Numbers are tweened as floats, so the onupdate message carries a float; other types are refused.</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        object to = args["to"] is int n ? (float)n : args["to"];
        if (!(to is float)) { Debug.LogError("iTween: ValueTo() needs a number 'to'"); return; }
        if (args.Contains("onupdate")) target.SendMessage((string)args["onupdate"], to);
    }
}
