// The "MainMenu" scene: menu music (MenuAudioManager) and the options (SettingsScript) with the three volume
// sliders and the quick-combat toggle. The project holds no script for the menu's other buttons.
using UnityEngine;
using UnityEngine.UI;

public static class MainMenuScene
{
    public static void build()
    {
        GameObject audio = Scenes.node("MenuAudioManager");
        MenuAudioManager audioManager = audio.AddComponent<MenuAudioManager>();
        audioManager.musicSource = Scenes.audio("MusicSource", audio);
        audioManager.interfaceSource = Scenes.audio("InterfaceSource", audio);
        audioManager.mixer = Scenes.mixer;

        GameObject canvas = Scenes.node("MainMenuCanvas");
        GameObject options = Scenes.node("OptionsMenu", canvas);
        Scenes.text("OptionsTitle", options, "Options");
        SettingsScript settings = options.AddComponent<SettingsScript>();
        Scenes.slider("MasterSlider", options, value => audioManager.masterParameter = value);
        Scenes.slider("MusicSlider", options, value => audioManager.musicParameter = value);
        Scenes.slider("SfxSlider", options, value => audioManager.sfxParameter = value);
        quickCombat(options, settings);
        CursorScript cursor = Scenes.node("CursorController").AddComponent<CursorScript>();
        cursor.defaultCursor = Scenes.texture("cursor_default");
        cursor.pressedCursor = Scenes.texture("cursor_pressed");
    }

    // The quick-combat toggle: a button whose child check mark is the toggle's state; its explanation shows on hover.
    public static void quickCombat(GameObject parent, SettingsScript settings)
    {
        Button toggle = Scenes.button("QuickCombatToggle", parent, "Quick combat", settings.toggleQuickCombat);
        settings.quickCombatToggle = Scenes.image("QuickCombatCheckmark", toggle.gameObject, new Sprite { name = "checkmark" }).gameObject;
        settings.quickCombatExplanation = Scenes.text("QuickCombatExplanation", parent,
            "Quick combat throws the dice as soon as you choose a skill.").gameObject;
        settings.quickCombatExplanation.SetActive(false);
        Scenes.hover(toggle.gameObject, settings.onMouseEnter, settings.onMouseExit);
    }
}
