using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns commands into what Unity would hand the scripts: button presses, touches and time.
/// </summary>
public class Driver
{
    /// <summary>
    /// Frames that a drag takes between touching the item and reaching the target.
    /// </summary>
    const int DragFrames = 12;

    /// <summary>
    /// Starts the game afresh, as a new process would, and loads Main_Menue.
    /// </summary>
    public Driver()
    {
        Engine.Reset();
        SoundManager.instance = null;
        EventManager.instance = null;
        BricksAdMob.instance = null;
        SelectionScene.selectedCake = 0;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main_Menue");
        Engine.Step();
    }

    /// <summary>
    /// Runs one command line; a wrong command, object or button prints one line saying so.
    /// </summary>
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "click":
                    string[] args = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                    Click(args.Length > 0 ? args[0] : "", args.Length > 1 ? args[1] : null);
                    break;
                case "tap":
                    Tap(rest);
                    break;
                case "drag":
                    string[] names = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                    if (names.Length < 2)
                    {
                        throw new ArgumentException("drag takes an object and a target");
                    }
                    Drag(names[0], names[1].Trim());
                    break;
                case "wait":
                    Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.WriteLine(Show(rest));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0] + " (click, tap, drag, wait, show)");
                    break;
            }
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
        }
        catch (FormatException)
        {
            Console.WriteLine("wait takes a number of seconds");
        }
    }

    /// <summary>
    /// Presses a button: the current scene script's public method, with the string argument
    /// where it takes one. Then runs a frame.
    /// </summary>
    public void Click(string name, string arg = null)
    {
        MonoBehaviour script = Scenes.Current;
        MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null)
        {
            throw new ArgumentException("no button " + name + " in " + Engine.SceneName);
        }
        int count = method.GetParameters().Length;
        if (count == 1 && arg == null)
        {
            throw new ArgumentException(name + " takes an argument");
        }
        method.Invoke(script, count == 1 ? new object[] { arg } : null);
        Engine.Step();
    }

    /// <summary>
    /// A touch down on the object in one frame and up in the next.
    /// </summary>
    public void Tap(string name)
    {
        Vector3 at = Find(name).transform.position;
        Touch(TouchPhase.Began, at);
        Touch(TouchPhase.Ended, at);
    }

    /// <summary>
    /// A touch down on the object, the finger moved until the point the scripts drag (0.6 above
    /// the finger) is on the target, then lifted.
    /// </summary>
    public void Drag(string name, string target)
    {
        Vector3 from = Find(name).transform.position;
        Vector3 to = Find(target).transform.position - new Vector3(0f, 0.6f, 0f);
        Touch(TouchPhase.Began, from);
        for (int i = 1; i <= DragFrames; i++)
        {
            Touch(TouchPhase.Moved, from + (to - from) * ((float)i / DragFrames));
        }
        Touch(TouchPhase.Ended, to);
    }

    public void Wait(float seconds)
    {
        Engine.Run(seconds);
    }

    /// <summary>
    /// The object's state in one line.
    /// </summary>
    public string Show(string name)
    {
        GameObject g = Find(name);
        Transform t = g.transform;
        string line = $"{name}: active {g.activeInHierarchy}, position {t.position}, scale {t.localScale}, rotation {t.localEulerAngles}";
        SpriteRenderer r = g.GetComponent<SpriteRenderer>();
        if (r != null)
        {
            line += $", layer {r.sortingLayerName} {r.sortingOrder}, alpha {r.color.a:0.00}, sprite {r.sprite?.name}";
        }
        UnityEngine.UI.Text text = g.GetComponent<UnityEngine.UI.Text>();
        if (text != null)
        {
            line += ", text " + text.text;
        }
        return line;
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no object " + name + " in " + Engine.SceneName);
    }

    static void Touch(TouchPhase phase, Vector3 world)
    {
        Input.SetTouch(phase, Camera.main.WorldToScreenPoint(world));
        Engine.Step();
    }
}
