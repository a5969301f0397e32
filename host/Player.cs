/*
 * Drives the game from typed lines. Start resets the engine with the settings file and seed,
 * registers and loads the title level and runs its first frame. Execute then turns each line into
 * frames of waiting, a key held for one frame, a button tap, a toggle flip or a direct call of a
 * public method. Taps, flips and calls go through Act, which prints a lookup failure or else runs
 * a frame. Show prints the live object tree as indented text of what each object displays.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>The player's part: loads the first level, steps frames and turns typed commands into input.</summary>
public static class Player
{
    public static void Start(string prefsPath, int seed)
    {
        Engine.Reset(prefsPath, seed);
        Levels.Register();
        Engine.LoadLevel("GameStart");
        Engine.Frame();
    }

    public static bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Execute(string line)
    {
        // Splitting into at most two parts keeps spaces inside the argument: "click Start Game"
        // gives the command "click" and the caption "Start Game".
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "": return "";
            case "show": return Show();
            case "wait":
                // Run rounds to whole 1/30 s frames: "wait 1" runs 30 frames and "wait 0.01" runs
                // none.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "key":
                // The key name is matched case-insensitively and stays held for exactly one frame.
                Engine.HeldKey = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
                Engine.Frame();
                Engine.HeldKey = KeyCode.None;
                return "";
            case "click": return Act(Click(arg));
            case "toggle": return Act(Toggle(arg));
            case "call": return Act(Call(arg));
            default: return "unknown command: " + parts[0] + "\n";
        }
    }

    static string Act(string error)
    {
        if (error != null) return error + "\n";
        string level = Engine.LoadedLevel;
        Engine.Frame();
        // A newly loaded level gets its first frame before the next input, as on screen.
        if (Engine.LoadedLevel != level) Engine.Frame();
        return "";
    }

    static string Click(string caption)
    {
        // The candidates are active listeners whose object or active descendants show the caption
        // as label text or sprite name, and the one under the deepest panel wins. A caption on a
        // depth-0 page and on a depth-5 popup taps the popup's button, and on a tie the stable
        // OrderBy leaves the last in FindAll order.
        UIEventListener button = Engine.FindAll<UIEventListener>()
            .Where(l => l.gameObject.activeInHierarchy && Captions(l.gameObject).Contains(caption))
            .OrderBy(l => Depth(l.gameObject)).LastOrDefault();
        if (button == null) return "no button " + caption;
        try
        {
            // A handler exception is logged and the command still counts as done, so Act still
            // runs the frame.
            button.Tap();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogException(e);
        }
        return null;
    }

    static IEnumerable<string> Captions(GameObject go)
    {
        if (!go.activeInHierarchy) yield break;
        foreach (UILabel label in go.GetComponents<UILabel>())
            if (label.enabled) yield return label.text;
        foreach (UISprite sprite in go.GetComponents<UISprite>())
            if (sprite.enabled) yield return sprite.spriteName;
        foreach (GameObject child in Engine.Children(go))
            foreach (string c in Captions(child)) yield return c;
    }

    static int Depth(GameObject go)
    {
        // The depth comes from the nearest object up the parent chain that has a UIPanel, using
        // that object's first panel; with none, it is 0.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            foreach (UIPanel panel in t.gameObject.GetComponents<UIPanel>()) return panel.depth;
        }
        return 0;
    }

    static string Toggle(string name)
    {
        UIToggle toggle = Engine.FindAll<UIToggle>().FirstOrDefault(t => t.gameObject.activeInHierarchy && t.name == name);
        if (toggle == null) return "no toggle " + name;
        toggle.value = !toggle.value;
        return null;
    }

    static string Call(string target)
    {
        int dot = target.LastIndexOf('.');
        // For "A.B.c" the type is "A.B", looked up in the assembly that holds Main, and the method
        // is "c"; a target without a dot fails at once.
        Type type = dot < 0 ? null : typeof(Main).Assembly.GetType(target.Substring(0, dot));
        if (type == null) return "no script " + target;
        // Sorting on activeInHierarchy puts active instances after inactive ones, so LastOrDefault
        // prefers a live instance and falls back to an inactive one.
        Component script = Engine.FindAll<Component>().Where(type.IsInstanceOfType)
            .OrderBy(c => c.gameObject.activeInHierarchy).LastOrDefault();
        MethodInfo method = type.GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance);
        if (script == null || method == null) return "no live " + target;
        // Every parameter gets its type's default: 0, false or a zeroed struct for value types,
        // and null otherwise.
        object[] args = method.GetParameters().Select(p => p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
        try
        {
            method.Invoke(script, args);
        }
        catch (TargetInvocationException e)
        {
            UnityEngine.Debug.LogException(e.InnerException);
        }
        return null;
    }

    /// <summary>The screen as text: what each active object shows, indented under its parent.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in Engine.Roots) Render(root, 0, sb);
        return sb.ToString();
    }

    static bool Render(GameObject go, int indent, StringBuilder sb)
    {
        // Children are rendered into their own builder first, so an object whose subtree shows
        // nothing is dropped, while a written parent still comes before its children.
        if (!go.activeInHierarchy) return false;
        StringBuilder inner = new StringBuilder();
        bool any = false;
        foreach (GameObject child in Engine.Children(go)) any |= Render(child, indent + 1, inner);
        List<string> parts = new List<string>();
        foreach (Component c in go.GetComponents<Component>()) Describe(c, parts);
        if (parts.Count == 0 && !any) return false;
        sb.Append(new string(' ', indent * 2)).Append(go.name);
        if (parts.Count > 0) sb.Append(": ").Append(string.Join("; ", parts));
        sb.Append('\n').Append(inner);
        return true;
    }

    static void Describe(Component c, List<string> parts)
    {
        if (c is Behaviour b && !b.enabled) return;
        // The alpha suffix appears only below 1: an alpha of 0.5 gives " (alpha 0.5)".
        string alpha = c is UIWidget w && w.alpha < 1 ? " (alpha " + Number(w.alpha) + ")" : "";
        if (c is UILabel label && label.text != "") parts.Add("label \"" + label.text + "\"" + alpha);
        else if (c is UISprite sprite && sprite.spriteName != "") parts.Add("sprite " + sprite.spriteName + alpha);
        else if (c is UITexture texture && texture.mainTexture) parts.Add("texture " + texture.mainTexture.name + alpha);
        else if (c is UIProgressBar bar) parts.Add("slider " + Number(bar.value));
        else if (c is UIToggle toggle) parts.Add("toggle " + (toggle.value ? "on" : "off"));
        else if (c is AudioSource sound && sound.isPlaying) parts.Add("sound playing, volume " + Number(sound.volume));
        else if (c is ParticleSystem) parts.Add("particles");
    }

    /// <summary>
    /// This prints at most two decimals in the invariant culture: 0.333 gives "0.33" and 1 gives
    /// "1".
    /// </summary>
    static string Number(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
}
