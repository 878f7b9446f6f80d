/*
 * Turns each typed line into one action on the running game and prints a line only when the action
 * cannot be done. Before any command runs, Engine.StartNew calls Start on behaviours that were
 * switched on since the last frame, so scripts are ready before they are clicked or shot. Only
 * wait advances time, by running whole Engine frames, and a key press is read in the next of those
 * frames. The other commands change or call components directly, finding objects by name among
 * active ones only. Each handler returns null on success or a problem text, which Run prints.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands that stand in for a player's taps and the engine's frames: wait, click, key,
/// toggle, drag, shoot and show. Unknown commands and names print one line and the run goes on.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        // RemoveEmptyEntries lets runs of spaces separate words, so a blank or all-space line
        // returns here before any Start is run.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A tap comes in a frame, after the Start of what the last frame showed.
        Engine.StartNew();
        // A command whose word count or number does not fit its guard falls to the last arm, so
        // "wait x" prints "unknown command: wait x". Key names are parsed case-sensitively:
        // "Space" works and "space" does not.
        string problem = words[0] switch
        {
            "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) => Wait(seconds),
            "click" when words.Length >= 3 => Click(words[1], words[2], words.Length > 3 ? words[3] : null),
            "key" when words.Length == 2 => Enum.TryParse(words[1], out KeyCode key) ? Press(key) : "unknown key: " + words[1],
            "toggle" when words.Length == 2 => With<Toggle>(words[1], t => t.isOn = !t.isOn),
            "drag" when words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx) =>
                With<Transform>(words[1], t => t.localPosition += new Vector3(dx, 0, 0)),
            "shoot" when words.Length >= 2 => Shoot(words[1], words.Length > 2 && words[2] == "head"),
            "show" => Show(),
            _ => "unknown command: " + line,
        };
        if (problem != null) Console.WriteLine(problem);
    }

    static string Wait(float seconds)
    {
        // Seconds are rounded to whole frames of 1/60 s: "wait 0.5" runs 30 frames, while "wait
        // 0.005" runs none. A quit during the wait ends it early.
        for (int frames = (int)Math.Round(seconds / Engine.FrameTime); frames > 0 && !Engine.Quit; frames--) Engine.Frame();
        return null;
    }

    static string Press(KeyCode key)
    {
        // The press is only queued and reads as down during the next Engine.Frame, so a wait has
        // to follow before any script sees it.
        Engine.PressKey(key);
        return null;
    }

    /// <summary>
    /// Several objects with the same name may exist. Only active ones count, and the first in
    /// hierarchy order wins.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    static string With<T>(string name, Action<T> act)
    {
        GameObject g = Find(name);
        // The pattern test covers both a missing object and an object without a T, which get the
        // same message.
        if (g == null || g.GetComponent<T>() is not T c) return "no active " + typeof(T).Name + " named " + name;
        act(c);
        return null;
    }

    /// <summary>Calls a public method of the active component of that type, as a button's OnClick does.</summary>
    static string Click(string typeName, string methodName, string arg)
    {
        // Only enabled behaviours on active objects are searched. They are matched by short type
        // name, and the first in hierarchy order is used.
        Behaviour target = Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Behaviour>())
            .FirstOrDefault(c => c.GetType().Name == typeName && c.enabled);
        if (target == null) return "no active " + typeName;
        // The first choice is a method whose parameter count fits whether an argument was given.
        // Failing that, a one-parameter method with a default value is used, so "click Shop Buy"
        // can call Buy(int n = 1).
        MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1))
            ?? target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 1 && m.GetParameters()[0].HasDefaultValue);
        if (method == null) return "no method " + typeName + "." + methodName;
        // Without an argument each parameter gets its default value. Otherwise the text is
        // converted with the invariant culture, so "2.5" becomes 2.5f, and text that cannot be
        // converted throws out of Run.
        object[] args = method.GetParameters().Select(p => arg == null ? p.DefaultValue : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, args);
        return null;
    }

    /// <summary>Stands in for the sniper kit's bullet: OnHit goes to the object, then a head shot if asked.</summary>
    static string Shoot(string name, bool head)
    {
        GameObject g = Find(name);
        if (g == null) return "no active object named " + name;
        // The hit lands at the object's own position, and its collider is null when the object has
        // none.
        var hit = new RaycastHit { point = g.transform.position, collider = g.GetComponent<Collider>() };
        foreach (Component c in g.GetComponents<Component>())
            c.GetType().GetMethod("OnHit", new[] { typeof(RaycastHit) })?.Invoke(c, new object[] { hit });
        // The head shot goes through Click, so it needs an active, enabled GameManager, and a
        // problem there is not printed.
        if (head) Click(nameof(GameManager), nameof(GameManager.HeadShotFunc), null);
        return null;
    }

    static string Show()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        foreach (GameObject g in Engine.Objects().Where(g => g.activeInHierarchy))
        {
            // Each component adds at most one detail, from the first matching arm. A Transform is
            // shown only when its x scale, rounded to two places, is not 1.
            string details = string.Concat(g.GetComponents<Component>().Select(c => c switch
            {
                Text t => $" text \"{t.text.Replace("\n", "\\n")}\"",
                Slider s => " value " + s.value.ToString("0.###", CultureInfo.InvariantCulture),
                Toggle t => " isOn " + t.isOn,
                Image i => " sprite " + i.sprite?.name,
                AudioSource a => " audio " + (a.enabled ? "on" : "off"),
                Gun gun => " zoom " + (gun.zoomed ? "in" : "out"),
                Transform tr when tr.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) is string n && n != "1" => " scale " + n,
                Animator an => " state " + an.state,
                _ => "",
            }));
            Console.WriteLine("  " + g.name + details);
        }
        // Saved values follow in the order that PlayerPrefs.All gives them.
        Console.WriteLine("timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + ", AudioListener.pause " + AudioListener.pause);
        foreach (var pref in PlayerPrefs.All)
            Console.WriteLine("  " + pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
        return null;
    }
}
