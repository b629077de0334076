// The host's scenes, built in code as the Unity editor would have saved them: the objects the scripts find by name or
// tag, the components they fetch, the prefabs they clone and the inspector fields wired. Only what the scripts use;
// art is a blank placeholder, and values that only the inspector held are plain placeholders.
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    // The mixer is an asset: one for both scenes, as in the project.
    public static readonly AudioMixer mixer = new AudioMixer { name = "MasterMixer" };

    public static void register()
    {
        Engine.registerScene("Map", MapScene.build);
        Engine.registerScene("MainMenu", MainMenuScene.build);
    }

    public static GameObject node(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    // A prefab: an asset that is cloned, never part of the scene.
    public static GameObject prefab(string name, string tag = null)
    {
        GameObject go = new GameObject(name, true);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    public static TextMeshProUGUI text(string name, GameObject parent, string value = "")
    {
        TextMeshProUGUI text = node(name, parent).AddComponent<TextMeshProUGUI>();
        text.text = value;
        return text;
    }

    public static Image image(string name, GameObject parent, Sprite sprite = null)
    {
        Image image = node(name, parent).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    // A button with its image and a label (TextMeshPro) child.
    public static Button button(string name, GameObject parent, string label, UnityAction onClick = null)
    {
        GameObject go = node(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        text("Label", go, label);
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static AudioSource audio(string name, GameObject parent)
    {
        return node(name, parent).AddComponent<AudioSource>();
    }

    public static Slider slider(string name, GameObject parent, UnityAction<float> onValueChanged)
    {
        Slider slider = node(name, parent).AddComponent<Slider>();
        slider.onValueChanged.AddListener(onValueChanged);
        return slider;
    }

    // An EventTrigger calling the given methods when the pointer enters and leaves the object.
    public static void hover(GameObject go, UnityAction enter, UnityAction exit)
    {
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        EventTrigger.Entry entered = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
        entered.callback.AddListener(data => enter());
        EventTrigger.Entry left = new EventTrigger.Entry { eventID = EventTriggerType.PointerExit };
        left.callback.AddListener(data => exit());
        trigger.triggers.Add(entered);
        trigger.triggers.Add(left);
    }

    public static Texture2D texture(string name)
    {
        return new Texture2D { name = name };
    }
}
