// The host: does Unity's part for the game's scripts. It loads the menu, then reads commands
// from standard input, one a line (see README), and runs frames of 0.02 s.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Host.PrefsFile("ChickenRoad.prefs");
        Host.Load("MainMenu");
        Host.Step(Host.FrameSeconds);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try { Command(line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    static void Command(string[] w)
    {
        if (w.Length == 0) return;
        switch (w[0])
        {
            // Three frames after a click or a call, so that a scene it loads has started and run a fixed step.
            case "click": Find(w[1]).GetComponent<Button>().onClick.Invoke(); Host.Run(3 * Host.FrameSeconds); break;
            case "call": Call(Find(w[1]), w[2], w.ElementAtOrDefault(3)); Host.Run(3 * Host.FrameSeconds); break;
            case "type": Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2)); break;
            case "hold": Host.Run(Seconds(w[1]), true); break;
            case "wait": Host.Run(Seconds(w[1])); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    static string X(Component c) => c.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture);

    static float Seconds(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new Exception("no active object " + name);

    // A public method of a component on the object, as a scene's event calls it.
    static void Call(GameObject go, string method, string arg)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>())
        {
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            m.Invoke(c, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
            return;
        }
        throw new Exception("no method " + method + " on " + go.name);
    }

    static void Show()
    {
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            // The chickens' world labels are left out: their line below names them.
            string value = c is Text t && t.enabled ? t.text : c is TextMeshProUGUI p && p.enabled ? p.text : c is InputField f ? "[" + f.text + "]"
                : c is Slider s ? s.value.ToString("0.##", CultureInfo.InvariantCulture) : c is Image i ? "image " + (i.sprite ? i.sprite.name + " " : "") + i.color : null;
            if (!string.IsNullOrEmpty(value)) Console.WriteLine(c.name + ": " + value);
            if (c is ChickenMover m)
            {
                var avatars = ChickenMover.getChildGameObject(m.gameObject, "AvatarsGO").transform;
                Console.WriteLine((m.isPlayer ? "player " : "bot ") + m.Name + ": x=" + X(m) + (m.Alive ? " alive, " : " dead, ")
                    + avatars.GetChild(avatars.childCount - 1).name.Replace("(Clone)", "") + ", scale " + m.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
            }
            if (c is Camera camera)
                Console.WriteLine("camera: " + camera.transform.position);
            if (c is Booster b)
                Console.WriteLine("booster " + b.boosterType + ": x=" + X(b));
        }
    }
}
