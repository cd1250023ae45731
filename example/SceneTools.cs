using UnityEngine;

/// <summary>
/// Helpers for the scene builders: objects, labels and buttons as the Unity editor would hold them.
/// </summary>
public static class SceneTools
{
    public static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, float x = 0f, float y = 0f, bool active = true) where T : Component, new()
    {
        return Make(name, parent, x, y, active).AddComponent<T>();
    }

    public static UILabel Label(string name, GameObject parent, string text = "", string tag = null)
    {
        UILabel label = Make(name, parent, 0f, 0f, true, tag).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    public static UIButtonMessage Button(string name, GameObject parent, GameObject target, string functionName)
    {
        UIButtonMessage button = Add<UIButtonMessage>(name, parent);
        button.target = target;
        button.functionName = functionName;
        return button;
    }

    /// <summary>Prefabs live under an inactive root, so that they neither run nor can be found.</summary>
    public static GameObject Prefab(string name)
    {
        GameObject assets = Engine.Find("Prefabs") ?? Make("Prefabs", null, 0f, 0f, false);
        return Make(name, assets);
    }
}
