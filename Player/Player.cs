// The start of the game outside Unity. It does the engine's part and no more: it builds each scene
// (Scenes), sends Awake and Start, and plays one frame of 1/60 s after each command it reads from
// standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Load(0);
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                if (!Do(line)) return;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }

    // Builds the scene as Unity loads it: its objects and fields, then Awake, then Start
    public static void Load(int buildIndex)
    {
        SceneManager.NewScene(buildIndex);
        Scenes.Build(buildIndex);
        Broadcast("Awake");
        Broadcast("Start");
    }

    // A scene that was asked for loads first, then every active object updates
    public static void Frame()
    {
        while (SceneManager.pending is int buildIndex) Load(buildIndex);
        Time.deltaTime = 1f / 60;
        Broadcast("Update");
        Input.held.Clear();
    }

    // Runs one command and plays a frame; false once the game quits
    public static bool Do(string command)
    {
        string[] words = command.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        int last = rest.LastIndexOf(' ');
        switch (words[0])
        {
            case "click": Click(rest); break;
            case "call": Call(rest); break;
            case "choose": Named(rest.Substring(0, last)).GetComponent<Dropdown>().value = int.Parse(rest.Substring(last + 1)); break;
            case "type": Named(rest.Split(' ')[0]).GetComponent<InputField>().text = rest.Substring(rest.IndexOf(' ') + 1); break;
            case "key": Input.held.Add(Enum.Parse<KeyCode>(rest)); break;
            case "wait":
                for (int i = (int)(float.Parse(rest, CultureInfo.InvariantCulture) * 60); i > 1; i--) Frame();
                break;
            case "pause": Broadcast("OnApplicationPause", true); break;
            case "resume": Broadcast("OnApplicationPause", false); break;
            case "quit": Broadcast("OnApplicationQuit"); return false;
            case "show": Show(); break;
            default: throw new ArgumentException("unknown command " + words[0]);
        }
        Frame();
        return true;
    }

    // The newest active object named so, or showing that text, that takes a click itself or through a parent
    static void Click(string name)
    {
        List<GameObject> found = Active().Where(o => o.name == name).ToList();
        if (found.Count == 0) found = Active().Where(o => o.GetComponent<Text>()?.text == name).ToList();
        foreach (GameObject gameObject in found.OrderByDescending(o => o.id))
            for (Transform t = gameObject.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Button>() is Button button)
                {
                    button.onClick.Invoke();
                    return;
                }
                if (t.GetComponent<IPointerDownHandler>() is IPointerDownHandler handler)
                {
                    handler.OnPointerDown(new PointerEventData());
                    return;
                }
            }
        throw new ArgumentException("nothing to click: " + name);
    }

    // What a scene button does: Component.Method with one string, number or true/false argument
    static void Call(string text)
    {
        string[] words = text.Split(' ', 2);
        string[] target = words[0].Split('.');
        Type type = typeof(User).Assembly.GetType(target[0]);
        Component component = All().Select(o => o.GetComponent(type)).First(c => c != null);
        object[] args = null;
        if (words.Length > 1)
        {
            string value = words[1];
            args = new[] { bool.TryParse(value, out bool b) ? b : int.TryParse(value, out int i) ? i
                : float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)value };
        }
        List<MethodInfo> methods = type.GetMethods().Where(m => m.Name == target[1] && m.GetParameters().Length == (args?.Length ?? 0)).ToList();
        MethodInfo method = methods.FirstOrDefault(m => args == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0]));
        if (method == null)
        {
            // A text that reads as a number, for a method that takes a string
            method = methods.First();
            args = new object[] { words[1] };
        }
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    // Every active Text as path: text, then each AudioSource's clip and volume
    static void Show()
    {
        foreach (GameObject gameObject in Active())
            if (gameObject.GetComponent<Text>() is Text text) Console.WriteLine(Path(gameObject.transform) + ": " + text.text);
        foreach (GameObject gameObject in Active())
            if (gameObject.GetComponent<AudioSource>() is AudioSource source)
                Console.WriteLine(Path(gameObject.transform) + ": " + (source.clip == null ? "no clip" : source.clip.name) + " " + source.volume);
    }

    static void Broadcast(string message, object value = null)
    {
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) root.BroadcastMessage(message, value);
    }

    static IEnumerable<GameObject> Tree(Transform t) => new[] { t.gameObject }.Concat(t.Cast<Transform>().SelectMany(Tree));
    static IEnumerable<GameObject> All() => SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => Tree(r.transform));
    static IEnumerable<GameObject> Active() => All().Where(o => o.activeInHierarchy);
    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

    static GameObject Named(string name) =>
        Active().Where(o => o.name == name).OrderBy(o => o.id).LastOrDefault() ?? throw new ArgumentException("no active object " + name);
}
