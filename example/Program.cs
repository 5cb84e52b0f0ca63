using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the main scene, then takes taps from standard input, one a line: "Component.Method", with
/// an optional text argument after a space; a tap on an object whose button is locked does nothing.
/// After each tap it runs two seconds of frames and prints the log and what the screen shows.
/// PlayerPrefs are kept in the file named by --prefs.
/// </summary>
public static class Program
{
    private const float SECONDS_PER_TAP = 2f;

    public static void Main(string[] args)
    {
        int prefsArg = Array.IndexOf(args, "--prefs");
        EngineHost.Reset(prefsArg >= 0 ? args[prefsArg + 1] : "game.prefs.json");
        GameScene.Build().Play();
        int printed = 0;
        Show(1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Tap(line.Trim());
            Show(SECONDS_PER_TAP);
        }
        EngineHost.Quit();

        void Show(float seconds)
        {
            EngineHost.RunSeconds(seconds);
            foreach (string entry in EngineHost.Log.Skip(printed))
            {
                Console.WriteLine("log: " + entry);
            }
            printed = EngineHost.Log.Count;
            foreach (string entry in GameScene.Screen())
            {
                Console.WriteLine("screen: " + entry);
            }
        }
    }

    private static void Tap(string line)
    {
        int space = line.IndexOf(' ');
        string target = space < 0 ? line : line.Substring(0, space);
        string[] parts = target.Split('.');
        Component component = parts.Length != 2 ? null : UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == parts[0]);
        MethodInfo method = component?.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
        if (method == null)
        {
            Console.WriteLine("no " + target + " on the screen");
            return;
        }
        UnityEngine.UI.Button button = component.GetComponent<UnityEngine.UI.Button>();
        if (button != null && !button.interactable)
        {
            Console.WriteLine(target + " is locked");
            return;
        }
        try
        {
            method.Invoke(component, space < 0 ? new object[0] : new object[] { line.Substring(space + 1) });
        }
        catch (Exception e)
        {
            Console.WriteLine("tap failed: " + (e.InnerException ?? e).Message);
        }
    }
}
