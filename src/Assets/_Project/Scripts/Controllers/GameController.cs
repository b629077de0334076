/*
 * Runs the map scene's game flow: it wires up the scene's controllers in Awake, plays the intro or
 * a fade-in, and then drives the quest start and quest finish story panels, the pause menu,
 * victory, death and game-end panels, and the heart and food icon rows in the HUD. Quest text is
 * split on '|' into pages, and the panel counters questPanelState and endQuestPanelState step
 * through them on each button press. isPanelUp, the fade image's alpha and the skills canvas
 * together decide when Update shows the quest start panel. Heart changes are animated by
 * coroutines that toggle each icon's children one at a time, while food icons are rebuilt by
 * swapping sprites.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    // Controllers
    private EncounterController encounterController;
    /// <summary>
    /// Found by GameObject name in Awake, like the other controllers here, so each named object
    /// must exist in the scene when Awake runs.
    /// </summary>
    private CombatController combatController;
    private PlayerStatistics playerStatistics;
    private FadeTransitionController fadeTransitionController;
    private GameEndScript gameEndScript;

    // Default and alt views
    public GameObject masterCanvas;
    public GameObject skillsCanvas;
    public GameObject endGameCanvas;

    // Common reused objects
    public GameObject deathPanel;
    public GameObject victoryPanel;
    public GameObject questStartPanel;
    public GameObject questFinishPanel;
    public GameObject gameFinishPanel;
    public GameObject louhiWhisperPanel;
    public GameObject tutorialPanel;
    public GameObject skillButtonObject;
    public GameObject pauseMenu;
    public GameObject confirmationPopUp;

    // Particles
    public ParticleSystem shamanGlow;
    public ParticleSystem partkikkey;

    // Sprites
    private Sprite tapioPop;

    // Local fields
    private int playerMaxHealth;
    private int playerMaxFood;
    /// <summary>
    /// Half of playerMaxFood, because one food icon holds two hunger points: whole units show as
    /// full icons and a leftover point shows as a half icon.
    /// </summary>
    private int playerMaxFoodIcons;
    private bool setupDone;
    /// <summary>
    /// Index of the next quest start story page to show. Page 0 is written when the panel is
    /// prepared, so counting starts at 1 and goes back to 1 once the quest is accepted.
    /// </summary>
    private int questPanelState = 1;
    /// <summary>
    /// Index of the next quest end story page, with the same start at 1 as questPanelState. It goes
    /// back to 1 only when moving on to the next quest.
    /// </summary>
    private int endQuestPanelState = 1;

    public Image fadeFromBlack;
    /// <summary>
    /// True once the quest start panel has been raised for the current quest. resetUIForQuestChange
    /// clears it, so Update raises the panel again after the next fade.
    /// </summary>
    private bool isPanelUp;
    /// <summary>
    /// Makes sure the skill tutorial in Update starts only once for the life of this component.
    /// </summary>
    private bool skillCanvasShown;
    public GameObject player;

    // Quest system
    private QuestController questController;
    /// <summary>
    /// Set false while any panel is up and true again by acceptQuest.
    /// </summary>
    public bool canInteractWithMap;
    public bool isTutorial = true;
    public bool isDebug = true;
    public bool isDemo;

    /// <summary>
    /// Pages of the current quest's start story, split on '|'.
    /// </summary>
    private string[] questStartStory;
    public string[] questEndStory;

    // UI
    [Header("UI: HP")]
    public GameObject hpHolder;
    /// <summary>
    /// Heart icons in creation order. Index 0 holds "playerHP" + playerMaxHealth, so list index k
    /// belongs to health point k + 1.
    /// </summary>
    private List<GameObject> allHealthIcons = new List<GameObject>();
    public GameObject healthIconPrefab;
    private Sprite[] combatUiAtlas;

    [Header("UI: Hunger")]
    public GameObject hungerHolder;
    private List<GameObject> allFoodIcons = new List<GameObject>();
    public GameObject hungerIconPrefab;
    private Sprite[] foodUiAtlas;

    private Sprite nyyrikkiPop;
    private Sprite ahtiPop;

    private HudStatsController hudStatsController;

    // Audio
    private int louhiWhisperCounter;
    public string[] whisperTextArray;
    private PlayerMovement playerMovementScript;
    private bool godSoundPlayed;

    /// <summary>
    /// Order matters here: playerStatistics has to be found before the quest story is read from its
    /// questId, and questController.currentQuestId has to be set before startQuest. The icon rows
    /// can only be built after the atlases and the max values are loaded.
    /// </summary>
    private void Awake() {
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();
        this.hudStatsController = GameObject.Find("HudController").GetComponent<HudStatsController>();
        // isDebug takes priority. When both flags are set in the inspector, demo mode is turned
        // off.
        if (this.isDebug) {
            this.isDemo = false;
        } else if (this.isDemo)
        {
            this.isDebug = false;
        }

        // Begins with a fully opaque black fade image, so the scene is hidden until Start runs a
        // fade.
        if (!this.setupDone) {
            if (this.fadeFromBlack != null) {
                this.fadeFromBlack.color = new Color(0, 0, 0, 1f);
            }

            this.setupDone = true;
        }

        this.fadeTransitionController = GameObject.Find("FadeTransitionController").GetComponent<FadeTransitionController>();
        this.encounterController = GameObject.Find("EncounterController").GetComponent<EncounterController>();
        this.combatController = GameObject.Find("CombatController").GetComponent<CombatController>();
        this.player = GameObject.FindGameObjectWithTag("Player");
        this.playerMovementScript = this.player.GetComponent<PlayerMovement>();
        this.gameEndScript = this.GetComponent<GameEndScript>();

        this.questController = GameObject.Find("QuestController").GetComponent<QuestController>();

        // The quest comes from QuestLibrary by the saved questId. resetUIForQuestChange reads it
        // from questController.currentQuest instead.
        this.questStartStory = QuestLibrary.Instance.getQuest(this.playerStatistics.questId).story.Split('|');

        this.questStartPanel.GetComponentInChildren<TextMeshProUGUI>().text = this.questStartStory[0];

        // A story with more than one page shows "Continue" first. A single page goes straight to
        // "Accept Quest".
        if (this.questStartStory.Length > 1)
        {
            this.questStartPanel.GetComponentInChildren<Button>().GetComponentInChildren<TextMeshProUGUI>().text = "Continue";
        }
        else
        {
            this.questStartPanel.GetComponentInChildren<Button>().GetComponentInChildren<TextMeshProUGUI>().text = "Accept Quest";
        }

        this.questController.currentQuestId = this.playerStatistics.questId;

        this.combatUiAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/combat_ui_atlas");
        this.foodUiAtlas = Resources.LoadAll<Sprite>("Sprites/Stats/food_icons_atlas");
        this.nyyrikkiPop = Resources.Load<Sprite>("_UI/PopUps/boxnyyrikki");
        this.ahtiPop = Resources.Load<Sprite>("_UI/PopUps/boxahti");
        this.tapioPop = Resources.Load<Sprite>("_UI/PopUps/boxtapio");

        this.playerMaxHealth = PlayerStatistics.MAX_HEALTH;
        this.playerMaxFood = PlayerStatistics.MAX_FOOD;
        // Integer division, so an odd MAX_FOOD drops its last point from the icon count. For
        // example, 11 gives 5 icons.
        this.playerMaxFoodIcons = this.playerMaxFood / 2;

        this.questController.startQuest();
        this.combatController.combatView.SetActive(false);
        this.encounterController.encounterView.SetActive(false);
        this.deathPanel.SetActive(false);
        this.victoryPanel.SetActive(false);
        this.questFinishPanel.SetActive(false);

        // setHealthIcons already starts initializeHealthIcons on its own. The next line starts
        // that coroutine a second time.
        this.setHealthIcons();
        this.initializeHealthIcons();

        this.setHungerIcons();
        this.updateFoodIcons();

        this.pauseMenu.SetActive(false);

        // The HUD canvas stays hidden until acceptQuest shows it after the quest start panel.
        this.masterCanvas.SetActive(false);
        this.skillsCanvas.SetActive(false);

        // Unmutes audio and restores ambients and world music, which gameOver and the Louhi
        // whisper may have turned off in an earlier session.
        AudioManager.instance.musicSource.mute = false;
        AudioManager.instance.ambienceSource.mute = false;
        AudioManager.instance.playAmbients = true;
        AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);

        this.tutorialPanel.SetActive(false);
        this.canInteractWithMap = false;
    }

    private void Start() {
        // A missing "introPlayed" key reads as 0, so the slow intro fade plays on the first run.
        // introFade sets the key once the fade ends.
        if (PlayerPrefs.GetInt("introPlayed") == 0)
        {
            AudioManager.instance.PlayLoopMusic(AudioManager.instance.introMusic);
            StartCoroutine(this.introFade());
            this.fadeFromBlack.color = new Color(0, 0, 0, 1f);

            // Set image to null, so that the intro doesn't pause before starting
            this.fadeTransitionController.fadeFromBlack.sprite = null;
        }
        else
        {
            // When the intro has already played, uses the normal medium fade instead.
            StartCoroutine(this.fadeTransitionController.fadeFromBlackScreen(FadeTransitionController.FADE_MEDIUM, loadingGame: true));
        }
    }

    // The intro ends when its fade has ended
    private IEnumerator introFade()
    {
        // The fade step of 0.004 is much smaller than the usual fade constants, so the intro fade
        // takes much longer. The flag is saved only after this yield completes.
        yield return StartCoroutine(this.fadeTransitionController.fadeFromBlackScreen(0.004f, loadingGame: true));
        PlayerPrefs.SetInt("introPlayed", 1);
        AudioManager.instance.playAmbients = true;
    }

    /// <summary>
    /// Handles, in this order each frame: the ESC key, debug keys, the one-time skill tutorial for
    /// quest 1, locking the skill button on quest 0, and raising the quest start panel once the
    /// fade is mostly clear.
    /// </summary>
    private void Update() {
        // ESC button toggles pause menu.
        if (Input.GetKeyDown(KeyCode.Escape) && PlayerPrefs.GetInt("introPlayed") == 1)
        {
            this.handleESCButton();
        }

        // Debug mode enabled:
        if (this.isDebug)
        {
            // Finish the game
            if (Input.GetKeyDown(KeyCode.B))
            {
                this.gameFinished();
            }

            // Add 1 skill point
            if (Input.GetKeyDown(KeyCode.S))
            {
                this.playerStatistics.addUnlockPoints(1);
            }

            // Restart game from quest 0
            if (Input.GetKeyDown(KeyCode.R))
            {
                this.restartGame();
            }

            // Restart total
            if (Input.GetKeyDown(KeyCode.T))
            {
                this.restartWholeGame();
            }

            // Debug D and F remove one health point or one hunger point, but only outside combat.
            // F also redraws the food icons right away.
            if (Input.GetKeyDown(KeyCode.D) && !this.combatController.combatView.activeInHierarchy)
            {
                this.playerStatistics.removeHealth(1);
            }

            if (Input.GetKeyDown(KeyCode.F) && !this.combatController.combatView.activeInHierarchy)
            {
                this.playerStatistics.removeHunger(1);
                this.updateFoodIcons();
            }

            // Change quest on the fly. For testing
            this.changeQuest();
        }

        // Initialize skill tutorial.
        if (!this.skillCanvasShown && !this.skillsCanvas.activeInHierarchy && this.playerStatistics.questId == 1)
        {
            // Runs the first frame that questId is 1 while the skills canvas is hidden.
            // skillCanvasShown keeps it from starting again, even after that canvas closes.
            GameObject.Find("SkillsController").GetComponent<SkillController>().skillsCanvas.SetActive(true);
            this.skillCanvasShown = true;
            TutorialController.instance.isSkillTutorial = true;
            TutorialController.instance.startSkillTutorial();
            this.skillButtonObject.SetActive(true);

        }
        // Rechecked every frame, so the skill button stays non-interactable for all of quest 0
        // when not in debug mode. acceptQuest enables it for later quests.
        if (this.skillButtonObject != null && this.playerStatistics.questId == 0 && !this.isDebug)
        {
            Button button = this.skillButtonObject.GetComponentInChildren<Button>();
            button.interactable = false;
        }

        // With a fade image, the panel waits until the image is under half opacity. Without one,
        // only the skills canvas can hold it back.
        if (this.fadeFromBlack != null) {
            // After transparent screen call quest panel, max qust panel showup is 1 quest / game session
            if (!this.isPanelUp)
            {
                // For example, at alpha 0.6 nothing happens. Once the fade drops to 0.49, the HUD
                // canvas is hidden and the panel opens, but only if the skills canvas is closed
                // and the quest controller is not fading in.
                if (this.fadeFromBlack.color.a < 0.5f
                    && !this.skillsCanvas.activeInHierarchy
                    && !this.questController.fadingIn)
                {
                    this.masterCanvas.SetActive(false);
                    this.activateQuestStartPanel();
                    this.isPanelUp = true;
                }
            }
        }
        else
        {
            // Fallback for a scene with no fade image assigned. The panel opens as soon as the
            // skills canvas is hidden.
            if (!this.isPanelUp && !this.skillsCanvas.activeInHierarchy)
            {
                this.activateQuestStartPanel();
                this.isPanelUp = true;
            }
        }
    }

    /// <summary>
    /// ESC does nothing while an encounter view is open or a fade transition is running. Otherwise
    /// it always closes the confirmation popup and then toggles the pause menu.
    /// </summary>
    public void handleESCButton()
    {
        // Pause game unless battle or transition screen is up.
        if (!this.encounterController.encounterView.activeInHierarchy
            && this.fadeTransitionController != null
            && this.fadeTransitionController.isTransparent
            && !this.fadeTransitionController.isBlack)
        {
            // Disable confirmation popup if escape key is pressed
            this.confirmationPopUp.SetActive(false);
            // Pause game only outside combat.
            // escape key turns menu off if it is on
            if (this.pauseMenu.activeInHierarchy)
            {
                this.closePauseMenu();
            }
            else
            {
                // Open this only if escape is pressed and it's closed
                this.pauseMenu.SetActive(true);
                // A time scale of 0 stops scaled time. closePauseMenu and returnToMenu set it back
                // to 1.
                Time.timeScale = 0f;
            }
        }
    }

    /// <summary>
    /// Turns off map interaction while the quest start panel is open. acceptQuest turns it back on.
    /// </summary>
    private void activateQuestStartPanel()
    {
        this.canInteractWithMap = false;
        this.questStartPanel.SetActive(true);
    }

    /// <summary>
    /// Debug only: the arrow keys move to the next or previous quest through the quest controller's
    /// coroutines.
    /// </summary>
    private void changeQuest()
    {
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            this.nextQuest();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            this.previousQuest();
        }
    }

    /// <summary>
    /// Hides the victory panel after 2 seconds of scaled time.
    /// </summary>
    private IEnumerator lateCall()
    {
        yield return new WaitForSeconds(2);

        this.victoryPanel.SetActive(false);
    }

    /// <summary>
    /// Called by the quest start panel's button. Example with 3 pages: the first press shows page
    /// 1, and the second press switches the button to "Accept Quest" and shows page 2. The third
    /// press finds state 3, which is not less than 3, so it accepts the quest and resets the state
    /// to 1.
    /// </summary>
    public void questStartContinueButton()
    {
        // Check if this is the last panel going up
        if (this.questPanelState == this.questStartStory.Length - 1)
        {
            // Set button text to accept quest
            this.questStartPanel.GetComponentInChildren<Button>().GetComponentInChildren<TextMeshProUGUI>().text = "Accept Quest";
        }

        // With a one-page story, the state of 1 is not less than 1, so the first press accepts
        // right away.
        if (this.questPanelState < this.questStartStory.Length)
        {
            // The god image for the current quest is set only from the second page on. Page 0
            // keeps whatever resetUIForQuestChange set.
            this.showGodInBox();

            this.questStartPanel.GetComponentInChildren<TextMeshProUGUI>().text = this.questStartStory[this.questPanelState];
            this.questPanelState++;
        }
        else
        {
            // The counter is reset only after accepting, so the next quest's story starts at page
            // 1 again.
            this.acceptQuest();

            this.questPanelState = 1;
            this.godSoundPlayed = false;
        }
    }

    /// <summary>
    /// Closes the start panel and returns control to the map. It then runs the setup for the
    /// quest-specific tutorial, clears the status indicators, and rebuilds the heart and food rows.
    /// </summary>
    public void acceptQuest()
    {
        AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);

        this.questStartPanel.SetActive(false);
        this.canInteractWithMap = true;
        this.masterCanvas.SetActive(true);

        // Looked up by name, so the button is found only if it is active at this moment.
        GameObject skillButton = GameObject.Find("SkillButton");

        if (skillButton != null && this.playerStatistics.questId != 0)
        {
            Button button = skillButton.GetComponentInChildren<Button>();
            button.interactable = true;
        }

        // Quests 0 and 1 reset their saved tutorial flags and the tutorialActivated field, so
        // those tutorials run again every time their quest is accepted. Quest 2 continues the
        // use-skill tutorial.
        if (this.playerStatistics.questId == 2)
        {
            TutorialController.instance.continueInUseSkillTutorial();
        }
        else if (this.playerStatistics.questId == 0)
        {
            this.isTutorial = true;
            PlayerPrefs.SetInt("combatTutorialFinished", 0);
            GameObject.Find("TutorialController").GetComponent<CombatTutorialController>().tutorialActivated = false;
        }
        else if (this.playerStatistics.questId == 1)
        {
            PlayerPrefs.SetInt("enemykillTutorialFinished", 0);
            GameObject.Find("TutorialController").GetComponent<CombatEnemySkillTutorialController>().tutorialActivated = false;
        }

        // isTutorial is never set to false here, so once quest 0 sets it, the tutorial panel shows
        // on every later accept.
        if (this.isTutorial)
        {
            this.tutorialPanel.SetActive(true);
        }
        else
        {
            this.tutorialPanel.SetActive(false);
        }

        // Reset indicators
        this.hudStatsController.deactivateIndicator(HudStatsController.vellamo);
        this.hudStatsController.deactivateIndicator(HudStatsController.vellamoEnhc);
        this.hudStatsController.deactivateIndicator(HudStatsController.wet);
        this.hudStatsController.deactivateIndicator(HudStatsController.poison);
        this.hudStatsController.deactivateIndicator(HudStatsController.tapioBless);

        // Shows the god indicators again right after they are cleared, based on the current
        // quest's god.
        this.checkCurrentQuestGod();

        // Reset hearts and food
        this.resetHearts();
        // Destroys and rebuilds both icon rows, so they match the current health and hunger
        // values.
        this.resetFood();

        // Deactivate starve indicator
        if (this.playerStatistics.hunger > 0)
        {
            // When hunger is 0, the starving indicator is left as it is.
            this.hudStatsController.deactivateIndicator(HudStatsController.starving);
        }
    }

    /// <summary>
    /// Nyyrikki shows one sampo piece, and Tapio shows two plus the gold piece when
    /// goldDefenseBonus is set. Other gods add no indicator.
    /// </summary>
    public void checkCurrentQuestGod()
    {
        // Check god piece
        if (this.questController.currentQuest.god == God.Nyyrikki)
        {
            this.hudStatsController.activateIndicator(HudStatsController.sampoOnePiece);
        }
        else if (this.questController.currentQuest.god == God.Tapio)
        {
            this.hudStatsController.activateIndicator(HudStatsController.sampoTwoPiece);

            // Check if gold bonus is active and activate it if so.
            if (this.playerStatistics.goldDefenseBonus)
            {
                this.hudStatsController.activateIndicator(HudStatsController.goldPiece);
            }
        }
    }

    /// <summary>
    /// This is called when final boss is beaten.
    /// </summary>
    public void gameFinished()
    {
        // Debug B also calls this. It stops the music, shows the finish panel, hides the HUD and
        // plays the particles.
        AudioManager.instance.musicSource.Stop();
        AudioManager.instance.PlaySingle(AudioManager.instance.questComplete);
        this.gameFinishPanel.SetActive(true);
        this.canInteractWithMap = false;
        this.masterCanvas.SetActive(false);

        this.partkikkey.Play();
    }

    /// <summary>
    /// Chooses the god portrait from the quest's god, splits either the alternative or the normal
    /// end story on '|', shows page 0, and opens the finish panel over a hidden HUD.
    /// </summary>
    public void questFinishWithPanel(bool alternativeEndText = false)
    {
        this.canInteractWithMap = false;

        Sprite godSprite = null;

        // A god not listed here leaves godSprite null, so the image is hidden the same way as for
        // NoGod.
        switch (this.questController.currentQuest.god)
        {
            case God.NoGod:
                godSprite = null;
                break;
            case God.Ahti:
                godSprite = this.ahtiPop;
                break;
            case God.Nyyrikki:
                godSprite = this.nyyrikkiPop;
                break;
            case God.Tapio:
                godSprite = this.tapioPop;
                break;
        }

        GameObject godImage = this.questFinishPanel.transform.Find("FinishQuestGodImage").gameObject;

        if (godSprite == null)
        {
            godImage.SetActive(false);
        }
        else
        {
            godImage.SetActive(true);
        }

        godImage.GetComponent<Image>().sprite = godSprite;

        // endQuestPanelContinueButton reads questEndStory later, so this method has to run before
        // that button is used.
        if (alternativeEndText)
        {
            this.questEndStory = this.questController.currentQuest.altEndStory.Split('|');
        }
        else
        {
            this.questEndStory = this.questController.currentQuest.endStory.Split('|');
        }

        this.questFinishPanel.GetComponentInChildren<TextMeshProUGUI>().text = this.questEndStory[0];

        // A one-page ending hides the god image right away and plays no particles. A longer ending
        // plays the particles until its last page.
        if (this.questEndStory.Length == 1)
        {
            this.questFinishPanel.transform.Find("FinishQuestGodImage").gameObject.SetActive(false);

        }
        else
        {
            this.partkikkey.Play();
        }

        AudioManager.instance.PlaySingle(AudioManager.instance.questComplete);
        this.questFinishPanel.SetActive(true);
        this.masterCanvas.SetActive(false);
    }

    public void victoryPopup()
    {
        this.deathPanel.SetActive(false);
        this.victoryPanel.SetActive(true);
        this.victoryPanel.GetComponent<Animator>().SetTrigger("Appear");
        // Starts lateCall, which hides the victory panel again after two seconds.
        StartCoroutine(this.lateCall());
    }

    /// <summary>
    /// Turns off ambients and music before the game-over sound, and replaces any victory panel with
    /// the death panel.
    /// </summary>
    public void gameOver()
    {
        AudioManager.instance.playAmbients = false;
        AudioManager.instance.musicSource.Stop();
        AudioManager.instance.PlaySingleUi(AudioManager.instance.gameOver);
        this.victoryPanel.SetActive(false);
        this.deathPanel.SetActive(true);
    }

    /// <summary>
    /// Prepares the start panel for the quest that questController now holds. It blacks out the
    /// fade image so Update waits for the next fade-in, and clears isPanelUp so the panel opens
    /// again.
    /// </summary>
    public void resetUIForQuestChange()
    {
        this.partkikkey.Stop();
        this.canInteractWithMap = false;

        AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);

        if (this.fadeFromBlack != null)
        {
            this.fadeFromBlack.color = new Color(0, 0, 0, 1f);
        }

        // God picture only for first quest
        if (this.playerStatistics.questId == 1)
        {
            // Only quest 1 shows the god image on the first page and moves the panel back to local
            // position 0,0,0. Every other quest starts with the image hidden.
            GameObject godImage = this.questStartPanel.transform.Find("QuestGodImage").gameObject;
            godImage.SetActive(true);

            this.questStartPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            GameObject godImage = this.questStartPanel.transform.Find("QuestGodImage").gameObject;
            godImage.SetActive(false);
        }

        // questPanelState is not changed here. The counter was already set back to 1 when the
        // previous quest was accepted.
        this.questFinishPanel.SetActive(false);

        this.isPanelUp = false;

        this.questStartStory = this.questController.currentQuest.story.Split('|');

        this.questStartPanel.GetComponentInChildren<TextMeshProUGUI>().text = this.questStartStory[0];

        if (this.questStartStory.Length > 1)
        {
            this.questStartPanel.GetComponentInChildren<Button>().GetComponentInChildren<TextMeshProUGUI>().text = "Continue";
        }
        else
        {
            this.questStartPanel.GetComponentInChildren<Button>().GetComponentInChildren<TextMeshProUGUI>().text = "Accept Quest";
        }
    }

    /// <summary>
    /// Maps the quest's god to its popup sprite. NoGod passes null, which hides the image.
    /// </summary>
    private void showGodInBox()
    {
        switch (this.questController.currentQuest.god)
        {
            case God.NoGod:
                this.setGodImageToPopupBox(null);
                break;
            case God.Ahti:
                this.setGodImageToPopupBox(this.ahtiPop);
                break;
            case God.Nyyrikki:
                this.setGodImageToPopupBox(this.nyyrikkiPop);
                break;
            case God.Tapio:
                this.setGodImageToPopupBox(this.tapioPop);
                break;
        }
    }

    /// <summary>
    /// A null sprite hides the image object, and the sprite is assigned in both cases.
    /// </summary>
    private void setGodImageToPopupBox(Sprite sprite)
    {
        GameObject godImage = this.questStartPanel.transform.Find("QuestGodImage").gameObject;

        if (sprite == null)
        {
            godImage.SetActive(false);
        }
        else
        {
            godImage.SetActive(true);
        }

        godImage.GetComponent<Image>().sprite = sprite;
    }

    /// <summary>
    /// Quest switching is run as a coroutine by QuestController.
    /// </summary>
    public void nextQuest()
    {
        StartCoroutine(this.questController.nextQuest());
    }

    /// <summary>
    /// Called by the finish panel's button. It pages through questEndStory and then ends the game
    /// or moves to the next quest. Example with 2 pages: state 1 equals 2 - 1, so the particles and
    /// god image stop, and page 1 shows. The next press, with state 2, moves on.
    /// </summary>
    public void endQuestPanelContinueButton()
    {
        // The check runs before the page is shown, so the particles stop as the last page appears.
        if (this.endQuestPanelState == this.questEndStory.Length - 1)
        {
            this.partkikkey.Stop();
            this.questFinishPanel.transform.Find("FinishQuestGodImage").gameObject.SetActive(false);
        }

        if (this.endQuestPanelState < this.questEndStory.Length)
        {
            this.questFinishPanel.GetComponentInChildren<TextMeshProUGUI>().text = this.questEndStory[this.endQuestPanelState];
            this.endQuestPanelState++;
        }
        else if (this.playerStatistics.questId >= QuestLibrary.MAXIMUMQUESTS)
        {
            // After the last quest, the end slideshow starts and the panel state is not reset.
            this.gameEndScript.startEndSlideShow();
        }
        else
        {
            // After moving to the next quest, the god image is turned back on and the state is
            // reset so the next quest's ending starts clean.
            this.nextQuest();

            this.endQuestPanelState = 1;
            this.questFinishPanel.transform.Find("FinishQuestGodImage").gameObject.SetActive(true);
            this.questFinishPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Same last-page test and shutdown as at the top of endQuestPanelContinueButton.
    /// </summary>
    private void checkForQuestFinishPanelGod()
    {
        if (this.endQuestPanelState == this.questEndStory.Length - 1)
        {
            this.partkikkey.Stop();
            this.questFinishPanel.transform.Find("FinishQuestGodImage").gameObject.SetActive(false);
        }
    }

    public void previousQuest()
    {
        StartCoroutine(this.questController.previousQuest());
    }

    /// <summary>
    /// Plays the click sound and runs restartCoroutine.
    /// </summary>
    public void restartGame()
    {
        AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
        StartCoroutine(this.restartCoroutine());
    }

    /// <summary>
    /// Starts a fast fade to black and waits each frame until this component's fade image is at
    /// least 0.99 opaque. Only then does it reset the base stats and reload the Map scene.
    /// </summary>
    private IEnumerator restartCoroutine()
    {
        StartCoroutine(this.fadeTransitionController.fadeToBlackScreen(FadeTransitionController.FADE_FAST));

        while (this.fadeFromBlack.color.a < 0.99)
        {
            yield return null;
        }
        this.playerStatistics.resetBaseStats();
        SceneManager.LoadScene("Map");
    }

    public void returnToMenuButtonCall()
    {
        StartCoroutine(this.returnToMenu());
    }

    /// <summary>
    /// Fades to black, restores default state and a time scale of 1 (the pause menu may have set
    /// 0), and waits for the fade controller to report black. It then loads MainMenu
    /// asynchronously.
    /// </summary>
    public IEnumerator returnToMenu(bool credits = false)
    {
        // Start transition
        StartCoroutine(this.fadeTransitionController.fadeToBlackScreen(FadeTransitionController.FADE_MEDIUMSLOW));

        // Wait for the screen to be fully black
        while (this.fadeTransitionController.fadeFromBlack.color.a < 0.99f)
        {
            yield return null;
        }

        // Revert back to default state
        this.endGameCanvas.SetActive(false);
        this.setupDone = false;
        Time.timeScale = 1f;

        // A second, ultra-fast fade is started so the isBlack flag is set before the scene load.
        StartCoroutine(this.fadeTransitionController.fadeToBlackScreen(FadeTransitionController.FADE_ULTRAFAST));

        while (!this.fadeTransitionController.isBlack)
        {
            yield return null;
        }

        // Return to main menu after the screen is fully black
        var asyncScene = SceneManager.LoadSceneAsync("MainMenu");

        // Don't allow the scene load operation to jump to its full speed
        asyncScene.allowSceneActivation = false;

        // Check if the scene is almost fully loaded
        while (asyncScene.progress < 0.9f)
        {
            // While allowSceneActivation is false, Unity stops load progress at 0.9. Reaching 0.9
            // means the scene is loaded and waiting for activation.
            yield return null;
        }

        // Activate the loaded scene
        asyncScene.allowSceneActivation = true;
    }

    /// <summary>
    /// Time scale is restored only when the combat tutorial panel is not open, so closing the menu
    /// during that tutorial keeps time stopped.
    /// </summary>
    public void closePauseMenu()
    {
        if (!this.combatController.combatTutorialController.tutorialPanel.activeInHierarchy)
        {
            Time.timeScale = 1f;
        }

        this.pauseMenu.SetActive(false);

        // GameObject.Find returns null for an inactive object, and the member access then throws.
        // The empty catch handles the case where the options menu is closed or missing.
        try
        {
            if (GameObject.Find("OptionsMenu").activeInHierarchy)
            {
                GameObject.Find("OptionsMenu").SetActive(false);
            }
        }
        catch (System.Exception) { }
    }

    /// <summary>
    /// Unlike restartGame, this runs with no fade or click sound. It sets base stats and resets
    /// every skill before loading Map.
    /// </summary>
    public void restartWholeGame()
    {
        this.playerStatistics.setBaseStats();
        this.playerStatistics.restartAllSkills();
        SceneManager.LoadScene("Map");
    }

    /// <summary>
    /// Creates playerMaxHealth hearts under hpHolder, each one 3.5% of the screen width to the
    /// right of the previous one. Example with max 5 and a width of 1000: "playerHP5" is at offset
    /// 0 and "playerHP1" is at offset 140.
    /// </summary>
    public void setHealthIcons()
    {
        this.allHealthIcons.Clear();

        // Counts down so that list index 0 is the leftmost heart. The names "playerHP1" to
        // "playerHPmax" are what destroyAllHeartIcons searches for.
        for (int i = this.playerMaxHealth; i > 0; --i)
        {
            GameObject healthIcon = Instantiate(this.healthIconPrefab);

            // Set parent to canvas, so that the created icons follow canvas hierarchy.
            healthIcon.transform.SetParent(this.hpHolder.transform, false);

            // Place the player HP in proper position.
            Vector3 iconPosition = healthIcon.transform.position;
            healthIcon.name = "playerHP" + i;
            // Offset = (playerMaxHealth - i) * 0.035 * Screen.width, added to the prefab's
            // starting position once it is parented.
            iconPosition = new Vector3(
                (iconPosition.x + (this.playerMaxHealth) * (Screen.width * 0.035f)) - (i * (Screen.width * 0.035f)),
                iconPosition.y);
            healthIcon.transform.position = iconPosition;

            // Then add healthIcon to allHealthIcons list.
            this.allHealthIcons.Add(healthIcon);
        }

        this.initializeHealthIcons();
    }

    /// <summary>
    /// Animates the heart at index health - 1 filling back in, and only if its child 0 is currently
    /// hidden. Each call refills at most that one heart.
    /// </summary>
    public void addHealth()
    {
        StartCoroutine(this.addHealthCoroutine());
    }

    private IEnumerator addHealthCoroutine()
    {
        for (int i = 0; i <= this.playerMaxHealth; ++i)
        {
            // Child 0 is the visible heart fill, and child 1 holds the Animator with the "GlowOn"
            // bool. Refilling glows child 1, waits 0.36 seconds, shows child 0 and then stops the
            // glow.
            if (i == this.playerStatistics.health && this.allHealthIcons[i - 1].transform.GetChild(0).gameObject.activeInHierarchy == false)
            {
                this.allHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                yield return new WaitForSeconds(0.36f);
                this.allHealthIcons[i - 1].transform.GetChild(0).gameObject.SetActive(true);
                this.allHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Drains every heart above the current health that is still filled, starting from the
    /// rightmost. It checks for death after each heart.
    /// </summary>
    public void removeHealth()
    {
        StartCoroutine(this.removeHealthCoroutine());
    }

    private IEnumerator removeHealthCoroutine()
    {
        // Example: with max 5, health 2 and 5 filled hearts, it drains hearts at index 4, 3 and 2
        // in that order, taking 0.36 seconds each, about 1.08 seconds in total.
        for (int i = this.playerMaxHealth; i > 0; --i)
        {
            if (i > this.playerStatistics.health && this.allHealthIcons[i - 1].transform.GetChild(0).gameObject.activeInHierarchy == true)
            {
                this.allHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                yield return new WaitForSeconds(0.36f);
                this.allHealthIcons[i - 1].transform.GetChild(0).gameObject.SetActive(false);
                this.allHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
                // The death check comes after each animated heart, so the game-over panel appears
                // once the last heart has emptied.
                this.checkForPlayerDeath();
            }
        }

        yield return null;
    }

    /// <summary>
    /// Method to correctly activate/deactivate half and full heart icons when health is set, health is initialized when this script starts or playerstats changes.
    /// </summary>
    public void initializeHealthIcons()
    {
        // Runs the coroutine that brings the heart icons in line with the current health.
        StartCoroutine(this.healthIconInitializationCoroutine());
    }

    private IEnumerator healthIconInitializationCoroutine()
    {
        // Icons below health get child 1 turned on. Any icon at or above health whose fill is
        // still showing is drained with the same 0.36-second glow used by removeHealth.
        for (int i = 0; i < this.allHealthIcons.Count; ++i)
        {
            if (i < this.playerStatistics.health)
            {
                this.allHealthIcons[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (this.allHealthIcons[i].transform.GetChild(0).gameObject.activeInHierarchy == true)
            {
                this.allHealthIcons[i].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                yield return new WaitForSeconds(0.36f);
                this.allHealthIcons[i].transform.GetChild(0).gameObject.SetActive(false);
                this.allHealthIcons[i].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Check if player is dead
    /// </summary>
    public void checkForPlayerDeath()
    {
        // Uses the dead flag from PlayerStatistics and does not compare health itself.
        if (this.playerStatistics.dead)
        {
            this.gameOver();
        }
    }

    /// <summary>
    /// Use only when player max health changes, destroys current hearts
    /// </summary>
    public void destroyAllHeartIcons()
    {
        // Finds the hearts by their names "playerHP1" to "playerHPmax", using the max health that
        // is current now.
        for (int i = 1; i < this.playerMaxHealth + 1; ++i)
        {
            Destroy(GameObject.Find("playerHP" + i));
        }
    }

    /// <summary>
    /// Use only when max health raises/decreases
    /// </summary>
    public void resetHearts()
    {
        // Rebuilds the heart row: the old icons are destroyed by name, and setHealthIcons clears
        // the list and creates a new set.
        this.destroyAllHeartIcons();
        this.setHealthIcons();
    }

    /// <summary>
    /// Builds playerMaxFoodIcons food icons in two rows. Icons with i above half go on the upper
    /// row, and the rest go on a row 3.3% of the screen height lower.
    /// </summary>
    public void setHungerIcons()
    {
        this.allFoodIcons.Clear();

        for (int i = this.playerMaxFoodIcons; i > 0; --i)
        {
            GameObject hungerIcon = Instantiate(this.hungerIconPrefab);

            // Set parent to canvas, so that the created icons are rotated in correct angle.
            hungerIcon.transform.SetParent(this.hungerHolder.transform, false);

            // Place the player food in proper position.
            Vector3 iconPosition = hungerIcon.transform.position;
            hungerIcon.name = "foodIcon" + i;

            // Example with 10 icons and a width of 1000: the upper row runs from i=10 at x offset
            // 345 - 325 = 20 to i=6 at 345 - 195 = 150. The lower row runs from i=5 at 332.5 - 325
            // = 7.5 to i=1 at 332.5 - 195 = 137.5.
            if (i > this.playerMaxFoodIcons / 2)
            {
                iconPosition = new Vector3(
                (iconPosition.x + (this.playerMaxFoodIcons) * (Screen.width * 0.0345f)) - (i * (Screen.width * 0.0325f)),
                    iconPosition.y);
            }
            else
            {
                iconPosition = new Vector3(
                    (iconPosition.x + (this.playerMaxFoodIcons) * (Screen.width * 0.03325f)) - ((i + this.playerMaxFoodIcons / 2) * (Screen.width * 0.0325f)),
                    iconPosition.y - (Screen.height * 0.033f));
            }

            hungerIcon.transform.position = iconPosition;

            // Then add hungerIcon to allFoodIcons list.
            this.allFoodIcons.Add(hungerIcon);
        }

        this.updateFoodIcons();
    }

    /// <summary>
    /// Finds the icons by their names "foodIcon1" to "foodIconmax", as set in setHungerIcons.
    /// </summary>
    public void destroyAllHungerIcons()
    {
        for (int i = this.playerMaxFoodIcons; i > 0; --i)
        {
            Destroy(GameObject.Find("foodIcon" + i).gameObject);
        }
    }

    public void updateFoodIcons()
    {
        StartCoroutine(this.foodIconUpdateCoroutine());
    }

    /// <summary>
    /// Sets every icon to the "_3" sprite, then walks down from hunger / 2. A whole value gets the
    /// "_0" sprite, and a leftover half gets the "_2" sprite on the icon above the whole ones.
    /// </summary>
    private IEnumerator foodIconUpdateCoroutine()
    {
        // Reads hunger from a fresh lookup of PlayerStatistics and divides by 2f. For example, a
        // hunger of 5 gives 2.5.
        double foodIconsValue = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>().hunger / 2f;

        for (int i = 0; i < this.allFoodIcons.Count; ++i)
        {
            // Single throws unless exactly one sprite in the atlas has this name.
            this.allFoodIcons[i].GetComponent<Image>().sprite = this.foodUiAtlas.Single(s => s.name == "food_icons_atlas_3");
        }

        for (double i = foodIconsValue; i > 0; --i)
        {
            // Tracing 2.5: the value is .5, so i becomes 3 and index 2 gets the half sprite. Then
            // i=2 and i=1 give indexes 1 and 0 the whole sprite, and the loop stops at 0.
            if (i % 1 == 0.5)
            {
                // Rounding up to the next whole number sends the half sprite to the icon just past
                // the full ones, and the next decrement continues on whole numbers.
                i += 0.5;
                this.allFoodIcons[(int)i - 1].GetComponent<Image>().sprite = this.foodUiAtlas.Single(s => s.name == "food_icons_atlas_2");
            }
            else if (i % 1 == 0)
            {
                this.allFoodIcons[(int)i - 1].GetComponent<Image>().sprite = this.foodUiAtlas.Single(s => s.name == "food_icons_atlas_0");
            }
        }

        yield return null;
    }

    /// <summary>
    /// Rebuilds the food row through the same destroy-and-create steps as resetHearts.
    /// </summary>
    public void resetFood()
    {
        this.destroyAllHungerIcons();
        this.setHungerIcons();
    }

    /// <summary>
    /// Pauses the music, stops ambients, loops the whisper sound and shows the panel. whisperId
    /// indexes whisperTextArray directly.
    /// </summary>
    public void showLouhiWhisper(int whisperId)
    {
        AudioManager.instance.musicSource.Pause();
        AudioManager.instance.playAmbients = false;
        AudioManager.instance.PlayLoop(AudioManager.instance.louhiWhispers);
        this.louhiWhisperPanel.SetActive(true);

        //Select Louhi Whisper
        TextMeshProUGUI textField = GameObject.Find("WhisperText").GetComponent<TextMeshProUGUI>();
        // The text object is found by name, so the panel has to be active first, as set just
        // above.
        textField.text = this.whisperTextArray[whisperId];
    }

    /// <summary>
    /// Undoes showLouhiWhisper: ambients back on, player movement re-enabled, music resumed, the
    /// effects source stopped and the panel hidden.
    /// </summary>
    public void louhiWhisperContinueButton()
    {
        AudioManager.instance.playAmbients = true;
        this.playerMovementScript.move = true;
        AudioManager.instance.musicSource.UnPause();
        AudioManager.instance.efxSource.Stop();
        this.louhiWhisperPanel.SetActive(false);
    }

    /// <summary>
    /// Flips the popup based on its current activeInHierarchy state. handleESCButton always hides
    /// it.
    /// </summary>
    public void toggleConfirmationPopUp()
    {
        this.confirmationPopUp.SetActive(!this.confirmationPopUp.activeInHierarchy);
    }
}
