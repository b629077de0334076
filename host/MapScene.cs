// The "Map" scene: the game. Scripts are added in the order their Awakes must run (scene-contract 0.3): AudioManager,
// the HUD controller (and the combat view), the player with PlayerStatistics, the map, the fade, QuestController,
// EncounterController, the skill tree, the tutorials and last GameController, whose Awake starts the quest.
// The panels that only GameController and the buttons use are built after it (they hold no Awake that matters).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class MapScene
{
    public static void build()
    {
        // AudioManager: its five sources and the mixer; AudioManager.instance is set in its Awake.
        GameObject audio = Scenes.node("AudioManager");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.efxSource = Scenes.audio("EfxSource", audio);
        audioManager.playerSource = Scenes.audio("PlayerSource", audio);
        audioManager.ambienceSource = Scenes.audio("AmbienceSource", audio);
        audioManager.musicSource = Scenes.audio("MusicSource", audio);
        audioManager.interfaceSource = Scenes.audio("InterfaceSource", audio);
        audioManager.mixer = Scenes.mixer;

        // HudController: the map HUD's status icons (HudStatsController) and the combat's (CombatIndicatorController).
        GameObject hud = Scenes.node("HudController");
        HudStatsController hudStats = hud.AddComponent<HudStatsController>();
        CombatController combatController = CombatView.build(hud);

        // The player: found by tag, moved to the clicked node; its Collider meets the nodes' triggers.
        // PlayerStatistics is its child: the save file keeps the parent's position (PlayerData.cs:72-74).
        GameObject player = Scenes.node("Player", null, "Player");
        player.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "player" };
        player.AddComponent<PlayerMovement>().speed = 1.5f;
        player.AddComponent<Collider>().rigidbody = true;
        PlayerStatistics playerStatistics = Scenes.node("PlayerStatistics", player).AddComponent<PlayerStatistics>();

        // The map picture of the quest's god (QuestController.cs:121).
        Scenes.node("MapSprite").AddComponent<SpriteRenderer>();

        // The fade: its child's Image is also GameController.fadeFromBlack.
        GameObject fade = Scenes.node("FadeTransitionController");
        FadeTransitionController fadeController = fade.AddComponent<FadeTransitionController>();
        Image fadeImage = Scenes.image("FadeFromBlack", fade);
        fadeController.fadeFromBlackObj = fadeImage.gameObject;

        QuestController questController = quests();
        EncounterController encounterController = encounters();
        SkillController skillController = SkillTree.build();

        GameObject tutorialObject = Scenes.node("TutorialController");
        tutorials(tutorialObject);

        // GameController, last; GameEndScript beside it (GameController.cs:112).
        GameObject game = Scenes.node("GameController");
        GameController gameController = game.AddComponent<GameController>();
        GameEndScript gameEnd = game.AddComponent<GameEndScript>();
        playerStatistics.gameController = gameController;
        gameController.fadeFromBlack = fadeImage;

        // The map HUD: hearts, food and status icons in HudStatsController's id order, shown with the quest panel too;
        // masterCanvas: the map's buttons, hidden while a panel or the skill tree is up.
        GameObject hudCanvas = Scenes.node("HudCanvas");
        GameObject masterCanvas = Scenes.node("MasterCanvas");
        gameController.masterCanvas = masterCanvas;
        questController.masterCanvas = masterCanvas;
        gameController.hpHolder = Scenes.node("HpHolder", hudCanvas);
        gameController.healthIconPrefab = healthIcon();
        gameController.hungerHolder = Scenes.node("HungerHolder", hudCanvas);
        gameController.hungerIconPrefab = Scenes.prefab("FoodIcon");
        gameController.hungerIconPrefab.AddComponent<Image>();
        hudStats.indicators = new List<GameObject>();
        foreach (string status in new[] { "Starving", "Wet", "Poison", "Vellamo", "VellamoEnhanced", "TapioBlessing",
            "SampoOnePiece", "SampoTwoPiece", "GoldPiece" })
        {
            GameObject icon = Scenes.image(status + "Icon", hudCanvas, new Sprite { name = "status_" + status }).gameObject;
            icon.SetActive(false);
            hudStats.indicators.Add(icon);
        }
        // Disabled while an encounter is open (EncounterController.cs:453,469): the HUD's way to the pause menu.
        encounterController.escButton = Scenes.button("EscButton", masterCanvas, "Menu", gameController.handleESCButton);

        // The skill tree's button on the HUD: Button on its root (CombatController.cs:4164), found by name.
        skillController.masterCanvas = masterCanvas;
        gameController.skillsCanvas = skillController.skillsCanvas;
        gameController.skillButtonObject = Scenes.button("SkillButton", hudCanvas, "Skills", skillController.toggleSkillsView).gameObject;

        panels(gameController);
        gameController.pauseMenu = pauseMenu(gameController, out SettingsScript settings);
        combatController.gameController = game;
        combatController.settingsScript = settings;
        hud.GetComponent<CombatIndicatorController>().combatStatusTutorial = tutorialObject.GetComponent<CombatStatusTutorial>();
        endGame(gameController, gameEnd);

        // Particles: the glow over the first node of the tutorial, the sparkles of a finished quest.
        gameController.shamanGlow = Scenes.node("ShamanGlow").AddComponent<ParticleSystem>();
        gameController.shamanGlow.transform.position = new Vector3(4f, 0f, 0.35f);
        gameController.shamanGlow.Play();
        gameController.partkikkey = Scenes.node("Partkikkey").AddComponent<ParticleSystem>();

        // Louhi speaks to the player on the way of quests 7, 8 and 9 (MapEncounterScript.cs:103-130).
        gameController.whisperTextArray = new[]
        {
            "“You walk on dead ground now, mortal. The Netherfolk can smell your warm blood.”",
            "“The gods send you where they dare not go themselves. Fool.”",
            "“Hear the Great Oak groan? Its life is mine, drop by drop.”",
            "“Drink, mortal. The water of the deadlands gives a long sleep.”",
            "“Turn back while you still have legs to carry you.”",
            "“Come closer. The Daughter of Death has a worthy end waiting for you.”"
        };

        CursorScript cursor = Scenes.node("CursorController").AddComponent<CursorScript>();
        cursor.defaultCursor = Scenes.texture("cursor_default");
        cursor.pressedCursor = Scenes.texture("cursor_pressed");
    }

    // QuestController with the map node prefab, the path prefabs, the path points and the start positions of the quests.
    // The start positions are beside the first nodes of the quests of each god (QuestLibrary), not on any node.
    private static QuestController quests()
    {
        GameObject go = Scenes.node("QuestController");
        QuestController questController = go.AddComponent<QuestController>();

        GameObject node = Scenes.prefab("MapEncounter", "MapEncounter");
        node.AddComponent<MapEncounterScript>();
        node.AddComponent<SpriteRenderer>();
        node.AddComponent<Collider>().isTrigger = true;
        questController.spritePrefab = node;

        // The paths: dots on the map, to the offered nodes and on between the nodes after them.
        GameObject currentPath = Scenes.prefab("CurrentPath", "Path");
        currentPath.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "path_current" };
        GameObject futurePath = Scenes.prefab("FuturePath", "Path");
        futurePath.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "path_future" };
        serialized(questController, "currentPathPrefab", currentPath);
        serialized(questController, "futurePathPrefab", futurePath);
        serialized(questController, "points", new[] { Scenes.node("PathFrom", go).transform, Scenes.node("PathTo", go).transform });
        serialized(questController, "gameStartQuestStartPosition", new Vector3(6f, 0f, 0.5f));
        serialized(questController, "ahtiQuestStartPosition", new Vector3(-0.3f, 0f, 0.2f));
        serialized(questController, "nyyrikkiQuestStartPosition", new Vector3(-3.2f, 0f, 6f));
        serialized(questController, "tapioQuestStartPosition", new Vector3(-3.2f, 0f, 3.2f));
        return questController;
    }

    // EncounterController, EncounterButtonHandler and NakkiTransformScript on one object, and the encounter view.
    // The view's child 0 carries its Animator; the buttons carry their legacy Text themselves (scene-contract 0.5).
    private static EncounterController encounters()
    {
        GameObject go = Scenes.node("EncounterController");
        EncounterController encounterController = go.AddComponent<EncounterController>();
        EncounterButtonHandler handler = go.AddComponent<EncounterButtonHandler>();
        NakkiTransformScript nakki = go.AddComponent<NakkiTransformScript>();

        GameObject view = Scenes.node("EncounterView", go);
        GameObject panel = Scenes.node("EncounterPanel", view);
        panel.AddComponent<Animator>();
        encounterController.encounterView = view;
        encounterController.titleHolder = Scenes.text("EncounterTitle", panel);
        encounterController.flavourTextHolder = Scenes.text("EncounterFlavourText", panel);
        encounterController.imageHolder = Scenes.image("EncounterImage", panel);
        nakki.imageToChange = encounterController.imageHolder;
        encounterController.btn1 = encounterButton("EncounterButton1", panel, handler.button1Click);
        encounterController.btn2 = encounterButton("EncounterButton2", panel, handler.button2Click);
        encounterController.btn3 = encounterButton("EncounterButton3", panel, handler.button3Click);
        encounterController.btn4 = encounterButton("EncounterButton4", panel, handler.button4Click);

        // Consequence indicator: child 0 the value (TMP), child 1 the icon (Image) (EncounterController.cs:254-340).
        GameObject indicator = Scenes.prefab("EncounterConsequenceIndicator");
        Scenes.text("Value", indicator);
        Scenes.image("Icon", indicator);
        encounterController.encounterConsequenceIndicatorPrefab = indicator;
        return encounterController;
    }

    private static GameObject encounterButton(string name, GameObject parent, UnityAction onClick)
    {
        GameObject go = Scenes.node(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        go.AddComponent<Text>();
        return go;
    }

    // The tutorials' texts and panels, under "TutorialController" (their Awakes hide them).
    private static void tutorials(GameObject go)
    {
        TutorialController tutorial = go.AddComponent<TutorialController>();
        tutorial.skillTutorialText = Scenes.text("SkillTutorial", go);
        tutorial.skillTutorialObj = tutorial.skillTutorialText.gameObject;
        tutorial.hungerTutorialText = Scenes.text("HungerTutorial", go);
        tutorial.hungerTutorialObj = tutorial.hungerTutorialText.gameObject;

        CombatTutorialController combatTutorial = go.AddComponent<CombatTutorialController>();
        combatTutorial.tutorialPanel = Scenes.node("CombatTutorialPanel", go);
        combatTutorial.tutorialText = Scenes.text("CombatTutorialText", combatTutorial.tutorialPanel);
        Scenes.button("CombatTutorialContinue", combatTutorial.tutorialPanel, "Continue", combatTutorial.tutorialContinueButton);

        CombatEnemySkillTutorialController enemySkillTutorial = go.AddComponent<CombatEnemySkillTutorialController>();
        enemySkillTutorial.tutorialPanel = Scenes.node("EnemySkillTutorialPanel", go);
        enemySkillTutorial.tutorialText = Scenes.text("EnemySkillTutorialText", enemySkillTutorial.tutorialPanel);

        CombatStatusTutorial statusTutorial = go.AddComponent<CombatStatusTutorial>();
        statusTutorial.statusTutorialText = Scenes.text("CombatStatusTutorial", go);
        statusTutorial.statusTutorialObj = statusTutorial.statusTutorialText.gameObject;
    }

    // A map heart: child 0 the fill, child 1 the glow with its Animator (bool "GlowOn") (GameController.cs:765-824).
    // The hearts of combat's atlas, which GameController also loads: _1 empty, _0 full (CombatController.cs:4498,4521).
    private static GameObject healthIcon()
    {
        Sprite[] combatUi = Resources.LoadAll<Sprite>("Sprites/Combat/combat_ui_atlas");
        GameObject heart = Scenes.prefab("HealthIcon");
        heart.AddComponent<Image>().sprite = combatUi.Single(s => s.name == "combat_ui_atlas_1");
        Scenes.image("HeartFill", heart, combatUi.Single(s => s.name == "combat_ui_atlas_0"));
        Scenes.node("HeartGlow", heart).AddComponent<Animator>();
        return heart;
    }

    // The panels of GameController. The quest panel is active (its button is looked up in GameController.Awake);
    // the ones that nothing hides in Awake start hidden.
    private static void panels(GameController game)
    {
        // Quest start: the story TMP on the panel itself (the first TMP found), the god's picture, and the button
        // whose label TMP is on the button itself.
        GameObject questStart = Scenes.node("QuestStartPanel");
        questStart.AddComponent<TextMeshProUGUI>();
        // The god's picture shows Ahti's box as saved: quest 1 shows it from its first page on (GameController.cs:540-546).
        Scenes.image("QuestGodImage", questStart, Resources.Load<Sprite>("_UI/PopUps/boxahti"));
        GameObject questButton = Scenes.node("QuestStartButton", questStart);
        questButton.AddComponent<Image>();
        questButton.AddComponent<Button>().onClick.AddListener(game.questStartContinueButton);
        questButton.AddComponent<TextMeshProUGUI>();
        game.questStartPanel = questStart;

        GameObject questFinish = Scenes.node("QuestFinishPanel");
        questFinish.AddComponent<TextMeshProUGUI>();
        Scenes.image("FinishQuestGodImage", questFinish);
        Scenes.button("QuestFinishButton", questFinish, "Continue", game.endQuestPanelContinueButton);
        game.questFinishPanel = questFinish;

        game.tutorialPanel = Scenes.node("TutorialPanel");
        Scenes.text("TutorialText", game.tutorialPanel, "Click the glowing place on the map to travel there.");

        game.deathPanel = Scenes.node("DeathPanel");
        Scenes.text("DeathText", game.deathPanel, "You have died.");
        Scenes.button("RestartButton", game.deathPanel, "Try again", game.restartGame);
        Scenes.button("RestartWholeGameButton", game.deathPanel, "Start over", game.restartWholeGame);

        game.victoryPanel = Scenes.node("VictoryPanel");
        game.victoryPanel.AddComponent<Animator>();
        Scenes.text("VictoryText", game.victoryPanel, "Victory!");

        game.gameFinishPanel = Scenes.node("GameFinishPanel");
        Scenes.text("GameFinishText", game.gameFinishPanel, "Thank you for playing!");
        Scenes.button("GameFinishButton", game.gameFinishPanel, "Return to menu", game.returnToMenuButtonCall);
        game.gameFinishPanel.SetActive(false);

        game.louhiWhisperPanel = Scenes.node("LouhiWhisperPanel");
        Scenes.text("WhisperText", game.louhiWhisperPanel);
        Scenes.button("WhisperContinueButton", game.louhiWhisperPanel, "Continue", game.louhiWhisperContinueButton);
        game.louhiWhisperPanel.SetActive(false);
    }

    // The pause menu (ESC): resume, options (SettingsScript, the volume sliders, quick combat), return to the menu
    // through a confirmation. The options open from their button, so SettingsScript starts when its sliders are active.
    private static GameObject pauseMenu(GameController game, out SettingsScript settings)
    {
        GameObject pause = Scenes.node("PauseMenu");
        Scenes.button("ResumeButton", pause, "Resume", game.closePauseMenu);
        GameObject options = Scenes.node("OptionsMenu", pause);
        Scenes.button("OptionsButton", pause, "Options", () => options.SetActive(true));
        Scenes.button("ReturnToMenuButton", pause, "Return to menu", game.toggleConfirmationPopUp);

        settings = options.AddComponent<SettingsScript>();
        // AudioManager.instance is set in Awake: the sliders look it up when they move.
        Scenes.slider("MasterSlider", options, value => AudioManager.instance.masterParameter = value);
        Scenes.slider("MusicSlider", options, value => AudioManager.instance.musicParameter = value);
        Scenes.slider("SfxSlider", options, value => AudioManager.instance.sfxParameter = value);
        MainMenuScene.quickCombat(options, settings);
        Scenes.button("OptionsBackButton", options, "Back", () => options.SetActive(false));
        options.SetActive(false);

        GameObject confirmation = Scenes.node("ConfirmationPopUp", pause);
        Scenes.text("ConfirmationPopUpText", confirmation, "Return to the main menu?");
        Scenes.button("ConfirmYesButton", confirmation, "Yes", game.returnToMenuButtonCall);
        Scenes.button("ConfirmNoButton", confirmation, "No", game.toggleConfirmationPopUp);
        confirmation.SetActive(false);
        game.confirmationPopUp = confirmation;
        return pause;
    }

    // The end of the game: the end canvas with the credits that GameEndScript rolls.
    private static void endGame(GameController game, GameEndScript gameEnd)
    {
        game.endGameCanvas = Scenes.node("EndGameCanvas");
        gameEnd.creditTitleText = Scenes.text("CreditTitle", game.endGameCanvas);
        gameEnd.creditNameText = Scenes.text("CreditName", game.endGameCanvas);
        gameEnd.credits = new List<CreditObject>
        {
            new CreditObject { title = "Pohjantähti", name = "Thank you for playing" },
            new CreditObject { title = "Made by", name = "The Pohjantähti team" }
        };
        game.endGameCanvas.SetActive(false);
    }

    // A private [SerializeField] field, as the inspector sets it.
    private static void serialized(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
