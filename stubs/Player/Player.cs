// The Unity player stand-in: `dotnet run` loads the first scene, logo, and runs frames in simulated
// time. It reads host input from standard input, one command a line, and stops at its end or when
// the game asks the activity to exit:
//   wait SECONDS          run frames for that much simulated time
//   press PATH            press a tk2dButton (an object path from a root, or the end of one)
//   tap [PATH]            a FingerGestures tap, on the object at PATH if given
//   swipe Left|Right      a FingerGestures swipe
//   key Escape            a key press, read during the next frame
//   touch PATH PATH       a trigger contact between two objects (OnTriggerEnter on both)
//   spine PATH EVENT      a Spine event on the object's SkeletonAnimation
//   show PATH             the object and what lies under it: active state, texts, sprite ids
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
    public static int Main(string[] args)
    {
        PlayerLoop.Start("logo");
        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null) Exec(line);
        return 0;
    }

    public static GameObject find(string path)
    {
        var all = PlayerLoop.live().ToList();
        return all.FirstOrDefault(g => g.path == path && g.activeInHierarchy) ?? all.FirstOrDefault(g => g.path == path)
            ?? all.FirstOrDefault(g => g.activeInHierarchy && g.path.EndsWith("/" + path)) ?? all.FirstOrDefault(g => g.path.EndsWith("/" + path));
    }

    static void broadcast(string method, object arg)
    {
        foreach (GameObject g in PlayerLoop.live().Where(g => g.activeInHierarchy)) g.SendMessage(method, arg);
    }

    public static void Exec(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        GameObject a = w.Length > 1 ? find(w[1]) : null;
        if (w.Length > 1 && a == null && w[0] != "wait" && w[0] != "swipe" && w[0] != "key") { Console.WriteLine("no object " + w[1]); return; }
        PlayerLoop.guard(() => exec(w, a), a);
    }

    static void exec(string[] w, GameObject a)
    {
        switch (w[0])
        {
            case "wait": PlayerLoop.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "press":
                tk2dButton b = a.GetComponent<tk2dButton>();
                if (b == null || !b.press()) Console.WriteLine("not pressable: " + w[1]);
                break;
            case "tap": broadcast("OnTap", new TapGesture { Selection = a }); break;
            case "swipe": broadcast("OnSwipe", new SwipeGesture { Direction = (FingerGestures.SwipeDirection)Enum.Parse(typeof(FingerGestures.SwipeDirection), w[1]) }); break;
            case "key": Input.press((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
            case "touch":
                GameObject o = find(w[2]);
                Collider ca = a.GetComponent<Collider>(), cb = o?.GetComponent<Collider>();
                if (ca == null || cb == null || !ca.enabled || !cb.enabled) { Console.WriteLine("no contact"); break; }
                a.SendMessage("OnTriggerEnter", cb);
                o.SendMessage("OnTriggerEnter", ca);
                break;
            case "spine": a.GetComponent<SkeletonAnimation>().emit(w[2]); break;
            case "show": Console.Write(describe(a)); break;
            default: Console.WriteLine("unknown command " + w[0]); break;
        }
    }

    /// <summary>The screen, in words: each node under the object with its state, texts and sprite ids.</summary>
    public static string describe(GameObject go)
    {
        var sb = new StringBuilder();
        describe(go, 0, sb);
        return sb.ToString();
    }

    static void describe(GameObject go, int depth, StringBuilder sb)
    {
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        if (!go.activeSelf) sb.Append(" (off)");
        if (depth == 0 || go.GetComponent<Collider>() != null) sb.Append(" at " + go.transform.position);
        foreach (Component c in go.m_components)
        {
            switch (c)
            {
                case tk2dTextMesh m: sb.Append(" text=\"" + m.text + "\""); break;
                case UILabel l: sb.Append(" label=\"" + l.text.Replace("\n", "\\n") + "\""); break;
                case TypewriterEffect t: sb.Append(" typed=" + t.mCurrentOffset); break;
                case tk2dSprite s: sb.Append(" sprite=" + s.spriteId + (s.color.a < 1 ? " alpha=" + s.color.a.ToString("0.##") : "")); break;
                case tk2dButton bt: sb.Append(bt.enabled ? " [button]" : " [button disabled]"); break;
                case Camera cam: sb.Append(" camera" + (cam.enabled ? "" : " (disabled)") + " rect=" + cam.rect); break;
                case AudioSource au: if (au.isPlaying) sb.Append(" playing"); break;
            }
        }
        sb.AppendLine();
        if (!go.activeSelf) return;
        foreach (Transform child in go.transform.m_children) describe(child.gameObject, depth + 1, sb);
    }
}
