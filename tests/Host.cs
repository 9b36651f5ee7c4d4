using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the host program as the README says: a scene, a prefs file, a seed and typed commands.
static class Host
{
    /// <summary>
    /// Each stroke is a `draw` command of x,y points; V runs from upper left down to the bottom and
    /// back up.
    /// </summary>
    public const string V = "draw -2,2 0,-2 2,2", Z = "draw -2,2 2,1.6 -2,-2 2,-2.4", I = "draw 0,2 0,-2", Minus = "draw -2,0 2,0";
    public static readonly string[] ToMap = { "click Main_Manager Buttons PlayClassic", "wait 0.5" };
    public static string Prefs;
    /// <summary>
    /// Play resets these shared statics, so tests must not run in parallel, which the assembly
    /// attribute above turns off.
    /// </summary>
    static readonly FieldInfo[] Globals = typeof(GlobalData).GetFields(BindingFlags.Static | BindingFlags.Public);
    static readonly object[] Defaults = Globals.Select(f => Copy(f.GetValue(null))).ToArray();

    /// <summary>
    /// Arrays are cloned so that a run writing into one leaves the snapshot untouched; the clone is
    /// shallow.
    /// </summary>
    static object Copy(object value) => value is Array array ? array.Clone() : value;

    // Clears a wave of one-sign enemies: one stroke of each sign, then the wait for the next wave.
    public static readonly string[] Wave = { V, "wait 0.5", Z, "wait 0.5", Minus, "wait 0.5", I, "wait 1.5" };

    public static string[] Repeat(int times, string[] commands) => Enumerable.Repeat(commands, times).SelectMany(c => c).ToArray();

    /// <summary>
    /// The level is chosen first, then LoadLevel 88 starts it.
    /// </summary>
    public static string[] ToLevel(int level, params string[] then) =>
        ToMap.Concat(new[] { "click DoorManager LoadLevel " + level, "click DoorManager LoadLevel 88", "wait 0.5" }).Concat(then).ToArray();

    // scene: its name, and other options if any; prefs: "key=value key=value". The game's statics start anew.
    public static string Play(string scene, string prefs, params string[] commands)
    {
        // Each run gets a fresh copy of the snapshot, so GlobalData read after Play holds only
        // that run's state.
        for (int i = 0; i < Globals.Length; i++) Globals[i].SetValue(null, Copy(Defaults[i]));
        string file = Path.GetTempFileName();
        // One key=value per line, so a value cannot hold a space.
        File.WriteAllText(file, prefs.Replace(' ', '\n'));
        var output = new StringWriter();
        // Seed 1 unless the scene string brings its own; the whole line is split on spaces.
        string args = "--scene " + scene + (scene.Contains("--seed") ? "" : " --seed 1") + " --prefs " + file;
        Program.Run(args.Split(' '), new StringReader(string.Join("\n", commands)), output);
        Prefs = "\n" + File.ReadAllText(file);
        File.Delete(file);
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    /// <summary>
    /// Matching on the key plus "=" keeps Level from reading Level3=; null when the key was never
    /// written.
    /// </summary>
    public static string Pref(string key) => Prefs.Split('\n').Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();

    // What a `show` printed: the last one, or the one at that index.
    public static string Show(string output, int index = -1)
    {
        string[] shows = output.Split("== ").Skip(1).ToArray();
        return shows[index < 0 ? shows.Length + index : index];
    }

    // The line of the named object in a show, null when it is not shown.
    public static string Shown(string show, string name) =>
        show.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith(name + " ("));

    // The scene that the run loaded last.
    public static string LastScene(string output) => output.Split("Scene loaded: ").Last().Split('\n')[0].Trim();

    /// <summary>
    /// Counts occurrences, so "image=ImageSign" also counts every "image=ImageSign0".
    /// </summary>
    public static int Count(string text, string part) => text.Split(part).Length - 1;
}
