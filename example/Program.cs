/*
 * Runs the game without a renderer. Main loads level 0 and turns each console line into frames
 * through Play, then prints every text on show. Play sets the static Input for one command and
 * steps Application.Frame, which clears touches and buttons after each frame but keeps the pointer
 * position. Application.Load and LoadLevel pick Round or EndLevel by their index in Levels.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: builds the two levels as the scenes would and plays typed lines as frames of input.
public class Program
{
    public static readonly Action[] Levels = { Round, EndLevel };

    public static void Main()
    {
        Application.levels = Levels;
        Application.Load(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine("> " + string.Join(" | ", Shown()));
        }
    }

    // wait S, touch DX DY, tap, press X Y, move X Y, release: frames at 50 a second.
    public static void Play(string line)
    {
        // Empty entries are dropped, so a blank line gives no words, FirstOrDefault gives null and
        // the default case runs no frame.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i]);
        int frames = 1;
        switch (w.FirstOrDefault())
        {
            // With the fixed 0.02 s step, wait 1 runs 50 frames and wait 0.4 runs 20; a wait under
            // 0.01 s rounds to none.
            case "wait": frames = (int)Math.Round(F(1) / Time.deltaTime); break;
            case "touch": Input.touchCount = 1; Input.touch = new Touch { deltaPosition = new Vector2 { x = F(1), y = F(2) }, phase = TouchPhase.Moved }; break;
            case "tap": Input.touchCount = 1; Input.touch = new Touch { phase = TouchPhase.Began }; break;
            // Falls through to move, so the button goes down at the given pointer position in the
            // same frame.
            case "press": Input.buttonDown = "Fire1"; goto case "move";
            case "move": Input.mousePosition = new Vector3(F(1), F(2), 0); break;
            case "release": Input.buttonUp = "Fire1"; break;
            default: frames = 0; break;
        }
        for (int i = 0; i < frames; i++) Application.Frame();
    }

    /// <summary>
    /// Texts of live GUIText objects in scene order come first, then the labels from the last
    /// frame's OnGUI; in a round the timer text is the only GUIText, so it comes first.
    /// </summary>
    public static string[] Shown() => GameObject.scene.Where(g => g && g.guiText).Select(g => g.guiText.text).Concat(GUI.labels).ToArray();

    static GameObject Put(string name, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    // Level 0: slots around the dispenser, all within a coin's 2.5-unit reach; the camera looks at (0, 0).
    static void Round()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CoinDragger>();
        var timerText = new GameObject("TimerText");
        var counter = timerText.AddComponent<GUIText>();
        timerText.AddComponent<Timer>();
        // Each slot is tagged with its own name, such as SlotRosso, and keeps the default unit
        // box.
        foreach (var (color, x, y) in new[] { ("Rosso", -2, 2), ("Giallo", 2, 2), ("Verde", -2, -2), ("Blu", 2, -2), ("Arcobaleno", 0, 2) })
        {
            var slot = Put("Slot" + color, x, y);
            slot.tag = slot.name;
            slot.AddComponent<BoxCollider>();
        }
        var hole = Put("Hole", 0, -2);
        var holeColl = Put("HoleCollider", 0, -2);
        holeColl.AddComponent<BoxCollider>();
        var dispenser = Put("Dispenser", 0, 0).AddComponent<Dispenser>();
        dispenser.coin = new[] { "Rosso", "Giallo", "Verde", "Blu", "Time", "Arcobaleno", "X2", "X3" }.Select((name, i) =>
        {
            // Prefabs stay out of the scene, so they get no frames or triggers; only copies made
            // by Instantiate join it.
            var prefab = new GameObject("Coin" + name, false);
            prefab.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
            var coin = prefab.AddComponent<Coin>();
            coin.slotColor = "Slot" + name;
            // Index minus 3, floored at 0: the four colours get mode 0, Time 1, Arcobaleno 2, X2 3
            // and X3 4; no slot carries the Time, X2 or X3 slot name.
            coin.mode = (CoinMode)Math.Max(0, i - 3);
            return prefab.transform;
        }).ToArray();
        var controller = new GameObject("Controller").AddComponent<Controller>();
        controller.counter = counter;
        controller.dispenser = dispenser.transform;
        controller.hole = hole.transform;
        controller.holeColl = holeColl.transform;
        dispenser.controller = controller.transform;
    }

    // Level 1: the end, showing the score; a touch starts a new round.
    static void EndLevel()
    {
        var end = new GameObject("End");
        end.AddComponent<GUIText>();
        end.AddComponent<End>();
    }
}
