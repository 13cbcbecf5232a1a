using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one set of statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Harness
{
    /// <summary>A new start on an empty prefs file, English, on the desktop platform.</summary>
    public static string NewStart(string lang = "en_US.UTF-8", string platform = null)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Environment.SetEnvironmentVariable("UNITY_PREFS", prefs);
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        Environment.SetEnvironmentVariable("UNITY_SCREEN", null);
        Environment.SetEnvironmentVariable("LANG", lang);
        Engine.Reset();
        return prefs;
    }
}
