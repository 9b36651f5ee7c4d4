// The host program: does the Unity player's part. It builds the scenes (Scenes.cs), runs the frame loop of the
// engine stand-in and plays the commands it reads, one a line, printing the game's log lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game without a screen from a text script. Run clears the engine, reads option pairs and
/// opens the prefs. It then registers the scenes, loads the first one, and passes each line that is
/// not blank and not a # comment to Play. Play turns one command into input state plus one or more
/// Engine.Step calls, so every command moves simulated time forward. Click imitates a button by
/// calling a public method through reflection. Show prints the active object tree, with the state
/// each component kind exposes.
/// </summary>
public static class Program
{
    public static int Main(string[] args) => Run(args, Console.In, Console.Out);

    public static int Run(string[] args, TextReader input, TextWriter output)
    {
        // Engine state is static, so it is cleared before anything registers or loads, and Out is
        // set before any Debug.Log can write to it.
        Engine.Reset();
        Engine.Out = output;
        string scene = "MainMenu", prefs = null;
        // Options come as flag-value pairs, and the i + 1 bound skips a flag that has no value:
        // "--scene Game --seed" loads Game with no seed.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--scene": scene = args[i + 1]; break;
                case "--prefs": prefs = args[i + 1]; break;
                // A seed that is not an integer throws here, outside the catch of the command
                // loop.
                case "--seed": UnityEngine.Random.InitState(int.Parse(args[i + 1])); break;
                default: output.WriteLine("Unknown option: " + args[i]); return 2;
            }
        }
        // A null path keeps prefs in memory only, because PlayerPrefs saves only when a file is
        // set.
        PlayerPrefs.Open(prefs);
        // This must run before the name check, which reads Engine.scenes.
        Scenes.Register();
        if (!Engine.scenes.ContainsKey(scene))
        {
            output.WriteLine("Unknown scene: " + scene + " (" + string.Join(", ", Engine.scenes.Keys) + ")");
            return 2;
        }
        Engine.Load(scene);
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // Empty entries are dropped, so repeated spaces are harmless. Only the three listed
            // exception types become "Bad arguments"; any other exception leaves Run.
            try { Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), output); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException) { output.WriteLine("Bad arguments: " + line); }
        }
        return 0;
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Play(string[] words, TextWriter output)
    {
        switch (words[0])
        {
            case "wait" when words.Length == 2:
                // Seconds become frames at 60 per second, rounded: wait 0.5 gives 30 Steps, and
                // wait 0.001 or a negative value gives none.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0; i--) Engine.Step();
                break;
            case "click" when words.Length >= 3:
                Click(words[1], words[2], words.Length > 3 ? words[3] : null, output);
                break;
            case "draw" when words.Length >= 2:
                // Each word must be x,y. A word with no comma fails on p[1] with IndexOutOfRange,
                // and a non-number fails with FormatException; Run reports both as Bad arguments.
                Vector2[] points = words.Skip(1).Select(p => p.Split(',')).Select(p => new Vector2(Number(p[0]), Number(p[1]))).ToArray();
                // The press is seen in the frame of the first point, and each point gets a frame
                // of its own. One last frame then has held off and up on. down stays true until
                // Input.EndFrame clears it.
                Input.held = Input.down = true;
                foreach (Vector2 point in points)
                {
                    Input.mousePosition = point;
                    Engine.Step();
                }
                Input.held = false;
                Input.up = true;
                Engine.Step();
                break;
            case "key" when words.Length == 2:
                // The parse is case-sensitive, so "key D" works and "key d" is unknown.
                if (!Enum.TryParse(words[1], out KeyCode key)) { output.WriteLine("Unknown key: " + words[1]); return; }
                Input.key = key;
                Engine.Step();
                break;
            case "scroll" when words.Length == 2:
                ScrollManager scroll = UnityEngine.Object.FindObjectOfType<ScrollManager>();
                if (scroll == null) { output.WriteLine("Nothing to scroll in this scene"); return; }
                // Moves the scroll content up by the given amount, then runs one frame.
                scroll.ContentScroll.transform.position += new Vector3(0, Number(words[1]), 0);
                Engine.Step();
                break;
            case "show":
                output.WriteLine("== " + Engine.sceneName + " at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s ==");
                // Only root objects start a walk; Show recurses into their children and indents
                // them.
                foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null).ToList()) Show(go, 0, output);
                break;
            default:
                output.WriteLine("Unknown command: " + string.Join(" ", words));
                break;
        }
    }

    // What a UI button's OnClick does: the public method of the first active component of that type, or of the
    // object of that name (a button that opens a window calls its SetActive).
    static void Click(string targetName, string methodName, string argument, TextWriter output)
    {
        // A name that is not a type in GameManager's assembly is taken as a GameObject name. A
        // type matches only components on active objects, but a name also matches inactive
        // objects, so "click Shop_Window SetActive true" can open a closed window.
        Type type = typeof(GameManager).Assembly.GetType(targetName);
        object target = type == null
            ? Engine.objects.FirstOrDefault(g => g.name == targetName)
            : Engine.Active().SelectMany(g => g.components).FirstOrDefault(c => type.IsInstanceOfType(c));
        if (target == null) { output.WriteLine("No active " + targetName + " in this scene"); return; }
        // Overloads are told apart only by parameter count: none without an argument, one with it.
        // The first public instance method that matches is used.
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null) { output.WriteLine("No public method " + targetName + "." + methodName + (argument == null ? "()" : "(arg)")); return; }
        // The text is converted with the invariant culture, so "1.5" works for a float. A word
        // that cannot be converted throws an exception that Run reports.
        object[] values = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        // An exception thrown inside the game method goes to Engine.LogException instead of ending
        // the script, and the frame still steps.
        try { method.Invoke(target, values); }
        catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        Engine.Step();
    }

    static void Show(GameObject go, int depth, TextWriter output)
    {
        // An inactive object is left out together with its whole subtree.
        if (!go.activeSelf) return;
        var parts = new List<string> { new string(' ', depth * 2) + go.name + " " + (Vector2)go.transform.position };
        Quaternion q = go.transform.rotation;
        // Gives the z rotation in degrees. A 90° turn has w = z ≈ 0.707, so atan2(1, 0) gives 90
        // and prints as rot=90. Zero is left out.
        double angle = Math.Round(Math.Atan2(2 * (q.w * q.z + q.x * q.y), 1 - 2 * (q.y * q.y + q.z * q.z)) * 180 / Math.PI);
        if (angle != 0) parts.Add("rot=" + angle);
        // The first case that matches wins. Animator and AudioSource are Behaviours too, which is
        // why the catch-all case for disabled Behaviours comes last.
        foreach (Component c in go.components)
        {
            switch (c)
            {
                case RectTransform rect when rect.size != Vector2.zero: parts.Add("size=" + F(rect.size.x) + "x" + F(rect.size.y)); break;
                case Text text: parts.Add("text=\"" + text.text + "\""); break;
                case Slider slider: parts.Add("slider=" + F(slider.value) + "/" + F(slider.maxValue)); break;
                case Image image: parts.Add("image=" + Art(image.sprite) + Tint(image.color)); break;
                case SpriteRenderer sprite:
                    parts.Add(sprite.enabled ? "sprite=" + Art(sprite.sprite) + Tint(sprite.color) : "sprite hidden");
                    if (sprite.sortingOrder != 0) parts.Add("order=" + sprite.sortingOrder);
                    if (sprite.flipX) parts.Add("flipped");
                    break;
                case LineRenderer line: parts.Add("line=" + line.numPositions + " points " + line.startColor); break;
                case Button button: parts.Add("interactable=" + button.interactable); break;
                case Animator animator: parts.Add("anim=" + (animator.state ?? "none") + (animator.enabled ? "" : " (off)")); break;
                case AudioSource audio: parts.Add("audio=" + (audio.isPlaying ? "playing" : "stopped")); break;
                case Behaviour behaviour when !behaviour.enabled: parts.Add(c.GetType().Name + "=off"); break;
            }
        }
        output.WriteLine(string.Join(" ", parts));
        foreach (Transform child in go.transform.children.ToList()) Show(child.gameObject, depth + 1, output);
    }

    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    /// <summary>
    /// Only sprites made by Sprite.Create have a rect. Placeholder sprites print their name alone,
    /// e.g. Hat2.
    /// </summary>
    static string Art(Sprite s) => s == null ? "none" : s.rect.width > 0 ? s.name + "[" + F(s.rect.width) + "x" + F(s.rect.height) + "]" : s.name;
    /// <summary>
    /// Opaque white is the default tint and prints nothing.
    /// </summary>
    static string Tint(Color c) => c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : " color=" + c;
}
