// The start: loads the scene, runs its frames and takes commands on standard input:
// `tap NAME` (or `tap NAME#k` for the k-th active object of that name), `wait SECONDS`, `show`,
// `drag DY` (the world camera moves DY map units up, as a drag of the map does).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        SceneBuilder.Load();
        PlayerLoop.Frame();
        bool any = false;
        string line;
        while (Console.IsInputRedirected && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            any |= words[0].Length > 0;
            if (words[0] == "tap")
                Console.WriteLine(Tap(words[1]) ? "tapped " + words[1] : "no active object " + words[1]);
            else if (words[0] == "wait")
                PlayerLoop.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else if (words[0] == "show")
                Console.Write(Show());
            else if (words[0] == "drag")
                Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        if (!any)
        {
            PlayerLoop.Run(2f);
            Console.Write(Show());
        }
    }

    /// <summary>A tap reaches the object's OnClick, as NGUI's does, then a frame runs.</summary>
    public static bool Tap(string target)
    {
        string[] parts = target.Split('#');
        int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        List<GameObject> found = new List<GameObject>();
        foreach (GameObject root in PlayerLoop.Roots())
            Collect(root, parts[0], found);
        if (found.Count < k)
            return false;
        found[k - 1].SendMessage("OnClick");
        PlayerLoop.Frame();
        return true;
    }

    /// <summary>A drag of the map: the world camera moves dy map units up (down when negative), then a frame runs.</summary>
    public static void Drag(float dy)
    {
        GameManager.Instance.WorldCamera.transform.localPosition += new Vector3(0f, dy, 0f);
        PlayerLoop.Frame();
    }

    private static void Collect(GameObject go, string name, List<GameObject> found)
    {
        if (!go.activeInHierarchy)
            return;
        if (go.name == name)
            found.Add(go);
        for (int i = 0; i < go.transform.childCount; i++)
            Collect(go.transform.GetChild(i).gameObject, name, found);
    }

    /// <summary>The stand-in for rendering: every active object with its sprite, text and position.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in PlayerLoop.Roots())
            Show(root, 0, sb);
        return sb.ToString();
    }

    private static void Show(GameObject go, int depth, StringBuilder sb)
    {
        if (!go.activeInHierarchy)
            return;
        sb.Append(' ', depth * 2).Append(go.name);
        UISprite sprite = go.GetComponent<UISprite>();
        UILabel label = go.GetComponent<UILabel>();
        if (sprite != null && sprite.spriteName != "")
            sb.Append(" sprite=").Append(sprite.spriteName);
        if (label != null)
            sb.Append(" text=\"").Append(label.text).Append('"');
        sb.Append(" at ").Append(go.transform.localPosition).AppendLine();
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, depth + 1, sb);
    }
}
