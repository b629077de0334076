/*
 * Drives the main menu and the map scene through a `Play` object's scripted commands, then checks
 * the results in the "show" text dump, `PlayerPrefs`, the shared `Scenes.mixer`, `Time` and
 * `Engine.errors`. A new `Play` given an earlier run's `data` stands for restarting or switching
 * scenes with what that run stored. Clearing `Scenes.mixer.parameters` before such a restart makes
 * every mixer value read afterwards one the new scene set itself. Most tests end by requiring that
 * no engine errors were logged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus and the rest of the map screen: the options (volumes, quick combat), the intro, the ESC pause menu,
// Louhi's whispers, the sounds of the situation, the cursor and the Näkki transformation.
public class MenuTests
{
    /// <summary>
    /// Reads one exposed float from the shared mixer; `GetFloat`'s success flag is dropped, so the
    /// asserts see whatever the out value holds.
    /// </summary>
    private static float mixer(string parameter)
    {
        Scenes.mixer.GetFloat(parameter, out float value);
        return value;
    }

    [Fact]
    public void theVolumesAreStoredFromTheOptionsAndBothScenesStartFromThem()
    {
        // A menu started without earlier data, so its sliders and mixer show the scene's defaults.
        Play menu = new Play("MainMenu");
        Assert.Contains("sound MusicSource: menu playing", menu.run("show"));
        // Nothing stored yet: the menu's own defaults.
        Assert.Equal(-7.5f, mixer("MasterVolume"));
        Assert.Equal(-10f, menu.get<Slider>("MusicSlider").value);

        // Music slid to -45 comes out as -80 both in the mixer and in `setting_musicValue`, so the
        // stored value is the mapped one, not the slider position.
        string screen = menu.run("slide MasterSlider -20", "slide MusicSlider -45", "slide SfxSlider -5", "show");
        Assert.Contains("mixer MusicVolume: -80", screen);   // at or below -40: silent
        Assert.Equal(-20f, PlayerPrefs.GetFloat("setting_masterValue"));
        Assert.Equal(-80f, PlayerPrefs.GetFloat("setting_musicValue"));

        // The map starts the mixer from the stored values; its pause menu's options show them and store a change.
        Scenes.mixer.parameters.Clear();
        // The mixer was just cleared, so these three values can only come from the map reading the
        // menu's stored settings at startup.
        Play map = new Play("Map", menu.data);
        Assert.Equal(-20f, mixer("MasterVolume"));
        Assert.Equal(-80f, mixer("MusicVolume"));
        Assert.Equal(-5f, mixer("SfxVolume"));
        screen = map.run("wait 6", "key Escape", "click OptionsButton", "show");
        Assert.Contains("slider MasterSlider: -20", screen);
        Assert.Contains("slider MusicSlider: -80", screen);
        // A change in the pause menu's options reaches the mixer at once, before any restart.
        Assert.Contains("mixer MusicVolume: -30", map.run("slide MusicSlider -30", "show"));

        // Cleared again so that the -30 read next must come from the menu's startup, not from the
        // map's live mixer.
        Scenes.mixer.parameters.Clear();
        menu = new Play("MainMenu", map.data);
        Assert.Equal(-30f, mixer("MusicVolume"));
        Assert.Contains("slider SfxSlider: -5", menu.run("show"));

        // The loudest master volume, 0 dB, is a stored volume too.
        menu.run("slide MasterSlider 0");
        // After a restart the master volume reads 0, not the -7.5 default, so a stored 0 must not
        // be treated as "nothing stored".
        menu = new Play("MainMenu", menu.data);
        Assert.Equal(0f, mixer("MasterVolume"));
        Assert.Equal(-30f, mixer("MusicVolume"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void quickCombatCanBeToggledOnlyAfterTheCombatTutorialAndExplainsItselfOnHover()
    {
        Play menu = new Play("MainMenu");
        // Before the tutorial the toggle refuses clicks, yet hovering still shows the explanation.
        Assert.Contains("button QuickCombatToggle \"Quick combat\" (not interactable)", menu.run("click QuickCombatToggle", "show"));
        Assert.False(menu.shown("QuickCombatCheckmark"));
        menu.run("hover QuickCombatToggle");
        Assert.True(menu.shown("QuickCombatExplanation"));
        menu.run("leave QuickCombatToggle");
        Assert.False(menu.shown("QuickCombatExplanation"));

        // The tutorial flag is set directly and the menu reloaded, because the menu reads it only
        // when it starts.
        PlayerPrefs.SetInt("combatTutorialFinished", 1);
        menu = new Play("MainMenu", menu.data);
        Assert.Contains("button QuickCombatToggle \"Quick combat\" [checkmark]", menu.run("click QuickCombatToggle", "show"));
        Assert.Equal(1, PlayerPrefs.GetInt("setting_quickcombat"));

        // A reload shows the stored checkmark, and a click clears it again.
        menu = new Play("MainMenu", menu.data);
        Assert.True(menu.shown("QuickCombatCheckmark"));
        menu.run("click QuickCombatToggle");
        Assert.False(menu.shown("QuickCombatCheckmark"));
    }

    [Fact]
    public void theIntroPlaysOnTheFirstStartOnlyAndTheAmbienceFollowsItsEnd()
    {
        Play first = new Play();
        AudioManager audio = AudioManager.instance;
        // At 2 s the intro's fade still covers the screen and ambience is held back; by 7 s
        // `introPlayed` is stored and ambience is on.
        first.run("wait 2");
        Assert.True(first.get<Image>("FadeFromBlack").color.a > 0.5f);   // the intro's slow fade
        Assert.False(audio.playAmbients);
        first.run("wait 5");
        Assert.Equal(1, PlayerPrefs.GetInt("introPlayed"));
        Assert.True(audio.playAmbients);
        Assert.Contains("sound AmbienceSource: ambient_01", first.run("wait 4", "show"));
        Assert.InRange(audio.musicSource.volume, 1f, 1.01f);             // the music fades in to full volume, no further

        // Started with the first run's data, the map skips the intro: no fade, ambience on at
        // once.
        Play second = new Play("Map", first.data);
        second.run("wait 2");
        Assert.False(second.shown("FadeFromBlack"));
        Assert.True(AudioManager.instance.playAmbients);
    }

    [Fact]
    public void escapeOpensThePauseMenuOnlyOnTheOpenMapAndStopsTimeUntilItCloses()
    {
        Play play = new Play();
        play.run("wait 1", "key Escape");
        Assert.False(play.shown("PauseMenu"));                            // during the intro
        // Escape is ignored during the intro and again while an encounter is open.
        play.run("wait 6", "click QuestStartButton", "click MapEncounter-1", "wait 4", "key Escape");
        Assert.True(play.shown("EncounterTitle"));
        Assert.False(play.shown("PauseMenu"));                            // during an encounter

        // Reloading with the stored data skips the intro, so the map is open after 3 s.
        play = new Play("Map", play.data);
        play.run("wait 3", "key Escape");
        Assert.True(play.shown("PauseMenu"));
        Assert.Equal(0f, Time.timeScale);
        // With `timeScale` at 0, two seconds of waiting must leave `Time.time` unchanged.
        float pausedAt = Time.time;
        play.run("wait 2");
        Assert.Equal(pausedAt, Time.time);
        play.run("click ReturnToMenuButton", "key Escape");              // ESC closes the popup with the menu
        Assert.False(play.shown("PauseMenu") || play.shown("ConfirmationPopUp"));
        Assert.Equal(1f, Time.timeScale);

        // RightArrow, the debug next-quest key, starts a fade-in, and Escape is ignored while it
        // runs.
        play.run("key RightArrow", "wait 1", "key Escape");
        Assert.False(play.shown("PauseMenu"));                            // while the next quest fades in
        play.run("wait 3", "key Escape", "click ReturnToMenuButton", "click ConfirmNoButton");
        Assert.True(play.shown("PauseMenu"));
        Assert.False(play.shown("ConfirmationPopUp"));
        // Confirming returns to the main menu with `timeScale` back at 1, so time does not stay
        // frozen after leaving from the pause menu.
        play.run("click ReturnToMenuButton", "click ConfirmYesButton", "wait 2");
        Assert.Equal("MainMenu", Engine.sceneName);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void louhiWhispersOnTheWayOfQuestNineAndContinueResumesTheWalk()
    {
        // Seed 3 is passed so the run is repeatable.
        Play play = new Play(seed: 3);
        play.run("wait 6");
        // Nine presses of the debug next-quest key move from quest 0 to quest 9.
        for (int quest = 1; quest <= 9; quest++)
        {
            play.run("key RightArrow", "wait 2");
        }
        play.run("click SkillButton", "wait 1", "click QuestStartButton", "click QuestStartButton",
            "click MapEncounter-1", "wait 4", "click EncounterButton2", "click EncounterButton1", "wait 1",
            "click MapEncounter-2", "wait 4", "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 1");
        // The whisper appears one second into the walk toward node 3.
        string screen = play.run("click MapEncounter-3", "wait 1", "show");

        Assert.Contains("text WhisperText: \"“Turn back while you still have legs to carry you.”\"", screen);
        Assert.Contains("sound EfxSource: Whispering LOOP playing", screen);
        Assert.Contains("sound MusicSource: world paused", screen);
        // The player's position is taken here and checked again a second later to show that the
        // walk is halted.
        Vector3 stoppedAt = play.get<Transform>("Player").position;
        play.run("wait 1");
        Assert.Equal(stoppedAt, play.get<Transform>("Player").position);

        // Continue removes the whisper, resumes the music and steps, and the walk then reaches the
        // Shaman encounter.
        screen = play.run("click WhisperContinueButton", "wait 0.5", "show");
        Assert.DoesNotContain("WhisperText", screen);
        Assert.Contains("sound MusicSource: world playing", screen);
        Assert.Contains("sound PlayerSource: step_01 playing", screen);
        Assert.Contains("text EncounterTitle: \"Shaman\"", play.run("wait 3", "show"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theCursorIsPressedWhileTheMouseButtonIsDown()
    {
        Play play = new Play("MainMenu");
        Assert.Contains("cursor: cursor_default", play.run("show"));
        // The click's press shows the pressed cursor, and a 0.1 s wait is enough for it to return
        // to the default.
        Assert.Contains("cursor: cursor_pressed", play.run("click OptionsTitle", "show"));
        Assert.Contains("cursor: cursor_default", play.run("wait 0.1", "show"));
    }

    [Fact]
    public void theLadyOfTheLakeTurnsIntoNakki()
    {
        Play play = new Play();
        play.run("wait 6", "click QuestStartButton");
        // Encounter 50 is started directly rather than reached on the map.
        play.get<EncounterController>("EncounterController").startEncounter(50);
        play.run("click EncounterButton1", "click EncounterButton1");
        Image picture = play.get<Image>("EncounterImage");

        Assert.Contains("Näkki, a shapeshifting water hag", play.run("show"));
        Assert.Equal("Nakki_transformation", AudioManager.instance.interfaceSource.clip.name);
        // Takes the picture's sprite 40 times at 0.1 s steps, covering 4 s of the animation.
        string[] shown = Enumerable.Range(0, 40).Select(i => { play.run("wait 0.1"); return picture.sprite.name; }).ToArray();
        // Sorting the distinct names shows that each of the three frames appeared and no other
        // sprite did.
        Assert.Equal(new[] { "en_nakki_01", "en_nakki_02", "en_nakki_03" }, shown.Distinct().OrderBy(s => s));
        Assert.Equal("en_nakki_03", shown.Last());
        Assert.Empty(Engine.errors);
    }
}
