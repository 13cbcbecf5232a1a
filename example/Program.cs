using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the engine's part: registers the scenes, loads the first one and runs the frames, reads one
/// command a line (wait S, click NAME, key escape, tap X Y, touch X Y, move X Y, lift, quit) and
/// prints the screen after each.
/// </summary>
public static class Program
{
    static int frames;

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        Engine.Reset();
        frames = 0;
        Scenes.Register();
        Engine.LoadScene("Scene_Loading");
        Frames(1);
        Print();
        string line;
        while (!Engine.hasQuit && (line = input.ReadLine()) != null)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) continue;
            float X(int i) => float.Parse(a[i], CultureInfo.InvariantCulture);
            switch (a[0])
            {
                case "wait": Frames((int)Math.Round(X(1) * 60)); break;
                case "click": Click(a[1]); Frames(1); break;
                case "key" when a[1] == "escape": Input.KeyUp(KeyCode.Escape); Frames(1); break;
                case "tap": Input.FingerDown(X(1), X(2)); Frames(1); Input.FingerUp(); Frames(1); break;
                case "touch": Input.FingerDown(X(1), X(2)); Frames(1); break;
                case "move": Input.FingerMove(X(1), X(2)); Frames(1); break;
                case "lift": Input.FingerUp(); Frames(1); break;
                case "quit": return;
                default: Console.WriteLine("unknown command: " + line); continue;
            }
            if (!Engine.hasQuit) Print();
        }
        if (Engine.hasQuit) Console.WriteLine("quit");
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.hasQuit; i++, frames++) Engine.Frame();
    }

    static bool OnScreen(Vector3 p) => Math.Abs(p.x) <= Screen.width / 2f && Math.Abs(p.y) <= Screen.height / 2f;

    /// <summary>Active, enabled, on screen, with alpha and scale above 0.</summary>
    static IEnumerable<UIWidget> Shown() =>
        Engine.allObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<UIWidget>())
            .Where(w => w != null && w.enabled && w.color.a > 0 && w.transform.lossyScale.x > 0 && w.transform.lossyScale.y > 0
                        && OnScreen(w.transform.position));

    /// <summary>
    /// An NGUI click where the named object shows: it goes to the nearest collider there, so an
    /// overlay or a lock in front takes it.
    /// </summary>
    static void Click(string name)
    {
        UIWidget target = Shown().FirstOrDefault(w => w.name == name && w.GetComponent<BoxCollider>() != null);
        if (target == null) { Console.WriteLine("not shown: " + name); return; }
        Vector3 p = target.transform.position;
        GameObject hit = Shown().Where(w => w.GetComponent<BoxCollider>() != null && Covers(w.GetComponent<BoxCollider>(), p))
            .OrderBy(w => w.transform.position.z).First().gameObject;
        hit.SendMessage("OnClick");
    }

    static bool Covers(BoxCollider box, Vector3 p)
    {
        Vector3 c = box.transform.position + box.center, s = box.transform.lossyScale;
        return Math.Abs(p.x - c.x) <= Math.Abs(box.size.x * s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(box.size.y * s.y) / 2;
    }

    static void Print()
    {
        Console.WriteLine($"== {Engine.sceneName} at {frames / 60f:0.00}s");
        Console.WriteLine("shown: " + string.Join(", ", Shown().Select(w =>
            w is UILabel l ? w.name + "=" + l.text : w is UISprite s ? $"{w.name}({s.spriteName})" : w.name)));
        if (GUI.drawn.Count > 0) Console.WriteLine("gui: " + string.Join(", ", GUI.drawn));
        GameObject ball = GameObject.Find("Ball(Clone)");
        if (ball != null)
            Console.WriteLine($"ball {ball.transform.position} player {GameObject.Find("Player")?.transform.position} enemy {GameObject.Find("Enemy")?.transform.position}");
    }
}
