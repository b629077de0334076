// The host's typed commands: click NAME, hover NAME, leave NAME, slide NAME VALUE, key KEYCODE, wait SECONDS, show, quit.
// NAME is a GameObject's name, with #N for the N-th active object of that name. `show` prints what the screen shows:
// the texts, buttons (with their state and what is inside them), images, sprites, sliders and sounds of the active
// objects, then the cursor and the mixer's volumes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public static bool run(string line, TextWriter output)
    {
        // Splits at the first space only, so the argument keeps its inner spaces; blank lines and
        // lines that start with "#" do nothing and keep the session going.
        string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#"))
        {
            return true;
        }
        // Trimmed so spaces around the argument never become part of a name or number.
        string argument = parts.Length > 1 ? parts[1].Trim() : "";
        // Only "quit" returns false; every other command, even a failed or unknown one, prints its
        // complaint and returns true, so a bad line never ends the session.
        switch (parts[0])
        {
            case "quit":
                return false;
            case "show":
                show(output);
                return true;
            case "wait":
                // Invariant culture makes "0.5" parse the same whatever the machine's locale is.
                if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Engine.wait(seconds);
                }
                else
                {
                    output.WriteLine("wait needs a number of seconds: " + argument);
                }
                return true;
            case "key":
                // Enum.TryParse matches the KeyCode names case-sensitively and also takes a plain
                // number; after the press one frame runs so the game sees it.
                if (Enum.TryParse(argument, out KeyCode key))
                {
                    Engine.pressKey(key);
                    Engine.frame();
                }
                else
                {
                    output.WriteLine("unknown key: " + argument);
                }
                return true;
            case "slide":
                // The value is what follows the last space, so the name may hold spaces: "slide
                // Music Slider 0.5" gives the name "Music Slider" and 0.5; with no space, or one
                // at the start, there is no name and the usage line is printed.
                int space = argument.LastIndexOf(' ');
                Slider slider = space > 0 ? find(argument.Substring(0, space))?.GetComponent<Slider>() : null;
                if (slider != null && float.TryParse(argument.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                {
                    slider.value = value;
                    Engine.frame();
                }
                else
                {
                    output.WriteLine("slide needs an active slider's name and a number: " + argument);
                }
                return true;
            case "click":
            case "hover":
            case "leave":
                GameObject target = find(argument);
                if (target == null)
                {
                    output.WriteLine("no active object named " + argument);
                    return true;
                }
                // "hover" and "leave" share Engine.hover, with true for entering and false for
                // leaving.
                bool handled = parts[0] == "click" ? Engine.click(target) : Engine.hover(target, parts[0] == "hover");
                if (!handled)
                {
                    output.WriteLine(argument + " takes no " + parts[0]);
                }
                // The frame runs even when the target took no action, so time still moves on.
                Engine.frame();
                return true;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                return true;
        }
    }

    /// <summary>
    /// "Die#2" finds the second active object named "Die"; a "#" at the start or a suffix that
    /// isn't a number leaves the whole text as the name, N of zero or less acts as 1, and an N past
    /// the last match gives null.
    /// </summary>
    public static GameObject find(string name)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        // Only a "#" after the first character counts as the index marker.
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
        {
            index = n;
            name = name.Substring(0, hash);
        }
        return Engine.allObjects().Where(go => go.name == name && go.activeInHierarchy).Skip(index - 1).FirstOrDefault();
    }

    private static void show(TextWriter output)
    {
        List<GameObject> active = Engine.allObjects().Where(go => go.activeInHierarchy).ToList();
        Dictionary<string, int> seen = new Dictionary<string, int>();
        output.WriteLine("== " + Engine.sceneName + " at " + Time.time.ToString("F1", CultureInfo.InvariantCulture) + " s ==");
        foreach (GameObject go in active)
        {
            // Numbers repeated names in the same walk over Engine.allObjects that find uses, so a
            // printed "Die#2" can be typed back into click or hover.
            seen[go.name] = seen.TryGetValue(go.name, out int count) ? count + 1 : 1;
            string name = seen[go.name] > 1 ? go.name + "#" + seen[go.name] : go.name;
            // Texts and images inside a button are left out of their own lines because the
            // button's line already lists them through label and pictures.
            bool inButton = go.GetComponentInParent<Button>() != null;
            foreach (Component c in go.components)
            {
                string line = describe(c, inButton);
                if (line != null)
                {
                    output.WriteLine(line.Replace("{name}", name));
                }
            }
        }
        output.WriteLine("cursor: " + (Cursor.current != null ? Cursor.current.name : "-"));
        foreach (KeyValuePair<string, float> volume in Scenes.mixer.parameters)
        {
            output.WriteLine("mixer " + volume.Key + ": " + volume.Value.ToString(CultureInfo.InvariantCulture));
        }
    }

    private static string describe(Component c, bool inButton)
    {
        // Disabled components print nothing, just as if they were absent.
        if (c is Behaviour b && !b.enabled)
        {
            return null;
        }
        switch (c)
        {
            case Button button:
                string caption = label(button.gameObject);
                string inside = pictures(button.gameObject, caption);
                // A button labelled "Start" with a child showing the sprite "lock" prints button
                // StartButton "Start" [lock]; with no label only the bracket list is printed, even
                // when it is "[]".
                return "button {name} " + (caption != "" ? quote(caption) + (inside != "[]" ? " " + inside : "") : inside)
                    + (button.IsInteractable() ? "" : " (not interactable)");
            case TextMeshProUGUI tmp when !inButton:
                return "text {name}: " + quote(tmp.text);
            case Text text when !inButton:
                return "text {name}: " + quote(text.text);
            case Image image when !inButton:
                // Alpha is printed only when the colour is partly transparent, with two decimals.
                return "image {name}: " + (image.sprite != null ? image.sprite.name : "-")
                    + (image.color.a < 1f ? " alpha " + image.color.a.ToString("F2", CultureInfo.InvariantCulture) : "");
            case SpriteRenderer renderer:
                return "sprite {name}: " + (renderer.sprite != null ? renderer.sprite.name : "-") + " at " + renderer.transform.position;
            case Slider slider:
                return "slider {name}: " + slider.value.ToString(CultureInfo.InvariantCulture);
            // An AudioSource with no clip prints nothing.
            case AudioSource audio when audio.clip != null:
                return "sound {name}: " + audio.clip.name + (audio.isPlaying ? " playing" : audio.paused ? " paused" : " stopped")
                    + (audio.mute ? " (muted)" : "");
            default:
                return null;
        }
    }

    /// <summary>
    /// Looks first for a legacy Text on the button itself, then for an enabled TMP, then for any
    /// Text; with none it returns "", which show treats as no caption.
    /// </summary>
    private static string label(GameObject button)
    {
        Text own = button.GetComponent<Text>();
        if (own != null)
        {
            return own.text;
        }
        TextMeshProUGUI tmp = button.GetComponentInChildren<TextMeshProUGUI>();
        if (tmp != null && tmp.enabled)
        {
            return tmp.text;
        }
        Text text = button.GetComponentInChildren<Text>();
        return text != null ? text.text : "";
    }

    // What is inside a button besides its label: per child, its texts and pictures (an icon, a lock, a value and its icon).
    private static string pictures(GameObject button, string caption)
    {
        // Each direct child becomes one entry: the texts and sprite names of its active subtree,
        // joined by spaces, leaving out parts equal to the caption; children that yield nothing
        // are dropped, e.g. a value "3" and icon "die" give "[3 die]".
        IEnumerable<string> children = Enumerable.Range(0, button.transform.childCount).Select(i => button.transform.GetChild(i).gameObject)
            .Select(child => string.Join(" ", Engine.subtree(child).Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components).Select(inner).Where(part => part != null && part != caption)))
            .Where(parts => parts != "");
        return "[" + string.Join(", ", children) + "]";
    }

    private static string inner(Component c)
    {
        switch (c)
        {
            case Behaviour b when !b.enabled:
                return null;
            case TextMeshProUGUI tmp when tmp.text != "":
                return tmp.text;
            case Text text when text.text != "":
                return text.text;
            case Image image when image.sprite != null:
                return image.sprite.name;
            default:
                return null;
        }
    }

    private static string quote(string text)
    {
        // Null prints as "", and line breaks become " / ", so "a\r\nb" prints as "a / b" and each
        // output line stays one line.
        return "\"" + (text ?? "").Replace("\r", "").Replace("\n", " / ") + "\"";
    }
}
