// The Player's host: does the engine's part for one script, as a scene would. It creates the script
// and what its inspector fields name, sends Start and Update, presses buttons and shows the fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Only public instance fields declared on the script's own type count as inspector fields;
    /// inherited and non-public fields are neither filled nor reported.
    /// </summary>
    const BindingFlags InspectorFields = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    public static string Run(params string[] args)
    {
        // Makes the scripts' float.Parse, Convert.ToString and "#,#" formats use a dot for
        // decimals and a comma for thousands on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.loadedScene = null;
        var scripts = new List<MonoBehaviour>();
        // args[0] names the script type and its GameObject. Of the rest, field.member=value
        // settings are applied before Start so Start sees them, and the others are button methods
        // pressed in order.
        MonoBehaviour script = Create(args[0], args[0], scripts);
        foreach (string arg in args.Skip(1).Where(a => a.Contains('='))) Apply(script, arg);
        foreach (MonoBehaviour s in scripts) s.SendMessage("Start");
        MonoBehaviour.RunCoroutines();
        Frame(scripts);
        Frame(scripts);
        foreach (string button in args.Skip(1).Where(a => !a.Contains('=')))
        {
            // GetMethod with Type.EmptyTypes finds only public parameterless methods, so a
            // misspelled or parameterised button fails here instead of being sent.
            if (script.GetType().GetMethod(button, Type.EmptyTypes) == null) throw new ArgumentException("no button " + button);
            script.SendMessage(button);
            Frame(scripts);
        }
        return Report(script);
    }

    // Creates the script on a new GameObject, and a new object for each inspector field that names one.
    public static MonoBehaviour Create(string typeName, string objectName, List<MonoBehaviour> scripts)
    {
        // The name is looked up in the assembly that holds signUp, so it must be the full type
        // name; a class with no namespace is found by its plain name.
        Type type = typeof(signUp).Assembly.GetType(typeName) ?? throw new ArgumentException("no script " + typeName);
        var script = (MonoBehaviour)new GameObject(objectName).AddComponent(type);
        scripts.Add(script);
        foreach (FieldInfo field in type.GetFields(InspectorFields))
        {
            Type t = field.FieldType;
            // Fields of other types, such as numbers and strings, keep their defaults.
            // MonoBehaviour fields are tested before the general Component case so that nested
            // scripts are built by Create and also receive Start and Update.
            if (t == typeof(GameObject)) field.SetValue(script, new GameObject(field.Name));
            else if (t == typeof(Sprite)) field.SetValue(script, new Sprite { name = field.Name });
            else if (t == typeof(RectTransform)) field.SetValue(script, new GameObject(field.Name).transform);
            else if (t.IsSubclassOf(typeof(MonoBehaviour))) field.SetValue(script, Create(t.Name, field.Name, scripts));
            else if (t.IsSubclassOf(typeof(Component))) field.SetValue(script, new GameObject(field.Name).AddComponent(t));
        }
        return script;
    }

    public static void Frame(List<MonoBehaviour> scripts)
    {
        foreach (MonoBehaviour s in scripts) s.SendMessage("Update");
        MonoBehaviour.RunCoroutines();
    }

    // field.member=value: what the scene would hold, e.g. usernameInput.text=alice
    static void Apply(MonoBehaviour script, string arg)
    {
        // Example: usernameInput.text=alice reads the usernameInput field, then sets its text
        // member to alice. A path without a dot throws IndexOutOfRangeException, and anything
        // after a second dot is ignored.
        string path = arg.Substring(0, arg.IndexOf('='));
        string[] names = path.Split('.');
        object target = script.GetType().GetField(names[0])?.GetValue(script) ?? throw new ArgumentException("no field " + names[0]);
        FieldInfo member = target.GetType().GetField(names[1]) ?? throw new ArgumentException("no member " + path);
        // Convert.ChangeType converts the text to the member's type with the invariant culture, so
        // 2.5 works for a float; the member must be a public field, since GetField does not find
        // properties.
        member.SetValue(target, Convert.ChangeType(arg.Substring(path.Length + 1), member.FieldType, CultureInfo.InvariantCulture));
    }

    static string Report(MonoBehaviour script)
    {
        var lines = new List<string>();
        if (SceneManager.loadedScene != null) lines.Add("scene: " + SceneManager.loadedScene);
        string moved = Moved(script);
        if (moved != "") lines.Add("transform:" + moved);
        foreach (FieldInfo field in script.GetType().GetFields(InspectorFields))
            lines.Add(field.Name + ": " + Describe(field.GetValue(script)));
        return string.Join("\n", lines) + "\n";
    }

    // What a player would see of a field.
    static string Describe(object value) => value switch
    {
        Text t => Quote(t.text) + (t.color.Equals(default(Color)) ? "" : " color " + t.color),
        InputField i => Quote(i.text),
        Slider s => $"value {s.value} max {s.maxValue}",
        Image i => $"sprite {i.sprite?.name ?? "none"} active {i.gameObject.activeSelf}",
        Button b => $"interactable {b.interactable}",
        SpriteRenderer r => $"enabled {r.enabled}",
        GameObject g => $"active {g.activeSelf}",
        RectTransform r => $"sizeDelta {r.sizeDelta}",
        Camera c => $"orthographicSize {c.orthographicSize}",
        UnityEngine.Object o => o.name,
        _ => Convert.ToString(value, CultureInfo.InvariantCulture),
    } + Moved(value);

    /// <summary>
    /// Newlines are escaped so each field stays on one report line.
    /// </summary>
    static string Quote(string text) => "\"" + text.Replace("\n", "\\n") + "\"";

    static string Moved(object value)
    {
        // Works for both components and GameObjects; any other value, such as a number, adds
        // nothing.
        Transform transform = (value as Component)?.transform ?? (value as GameObject)?.transform;
        if (transform == null) return "";
        // Only a position away from the origin or a scale other than one is shown, so an untouched
        // object adds nothing.
        return (transform.position.Equals(default(Vector3)) ? "" : " position " + transform.position) +
            (transform.localScale.Equals(new Vector3(1, 1, 1)) ? "" : " scale " + transform.localScale);
    }
}
