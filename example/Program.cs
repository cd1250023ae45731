using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: registers the scene builders, loads Login and runs typed commands.
/// dotnet run --project example -- http://127.0.0.1:PORT/
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string url = args.Length > 0 ? args[0] : "http://127.0.0.1:8080/";
        Register(url);
        Load("Login");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Register(string url)
    {
        Engine.RegisterScene("Login", () => LoginScene.Build(url));
        Engine.RegisterScene("MainMenu_new", MainMenuScene.Build);
        Engine.RegisterScene("Room", RoomScene.Build);
    }

    /// <summary>Loads a scene and runs its first frame, as the player does.</summary>
    public static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>load SCENE | run SECONDS | click PATH METHOD | type PATH TEXT | aim X Y | press | release | show PATH</summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ');
        string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length + 1) : "";
        switch (words[0])
        {
            case "load": Load(rest); break;
            case "run": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "click": Target(rest.Substring(0, rest.LastIndexOf(' ')))?.SendMessage(words.Last()); break;
            case "type": Type(rest); break;
            case "aim": Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0f); break;
            case "press": Input.SetButton("Fire1", true); break;
            case "release": Input.SetButton("Fire1", false); break;
            case "show": Show(Target(rest), rest, ""); break;
            case "": break;
            default: Console.WriteLine("Commands: load SCENE | run SECONDS | click PATH METHOD | type PATH TEXT | aim X Y | press | release | show PATH"); break;
        }
    }

    /// <summary>Paths may hold spaces, so the text is what follows the first path that names an object.</summary>
    static void Type(string rest)
    {
        for (int i = rest.IndexOf(' '); i > 0; i = rest.IndexOf(' ', i + 1))
        {
            GameObject go = Find(rest.Substring(0, i));
            if (go == null)
            {
                continue;
            }
            string text = rest.Substring(i + 1);
            if (go.GetComponent<UIInput>() != null) go.GetComponent<UIInput>().value = text;
            if (go.GetComponent<UILabel>() != null) go.GetComponent<UILabel>().text = text;
            return;
        }
        Console.WriteLine("No object at " + rest);
    }

    static GameObject Target(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            Console.WriteLine("No object at " + path);
        }
        return go;
    }

    /// <summary>
    /// The object at a path from a root, active or not, as Engine.Find finds it; a segment "name#N"
    /// names the N-th object of that name among its siblings, in the order the scene holds them.
    /// </summary>
    static GameObject Find(string path)
    {
        return Find(Engine.Roots().Select(g => g.transform), path.Split('/'), 0);
    }

    static GameObject Find(IEnumerable<Transform> siblings, string[] segments, int i)
    {
        string[] nameAndIndex = segments[i].Split('#');
        IEnumerable<Transform> named = siblings.Where(t => t.name == nameAndIndex[0]);
        if (nameAndIndex.Length > 1) named = named.Skip(int.Parse(nameAndIndex[1]) - 1).Take(1);
        else if (i > 0) named = named.Take(1);
        foreach (Transform t in named.ToArray())
        {
            GameObject found = i + 1 == segments.Length ? t.gameObject : Find(t.Cast<Transform>(), segments, i + 1);
            if (found != null) return found;
        }
        return null;
    }

    static void Show(GameObject go, string path, string indent)
    {
        if (go == null)
        {
            return;
        }
        string values = string.Join(" ", new[]
        {
            go.GetComponent<UILabel>() != null ? "\"" + go.GetComponent<UILabel>().text + "\"" : null,
            go.GetComponent<UIInput>() != null ? "input \"" + go.GetComponent<UIInput>().value + "\"" : null,
            go.GetComponent<UISlider>() != null ? "slider " + go.GetComponent<UISlider>().value.ToString("0.000", CultureInfo.InvariantCulture) : null
        }.Where(v => v != null));
        if (indent == "" || values != "")
        {
            Console.WriteLine(indent + path + (go.activeSelf ? " [active] " : " [inactive] ") + go.transform.position + " " + values);
        }
        foreach (Transform child in go.transform)
        {
            Show(child.gameObject, path + "/" + child.name, "  ");
        }
    }
}
