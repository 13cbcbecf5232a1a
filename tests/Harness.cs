using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one set of statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Harness
{
    /// <summary>From the start to a Novice match of country 3 against opponent 1.</summary>
    public static readonly string[] ToMatch =
        { "wait 4.5", "click PlayBtn", "wait 1", "click NoviceBtn", "wait 1", "click No1_Item3", "wait 1", "click No2_Item1", "wait 2" };

    static StringWriter output;

    /// <summary>A new start on a prefs file holding these lines, English, on the desktop platform.</summary>
    public static string NewStart(string lang = "en_US.UTF-8", string platform = null, params string[] prefsLines)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(prefs, prefsLines);
        Environment.SetEnvironmentVariable("UNITY_PREFS", prefs);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        Environment.SetEnvironmentVariable("UNITY_SCREEN", null);
        Environment.SetEnvironmentVariable("LANG", lang);
        Engine.Reset();
        return prefs;
    }

    /// <summary>
    /// Runs the example on the commands, which are asked for one at a time between frames, and
    /// gives what it printed: [0] at the start, [i] for command i.
    /// </summary>
    public static string[] Run(IEnumerable<string> commands)
    {
        output = new StringWriter();
        var marks = new List<int>();
        var recorder = new Recorder(commands.GetEnumerator(), () => marks.Add(output.GetStringBuilder().Length));
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Program.Run(recorder); }
        finally { Console.SetOut(console); }
        string all = output.ToString();
        marks.Add(all.Length);
        return marks.Select((end, i) => all[(i == 0 ? 0 : marks[i - 1])..end]).ToArray();
    }

    public static string[] Run(params string[] commands) => Run((IEnumerable<string>)commands);

    /// <summary>What the run has printed so far.</summary>
    public static string Printed => output.ToString();

    public static int Count(string text, string part) => text.Split(part).Length - 1;

    /// <summary>Runs the action between frames, when the run comes to it; no command.</summary>
    public static IEnumerable<string> Do(Action action)
    {
        action();
        yield break;
    }

    /// <summary>The last line of the printed text that starts so.</summary>
    public static string Line(string text, string start) => text.Split('\n').Last(l => l.StartsWith(start));

    class Recorder : TextReader
    {
        readonly IEnumerator<string> commands;
        readonly Action mark;
        public Recorder(IEnumerator<string> commands, Action mark) { this.commands = commands; this.mark = mark; }
        public override string ReadLine()
        {
            mark();
            return commands.MoveNext() ? commands.Current : null;
        }
    }
}

/// <summary>
/// A player, as commands: it serves when it may and, if it returns, keeps the finger where the
/// paddle's outer part meets the ball, which turns the aim outwards.
/// </summary>
class Bot
{
    public bool down;

    public static float ScreenX(float x) => (Mathf.Clamp(x / 0.85f, -1, 1) + 1) / 2 * Screen.width;

    public string Next(bool returns)
    {
        GameController game = GameController.instance;
        if (game == null || GameState.state != GameState.State.inGame) return "wait 0.1";
        if (game.player_order && BallController.Is_MoveUpDown)
        {
            if (UIController.instance.flagShowWarning) return "wait 0.1";
            if (!down) return "tap 640 360";
            down = false;
            return "lift";
        }
        if (!returns) return "wait 0.05";
        float x = game.pingpong.position.x;
        string command = (down ? "move " : "touch ") + ScreenX(x + Math.Sign(x) * 0.12f) + " 360";
        down = true;
        return command;
    }

    public static IEnumerable<string> Play(bool returns, Func<bool> done)
    {
        var bot = new Bot();
        while (!done()) yield return bot.Next(returns);
    }
}
