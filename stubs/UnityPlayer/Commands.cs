// Stand-in for the Unity player: creates the Engine object, runs frames and takes typed lines standing for input and the screen.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The typed lines: click, type, send, show, frames, quit. Tests may drive them too.</summary>
public static class Commands
{
    /// <summary>Prints the line as "> line" and runs it; false once the line is "quit".</summary>
    public static bool Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0)
            return true;
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "type": Type(rest); break;
                case "send": Send(rest); break;
                case "show": Show(); break;
                case "frames": PlayerLoop.RunFrames(int.Parse(rest)); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command"); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e);
        }
        return true;
    }

    static void Click(string path)
    {
        GameObject go = Find(path);
        if (go == null)
            Console.WriteLine("no object " + path);
        else
            go.SendMessage("OnClick");
    }

    static void Type(string args)
    {
        string[] parts = args.Split(' ', 2);
        GameObject go = Find(parts[0]);
        UIInput input = go != null ? go.GetComponent<UIInput>() : null;
        if (go == null)
            Console.WriteLine("no object " + parts[0]);
        else if (input == null)
            Console.WriteLine("no UIInput on " + parts[0]);
        else
            input.value = parts.Length > 1 ? parts[1] : "";
    }

    static void Send(string args)
    {
        string[] parts = args.Split(' ', 3);
        if (parts.Length < 2)
            throw new ArgumentException("send <object> <method> <text>");
        GameObject go = GameObject.Find(parts[0]);
        if (go == null)
            Console.WriteLine("no object " + parts[0]);
        else
            go.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "");
    }

    /// <summary>The active object at the path of names from a root ("Camera/LoadingPanel(Clone)/btnClose"); a name
    /// may end in [n] for the n-th object of that name there, from 1 ("Camera/Panel/item(Clone)[3]/btnTake").</summary>
    public static GameObject Find(string path)
    {
        return Find(SceneManager.GetActiveScene().GetRootGameObjects(), path.Trim('/').Split('/'), 0);
    }

    static GameObject Find(IEnumerable<GameObject> objects, string[] names, int index)
    {
        string name = names[index];
        int nth = 0, seen = 0;
        int open = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
        if (open > 0)
        {
            nth = int.Parse(name.Substring(open + 1, name.Length - open - 2));
            name = name.Substring(0, open);
        }
        foreach (GameObject go in objects)
        {
            if (go.name != name || (nth > 0 && ++seen != nth))
                continue;
            GameObject found = !go.activeInHierarchy ? null : index == names.Length - 1 ? go
                : Find(go.transform.Cast<Transform>().Select(t => t.gameObject), names, index + 1);
            if (found != null || nth > 0)
                return found;
        }
        return null;
    }

    /// <summary>The stand-in for the screen: each active object holding a UI component, with what it shows.</summary>
    public static void Show()
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
            Show(root, root.name);
    }

    static void Show(GameObject go, string path)
    {
        if (!go.activeInHierarchy)
            return;
        string shown = Describe(go);
        if (shown.Length > 0) Console.WriteLine(path + shown);
        foreach (Transform child in go.transform)
            Show(child.gameObject, path + "/" + child.name);
    }

    static string Describe(GameObject go)
    {
        string s = "";
        foreach (UILabel label in go.GetComponents<UILabel>())
            s += " " + Quote(label.text);
        foreach (UISprite sprite in go.GetComponents<UISprite>())
            s += " sprite=" + sprite.spriteName;
        foreach (UITexture texture in go.GetComponents<UITexture>())
            s += texture.mainTexture != null ? " texture=" + texture.mainTexture.name : " texture";
        foreach (UIButton button in go.GetComponents<UIButton>())
            s += button.isEnabled ? " button on" : " button off";
        foreach (UIInput input in go.GetComponents<UIInput>())
            s += " input=" + Quote(input.value);
        foreach (UIToggle toggle in go.GetComponents<UIToggle>())
            s += toggle.value ? " toggle on" : " toggle off";
        foreach (UIProgressBar bar in go.GetComponents<UIProgressBar>())
            s += (bar is UISlider ? " slider " : " progress ") + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
        return s;
    }

    static string Quote(string text)
    {
        return "\"" + (text ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";
    }
}
