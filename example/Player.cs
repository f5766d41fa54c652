// A stand-in Unity player: it registers the scenes, loads scene 0 (or the one asked for), runs frames
// of 1/60 s and turns each command into the player's taps, as Unity and its event system would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns text commands into what a player's taps would do. Boot builds a scene, and Run acts on one
/// line. Each acting command ends with at least one Host frame, so Update, coroutines, tweens and
/// physics see the change.
/// </summary>
public static class Player
{
    const float FrameTime = 1 / 60f;

    public static void Boot(int scene = 0)
    {
        // Reset drops the objects, scenes, timers and tweens of any earlier run, so the scenes
        // registered next start again from index 0.
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // LoadScene only marks the scene as pending, and this frame builds it at its end. Its
        // scripts therefore get Awake now and Start on the next frame.
        Host.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var named = words[0] is "click" or "send" or "toggle";
        // click, send and toggle need a name plus a method or state, as in "click menuButton
        // OnClick". With fewer words, or a name GameObject.Find doesn't find, target stays null
        // and the line is only reported.
        var target = named && words.Length > 2 ? GameObject.Find(words[1]) : null;
        // Words from the fourth on are joined with single spaces into one argument, so "send
        // gamePlay M a b" passes "a b". Three words or fewer pass null.
        var arg = words.Length > 3 ? string.Join(" ", words.Skip(3)) : null;
        if (named && target == null)
        {
            Console.WriteLine("no object or method: " + line);
            return;
        }
        switch (words[0])
        {
            case "click":
                Press(target, null);
                // The press and release come first. The method then goes to the target and to each
                // of its parents that has it.
                target.SendMessageUpwards(words[2], arg);
                Wait(FrameTime);
                break;
            case "send":
                target.SendMessage(words[2], arg);
                Wait(FrameTime);
                break;
            case "toggle":
                target.GetComponent<Toggle>().isOn = words[2] == "on";
                Wait(FrameTime);
                break;
            case "aim":
                // The pointer is held at the given point for one frame, which is when PERotate
                // reads it, and then released at the same place.
                Host.SetPointer(new Vector3(Number(words[1]), Number(words[2])), true);
                Wait(FrameTime);
                Host.SetPointer(Input.mousePosition, false);
                break;
            case "shoot":
                var slider = GameObject.Find("forceSlider");
                // The value is set after the pointer-down event and one frame before the
                // pointer-up event, as a drag would set it.
                Press(slider, () => slider.GetComponent<Slider>().value = Number(words[1]));
                Wait(FrameTime);
                break;
            case "wait":
                Wait(Number(words[1]));
                break;
            case "show":
                foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform))) Console.WriteLine(t.name + " " + t.position);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames of FrameTime, with at least one: 0.5 s gives 30 frames, while
        // 0.01 s and 0 give 1.
        for (var i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++) Host.Frame(FrameTime);
    }

    static void Press(GameObject target, Action held)
    {
        Host.SetPointer(target.transform.position, true);
        // An object without a pointer handler only gets the pointer position and button state.
        target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
        held?.Invoke();
        Wait(FrameTime);
        Host.SetPointer(target.transform.position, false);
        target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same under any locale. Bad text
    /// throws, and Program prints the error.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
