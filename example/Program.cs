using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: loads MainScene, runs the frames and sends the typed button presses, one a
/// line: "METHOD [ARG]" (a public method of GameControllerScript), "mission N", "touch X S" and
/// "wait S". After each it prints the on-screen texts that changed.
/// </summary>
public static class Program
{
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    public static void Main()
    {
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadScene("MainScene");
        Engine.Frame();
        PrintTexts();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line);
            if (words[0] == "wait")
            {
                for (var left = Number(words, 1); left > 0; left -= 1)
                {
                    Engine.Run(Math.Min(left, 1));
                    PrintTexts();
                }
                continue;
            }
            try
            {
                if (words[0] == "mission")
                    PressMission((int)Number(words, 1));
                else if (words[0] == "touch")
                    Touch(Number(words, 1), Number(words, 2));
                else
                    Press(words);
            }
            catch (Exception e)
            {
                // As the engine does with a failing button handler: the error is written and play goes on.
                Console.Error.WriteLine(e.InnerException ?? e);
            }
            Engine.Frame();
            PrintTexts();
        }
    }

    static float Number(string[] words, int index)
    {
        return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0;
    }

    /// <summary>Calls a public method of GameControllerScript as a button's click calls it.</summary>
    static void Press(string[] words)
    {
        var game = GameObject.Find("GameControllerScripts").GetComponent<GameControllerScript>();
        var method = typeof(GameControllerScript).GetMethod(words[0]);
        if (method == null || method.DeclaringType != typeof(GameControllerScript))
        {
            Console.WriteLine("unknown command: " + words[0]);
            return;
        }
        var arguments = method.GetParameters().Select((p, i) => words.Length > i + 1
            ? Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)
            : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
        method.Invoke(game, arguments);
    }

    /// <summary>Presses the button of the Nth item (from 1) of the mission list on screen.</summary>
    static void PressMission(int number)
    {
        var list = GameObject.Find("MissionPanel/MissionList/Container");
        if (list == null || number < 1 || number > list.transform.childCount)
        {
            Console.WriteLine("no mission " + number + " on screen");
            return;
        }
        list.transform.GetChild(number - 1).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>Presses the touch pad, drags it x to the side, holds it seconds long and lets go.</summary>
    static void Touch(float x, float seconds)
    {
        var zone = GameObject.Find("MovementZone");
        if (zone == null)
        {
            Console.WriteLine("the touch pad is not on screen");
            return;
        }
        var pad = zone.GetComponent<SimpleTouchPad>();
        pad.OnPointerDown(new PointerEventData { position = Vector2.zero });
        pad.OnDrag(new PointerEventData { position = new Vector2(x, 0) });
        Engine.Run(seconds);
        pad.OnPointerUp(new PointerEventData { position = new Vector2(x, 0) });
    }

    /// <summary>Prints each text on screen that is new or changed since the last print, as "path: text".</summary>
    static void PrintTexts()
    {
        var onScreen = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)).ToList();
        foreach (var gone in shown.Keys.Except(onScreen).ToList())
            shown.Remove(gone);
        foreach (var text in onScreen)
        {
            if (shown.TryGetValue(text, out var old) && old == text.text)
                continue;
            shown[text] = text.text;
            var path = text.name;
            for (var parent = text.transform.parent; parent != null; parent = parent.parent)
                path = parent.name + "/" + path;
            Console.WriteLine(path + ": " + text.text.Replace("\n", " | "));
        }
    }
}
