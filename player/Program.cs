using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Registers the game's two scenes, loads the first one, and
/// plays typed commands the way a player taps the game.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line.Trim());
        }
        return 0;
    }

    /// <summary>
    /// Runs one typed command: tap, back, click NAME, wait SECONDS, look or quit.
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
                Engine.Tap();
                Engine.Frame();
                break;
            case "back":
                Engine.Back();
                Engine.Frame();
                break;
            case "click":
                Click(arg);
                break;
            case "wait":
                float seconds;
                if (float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                    Engine.Run(seconds);
                else
                    Console.WriteLine("wait needs seconds, e.g. wait 2.5");
                break;
            case "look":
                Look();
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("Commands: tap, back, click NAME, wait SECONDS, look, quit");
                break;
        }
    }

    /// <summary>
    /// Taps the active, interactable button on the object named name, then lets a frame run.
    /// </summary>
    static void Click(string name)
    {
        Button button = FindButton(Canvas(), name);
        if (button == null)
        {
            Console.WriteLine("No active button " + name);
            return;
        }
        try
        {
            button.onClick.Invoke();
        }
        catch (Exception e)
        {
            Debug.Log("Exception: " + e);
        }
        Engine.Frame();
    }

    static Transform Canvas()
    {
        GameObject canvas = GameObject.Find("Canvas");
        return canvas != null ? canvas.transform : null;
    }

    static Button FindButton(Transform parent, string name)
    {
        if (parent == null || !parent.gameObject.activeInHierarchy)
            return null;
        Button button = parent.GetComponent<Button>();
        if (parent.name == name && button != null && button.interactable)
            return button;
        foreach (Transform child in parent)
        {
            button = FindButton(child, name);
            if (button != null)
                return button;
        }
        return null;
    }

    /// <summary>
    /// Prints the screen: each active object under Canvas with a Text or a Button, by its path.
    /// </summary>
    static void Look()
    {
        Transform canvas = Canvas();
        if (canvas == null)
            return;
        foreach (Transform child in canvas)
            Print(child, child.name);
    }

    static void Print(Transform t, string path)
    {
        if (!t.gameObject.activeSelf)
            return;
        Text text = t.GetComponent<Text>();
        Button button = t.GetComponent<Button>();
        bool shown = text != null && text.enabled;
        if (shown || button != null)
        {
            string line = path;
            if (button != null)
                line += button.interactable ? " [button]" : " [button] (disabled)";
            if (shown)
                line += ": " + text.text.Replace("\n", " / ");
            Console.WriteLine(line);
        }
        foreach (Transform child in t)
            Print(child, path + "/" + child.name);
    }
}
