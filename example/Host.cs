/*
 * Runs the game from a text console, standing in for a player. Start resets the engine, sets the
 * application identity, registers the scenes and loads build index 0, then runs one frame. Main
 * then feeds each input line to Execute until input ends or "quit" arrives. Execute handles the
 * commands that need no target first, then looks up the second word as an active object path and
 * acts on it; button, toggle and slider commands go through Press, which checks the control first.
 * Show prints UI objects by the same slash path form that the commands accept.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The console host: what the engine does for a player. It loads the Menu, runs frames and carries
/// out typed commands, one a line, on the objects named by their path.
/// </summary>
public static class Host
{
    public static void Main()
    {
        // Start runs before the prompt, so the Menu scene is already loaded when the first command
        // arrives.
        Start();
        Console.WriteLine("Commands: click PATH, toggle PATH on|off, slide PATH VALUE, drag PATH DX DY, move PATH X Y Z, wait SECONDS, focus on|off, network off, show, quit");
        string line;
        // The loop stops at end of input (ReadLine returns null) or when Execute returns false for
        // "quit".
        while ((line = Console.ReadLine()) != null && Execute(line))
        {
        }
    }

    public static void Start()
    {
        // Scenes must be registered before LoadScene(0) can resolve index 0; the single Frame
        // afterwards puts the loaded scene in place before any command runs.
        Engine.Reset();
        Application.identifier = "com.example.cargame";
        Application.productName = "Car Game";
        Application.version = "1.0";
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>Returns false on quit.</summary>
    public static bool Execute(string line)
    {
        // RemoveEmptyEntries collapses repeated spaces, so "click  Canvas/Garage" still gives two
        // words, and a blank line gives none and is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                Engine.Step(Number(words[1]));
                return true;
            case "focus":
                // Any word other than "on" broadcasts false.
                Engine.Broadcast("OnApplicationFocus", words[1] == "on");
                return true;
            case "network":
                // Only "off" has an effect; any other word is accepted silently.
                if (words[1] == "off")
                    PhotonNetwork.SimulateConnectionLoss();
                return true;
            case "show":
                Show();
                return true;
        }

        // GameObject.Find only returns active objects, so hidden panels report "No active object".
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        if (target == null)
        {
            Console.WriteLine("No active object at {0}", words.Length > 1 ? words[1] : "(none)");
            return true;
        }
        switch (words[0])
        {
            case "click":
                Press<Button>(target, button => button.onClick.Invoke());
                break;
            case "toggle":
                // Any word other than "on" turns the toggle off.
                Press<Toggle>(target, toggle => toggle.isOn = words[2] == "on");
                break;
            case "slide":
                Press<Slider>(target, slider => slider.value = Number(words[2]));
                break;
            case "drag":
                // Only the delta is filled in on the pointer event; the values are taken as screen
                // units.
                Engine.SendMessage(target, "OnDrag", new PointerEventData { delta = new Vector2(Number(words[2]), Number(words[3])) });
                break;
            case "move":
                // Sets the world position directly without going through Press, so any object can
                // be moved, not only UI controls.
                target.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                break;
            default:
                Console.WriteLine("Unknown command {0}", words[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// Acts like a player's press: it prints why and does nothing when the object lacks the control
    /// or the control is not interactable.
    /// </summary>
    static void Press<T>(GameObject target, Action<T> press) where T : Selectable
    {
        T control = target.GetComponent<T>();
        if (control == null)
            Console.WriteLine("{0} has no {1}", target.name, typeof(T).Name);
        else if (!control.interactable)
            Console.WriteLine("{0} is not interactable", target.name);
        else
            press(control);
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same on every locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Prints each active UI object with what it shows, and a shown group that holds
    /// nothing else.</summary>
    static void Show()
    {
        Console.WriteLine("Scene {0}", SceneManager.GetActiveScene().buildIndex);
        foreach (RectTransform ui in UnityEngine.Object.FindObjectsOfType<RectTransform>())
        {
            // Each part is empty unless its component is present. For example, a toggle that is
            // off gives " [off]", and a slider at 0.5 gives " [0.50]".
            string shown = string.Concat(
                ui.GetComponent<Text>() is Text text ? $" \"{text.text}\"" : "",
                ui.GetComponent<Button>() ? " [button]" : "",
                ui.GetComponent<Toggle>() is Toggle toggle ? (toggle.isOn ? " [on]" : " [off]") : "",
                ui.GetComponent<Slider>() is Slider slider ? $" [{slider.value:0.00}]" : "",
                ui.GetComponent<Image>() is Image image && image.fillAmount < 1 ? $" [fill {image.fillAmount:0.00}]" : "",
                ui.GetComponent<Selectable>() is Selectable selectable && !selectable.interactable ? " (not interactable)" : "",
                ui.GetComponent<Graphic>() is Graphic graphic && graphic.color.a < 1 ? " (dimmed)" : "");
            // A GUIGroup with nothing else to print is still listed, since finding it at all means
            // it is active.
            if (shown.Length == 0 && ui.GetComponent<GUIGroup>())
                shown = " [shown]";
            if (shown.Length > 0)
                Console.WriteLine(Path(ui.transform) + shown);
        }
    }

    public static string Path(Transform transform)
    {
        // Recurses up to the root, e.g. "Canvas/Garage/Select" for the Select button under the
        // Garage panel.
        return transform.parent == null ? transform.name : Path(transform.parent) + "/" + transform.name;
    }
}
