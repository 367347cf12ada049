// The start: does the engine's part and no more. It builds the levels, runs the frames and turns
// typed commands into mouse and key input, then prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public class Program
{
    static void Main()
    {
        // Builders must be registered before LoadLevel, which only accepts names already in
        // Host.levels; LoadLevel just marks the level, and Host builds it at the end of the next
        // frame.
        Scenes.register();
        Screen.SetResolution(800, 480, false);
        Application.LoadLevel("Menu");
        // Five frames: the first builds Menu and the next ones run Start and Update on its
        // objects, so show sees a set-up screen.
        run(0.1f);
        show();
        string line;
        // Reads commands until input ends or the game quits; every handled command is followed by
        // show.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            // Splitting on single spaces means doubled spaces give empty words, so such a command
            // falls through to the help text.
            string[] words = line.Trim().Split(' ');
            if (words[0] == "tap" && words.Length == 2)
                tap(words[1]);
            else if (words[0] == "hold" && words.Length == 4)
                hold(new Vector3(number(words[1]), number(words[2]), 0), number(words[3]));
            else if (words[0] == "wait" && words.Length == 2)
                run(number(words[1]));
            else if (words[0] == "back")
                back();
            else if (words[0] == "quit")
                return;
            else
            {
                Console.WriteLine("commands: tap WORD, hold X Y S, wait S, back, quit");
                continue;
            }
            show();
        }
    }

    static float number(string word)
    {
        // With the invariant culture the decimal separator is always a dot, whatever the machine's
        // locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string text(float value)
    {
        // One decimal, e.g. 3.14159 gives "3.1".
        return value.ToString("0.0", CultureInfo.InvariantCulture);
    }

    // Runs frames of 0.02 s, whatever the time scale, until the seconds have passed or the game quits.
    public static void run(float seconds)
    {
        // Seconds are rounded to whole frames, at least one: 1 s gives 50 frames and 0 gives 1.
        // Host scales deltaTime by timeScale, so game time stands still while paused even though
        // frames run.
        for (int i = 0; i < Mathf.Max(1, (int)(seconds / 0.02f + 0.5f)) && !Host.quit; i++)
            Host.Frame();
    }

    public static void back()
    {
        // The key is queued for the next frame only, where MScene.Update turns Escape into
        // OnBackClick.
        Host.PressKey(KeyCode.Escape);
        run(0.1f);
    }

    public static void hold(Vector3 point, float seconds)
    {
        // With 0 seconds this is one pressed frame, giving OnMouseDown, then a released frame
        // giving OnMouseUp and, if the same collider is still under the point, OnMouseUpAsButton.
        Host.SetMouse(point, true);
        run(seconds);
        Host.SetMouse(point, false);
        run(0.1f);
    }

    // The camera whose children hold the object, else the main camera.
    public static Camera cameraOf(Transform t)
    {
        // Buttons under the GUI or popup camera must be projected through that camera, since Host
        // converts the screen point back per camera.
        for (Transform p = t; p != null; p = p.parent)
            if (p.gameObject.camera != null)
                return p.gameObject.camera;
        return Camera.main;
    }

    public static bool tap(string word)
    {
        // Matches the object name or its child label's text; the first match is pressed even when
        // its MButton is disabled, in which case MButton ignores the click.
        foreach (MButton button in UnityEngine.Object.FindObjectsOfType(typeof(MButton)))
        {
            MLabel label = button.GetComponentInChildren<MLabel>();
            if (button.name == word || (label != null && label.text == word))
            {
                hold(cameraOf(button.transform).WorldToScreenPoint(button.transform.position), 0);
                return true;
            }
        }
        Console.WriteLine("no button " + word);
        return false;
    }

    static void show()
    {
        Console.WriteLine("[" + Application.loadedLevelName + "]" + (Host.quit ? " quit" : ""));
        string line = "buttons:";
        foreach (MButton button in UnityEngine.Object.FindObjectsOfType(typeof(MButton)))
        {
            MLabel label = button.GetComponentInChildren<MLabel>();
            // A button shows as (off) when its MButton or its collider is disabled; every MButton
            // is expected to have a BoxCollider2D here.
            bool on = button.enable && button.GetComponent<BoxCollider2D>().enabled;
            line += " " + button.name + (label != null ? " '" + label.text + "'" : "") + (on ? "" : " (off)") + ",";
        }
        Console.WriteLine(line);
        // Labels directly under a button were already printed with it.
        foreach (MLabel label in UnityEngine.Object.FindObjectsOfType(typeof(MLabel)))
            if (label.transform.parent == null || label.transform.parent.gameObject.GetComponent<MButton>() == null)
                Console.WriteLine("label: " + label.text);
        if (Application.loadedLevelName != "Game")
            return;
        foreach (FighterParams fighter in UnityEngine.Object.FindObjectsOfType(typeof(FighterParams)))
        {
            Transform body = fighter.transform.FindChild("body");
            Console.WriteLine(fighter.name + ": health " + text(fighter.health) + (body != null ? " at " + text(body.position.x) + " " + text(body.position.y) : ""));
        }
        foreach (prizescript prize in UnityEngine.Object.FindObjectsOfType(typeof(prizescript)))
            Console.WriteLine("prize " + prize.GetComponent<SpriteRenderer>().sprite.name + " at " + text(prize.transform.position.x) + " " + text(prize.transform.position.y));
        Console.WriteLine("camera at " + text(Camera.main.transform.position.x) + " " + text(Camera.main.transform.position.y));
    }
}
