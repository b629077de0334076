using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using static EncounterConsequenceLibrary;
using UnityEngine.EventSystems;

/**
 * EncounterController.cs - Controls all the Encounter screens & outputs.
 * 
 * LAST EDIT: November 17th, 2020
 * 
 * NOTES: 
 * - Controls all the encounter screens.
 * - Controls all the outputs! So when player has finished an encounter.
 */

public class EncounterController : MonoBehaviour
{
    //Game Controller
    GameController gameController;

    //The whole Encounter View with all the text & images & button Prefabs
    public GameObject encounterView;

    public TextMeshProUGUI titleHolder;
    public TextMeshProUGUI flavourTextHolder;

    //Prefabs for buttons
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;

    Text btn1TextHolder;
    Text btn2TextHolder;
    Text btn3TextHolder;
    Text btn4TextHolder;

    //Image holder for the encounters.
    public Image imageHolder; //this is where we will put the image from our encounter as a UI.Object

    /// <summary>
    /// Count of indicators placed on each button since the last restart, used for names and
    /// horizontal offsets.
    /// </summary>
    private int btn1Position;
    private int btn2Position;
    private int btn3Position;
    private int btn4Position;


    private Sprite[] consequenceIcons;

    /// <summary>
    /// Prefab for the consequence indicators
    /// </summary>
    public GameObject encounterConsequenceIndicatorPrefab;

    Encounter launchedEncounter; //The current launched encounter
    public EncounterLibrary library; // calls the entire list of encounters available

    bool encounterShowing; //Bool to check if encounterView is in view or not.
    bool buttonsShowing;
    bool firstEncounter;

    PlayerStatistics playerStatistics;

    /// <summary>
    /// This is public so when we leave encounters, we can disable / enable only specific buttons. :)
    /// </summary>
    public int buttonThatWasPressed;
    public bool btn1IsCombat;
    public bool btn2IsCombat;
    public bool btn3IsCombat;
    public bool btn4IsCombat;
    /// <summary>
    /// Consequence Indicator Enum
    /// </summary>
    public enum EncounterConsequenceIndicator
    {
        attackMod,
        attackDie,
        defenseMod,
        defenseDie,
        health,
        food,
        random
    }

    public Button escButton;

    private void Start()
    {
        // Both lookups depend on scene objects with exactly these names.
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();
        library = new EncounterLibrary(); //get the encounter library as we need specific encounters
        encounterShowing = false; //set encounters to not show on boot up.
        gameController = GameObject.Find("GameController").GetComponent<GameController>(); // Get the GameController
        // The option buttons use legacy UI Text, unlike the TextMeshPro title and flavour text.
        btn1TextHolder = btn1.GetComponentInChildren<Text>();
        btn2TextHolder = btn2.GetComponentInChildren<Text>();
        btn3TextHolder = btn3.GetComponentInChildren<Text>();
        btn4TextHolder = btn4.GetComponentInChildren<Text>();

    }

    /// <summary>
    /// Debug control for closing the current encounter.
    /// </summary>
    private void Update()
    {
        // Debug only: needs isDebug, the N key and an open encounter, and puts the world music
        // back.
        if (gameController.isDebug && Input.GetKeyDown(KeyCode.N) && encounterShowing)
        {
            toggleEncounterView();
            resetEncounterCombatInfo();
            AudioManager.instance.playAmbients = false;
            AudioManager.instance.efxSource.Stop();
            AudioManager.instance.musicSource.clip = AudioManager.instance.worldMusic;
            AudioManager.instance.musicSource.Play();
        }
    }

    /// <summary>
    /// Open encounter with specific ID
    /// </summary>
    /// <param name="id"></param>
    public void continueToEncounter(int id)
    {
        // Two toggles in a row: from a showing view the first closes it and the second reopens it,
        // so buttons and indicators are reset and the Appear trigger can fire again. From a hidden
        // view the pair ends hidden.
        toggleEncounterView(id);
        startEncounter(id);
    }

    /// <summary>
    /// This is where we add the text and the image
    /// </summary>
    public void startEncounter(int id)
    {
        toggleEncounterView(id);
        launchedEncounter = library.getEncounterWithId(id);
        setEncounterOptions();
        // These ids are combat encounters that keep their current music instead of switching to
        // combat music.
        if (launchedEncounter.isCombat && launchedEncounter.id != 51 && launchedEncounter.id != 430
        && launchedEncounter.id != 440 && launchedEncounter.id != 450 && launchedEncounter.id != 460
        && launchedEncounter.id != 470 && launchedEncounter.id != 480 && launchedEncounter.id != 690)
        {
            AudioManager.instance.playAmbients = false;
            AudioManager.instance.PlayLoopMusic(AudioManager.instance.combatMusic);
            //we're to make sure players can't enter combat multiple times, after they decide to enter it in encounters that offer it as first option
            launchedEncounter.isCombat = false;
        }
        else
        {
            AudioManager.instance.playAmbients = true;
        }
        // The per-id sounds run after the combat and ambient choice above, so they layer over or
        // replace it, e.g. 200 turns ambients back off and stops the music.
        switch (id)
        {
            case 10:
                //none
                break;
            case 20:
                //none
                break;
            case 30:
                AudioManager.instance.PlaySingle(AudioManager.instance.wolfHowl);
                //wolf howl
                break;
            case 40:
                AudioManager.instance.PlayLoop(AudioManager.instance.lakeRipples);
                //lake ripples
                break;
            case 50:
                AudioManager.instance.PlayLoopMusic(AudioManager.instance.waterMaidenMusic);
                break;
            case 73:
                AudioManager.instance.PlaySingle(AudioManager.instance.wolfHowl);
                //wolf howl
                break;
            case 80:
                AudioManager.instance.PlaySingle(AudioManager.instance.efLaugh);
                //forest fairy laugh
                break;
            case 111:
                AudioManager.instance.PlaySingle(AudioManager.instance.hiisiEating);
                //hiisi eating sounds
                break;
            case 170:
                AudioManager.instance.PlaySingle(AudioManager.instance.hiisiLaughter);
                //hiisi laughter
                break;
            case 190:
                AudioManager.instance.PlaySingle(AudioManager.instance.wolfHowl);
                //wolf howl
                break;
            case 200:
                //witch gloop
                AudioManager.instance.playAmbients = false;
                AudioManager.instance.musicSource.Stop();
                break;
            case 201:
                AudioManager.instance.PlaySingle(AudioManager.instance.ikutursoAppears);
                //ikuturso appears
                break;
            case 620:
                AudioManager.instance.PlayLoop(AudioManager.instance.louhiSpell);
                //spell waiting sound
                break;
            case 343:
                //comeback to quit game, back to main music.
                AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);

                break;

        }
    }
    /// <summary>
    /// Create combat indicator.
    /// </summary>
    /// <param name="showIcon"> Whether the indicator icon is created. </param>
    internal void createCombatIndicator(GameObject parent, bool showIcon)
    {
        //determine the ID of the parent
        int parentID = 0;
        if (parent.name == "EncounterButton1")
        {
            // The position counter advances even when showIcon is false, so a hidden combat marker
            // still pushes later indicators on this button one step left.
            btn1Position++;
            parentID = btn1Position;
            btn1IsCombat = true;
        }
        else if (parent.name == "EncounterButton2")
        {
            btn2Position++;
            parentID = btn2Position;
            btn2IsCombat = true;
        }
        else if (parent.name == "EncounterButton3")
        {
            btn3Position++;
            parentID = btn3Position;
            btn3IsCombat = true;
        }
        else if (parent.name == "EncounterButton4")
        {
            btn4Position++;
            parentID = btn4Position;
            btn4IsCombat = true;
        }

        // instantiate a new indicator
        if (showIcon == true)
        {
            GameObject indicator = Instantiate(encounterConsequenceIndicatorPrefab);
            indicator.transform.SetParent(parent.transform, false);

            // change the parent's position by the indicator's size
            Vector3 parentPost = indicator.transform.position;
            indicator.name = "combatIndicator" + parentID;
            indicator.tag = "encounterConsequenceIndicators";
            indicator.transform.GetChild(0).gameObject.SetActive(false);
            // The combat indicator sits a third of the screen left of its spawn point, e.g. about
            // 639 px on a 1920 wide screen.
            parentPost = new Vector3(parentPost.x - (Screen.width * 0.333f), parentPost.y);
            indicator.transform.position = parentPost;
            // load all indicators
            consequenceIcons = Resources.LoadAll<Sprite>("Sprites/Encounters/Consequence/consequence_indicators");
            Sprite tempSprite = consequenceIcons.SingleOrDefault(s => s.name == "consequence_indicators_5");
            indicator.transform.GetChild(1).GetComponent<Image>().sprite = tempSprite;

        }
    }
    /// <summary>
    /// For specifics like mulitple consequences in one indicator
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="special"></param>
    /// <param name="value"></param>
    internal void createConsequenceIndicator(GameObject parent, EncounterConsequenceIndicator special, int value)
    {
        //determine the ID of the parent
        int parentID = 0;
        // A parent with any other name keeps parentID 0, which puts the indicator 0.042 * width to
        // the right of the first slot.
        if (parent.name == "EncounterButton1")
        {
            btn1Position++;
            parentID = btn1Position;
        }
        else if (parent.name == "EncounterButton2")
        {
            btn2Position++;
            parentID = btn2Position;
        }
        else if (parent.name == "EncounterButton3")
        {
            btn3Position++;
            parentID = btn3Position;
        }
        else if (parent.name == "EncounterButton4")
        {
            btn4Position++;
            parentID = btn4Position;
        }

        // instantiate a new indicator
        GameObject indicator = Instantiate(encounterConsequenceIndicatorPrefab);
        indicator.transform.SetParent(parent.transform, false);

        // change the parent's position by the indicator's size
        Vector3 parentPost = indicator.transform.position;
        indicator.name = "indicator" + parentID;
        indicator.tag = "encounterConsequenceIndicators";
        // Zero hides the number. Negative values already carry their minus sign, so only positives
        // get a "+" added.
        if (value == 0)
        {
            indicator.transform.GetChild(0).gameObject.SetActive(false);
        }
        else if (value > 0)
        {
            indicator.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "+" + value;
        }
        else if (value < 0)
        {
            indicator.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = "" + value;
        }
        // Each extra indicator on the same button moves one step left: offset = 0.042 * width * (1
        // - parentID). On a 1920 wide screen the first sits at 0, the second about 80.6 px left,
        // the third about 161.3 px left.
        parentPost = new Vector3(parentPost.x + ((Screen.width * 0.042f) - (parentID * (Screen.width * 0.042f))), parentPost.y);
        indicator.transform.position = parentPost;
        // load all indicators
        consequenceIcons = Resources.LoadAll<Sprite>("Sprites/Encounters/Consequence/consequence_indicators");
        Sprite tempSprite = null;
        // attackDie and defenseDie fall to default and get a null sprite. SingleOrDefault gives
        // null when no sprite has the name and throws if two share it.
        switch (special)
        {
            case EncounterConsequenceIndicator.attackMod:
                tempSprite = consequenceIcons.SingleOrDefault(s => s.name == "consequence_indicators_3");
                break;
            case EncounterConsequenceIndicator.defenseMod:
                tempSprite = consequenceIcons.SingleOrDefault(s => s.name == "consequence_indicators_2");
                break;
            case EncounterConsequenceIndicator.health:
                tempSprite = consequenceIcons.SingleOrDefault(s => s.name == "consequence_indicators_1");
                break;
            case EncounterConsequenceIndicator.food:
                tempSprite = consequenceIcons.SingleOrDefault(s => s.name == "consequence_indicators_0");
                break;
            case EncounterConsequenceIndicator.random:
                tempSprite = consequenceIcons.SingleOrDefault(s => s.name == "consequence_indicators_4");
                break;
            default:
                break;
        }
        indicator.transform.GetChild(1).GetComponent<Image>().sprite = tempSprite;
    }

    /// <summary>
    /// Call this when the encounter is done.
    /// </summary>
    public void endEncounter()
    {
        restartConsequenceIndicators();

        btn1TextHolder.text = "Continue";
        if (buttonThatWasPressed == 1 && btn1IsCombat == true)
        {
            // The indicator always goes on btn1, whichever button was pressed, because btn2 to
            // btn4 are hidden below and btn1 becomes the lone Continue button. This call also sets
            // btn1IsCombat as a side effect.
            createCombatIndicator(btn1, true);
        }
        if (buttonThatWasPressed == 2 && btn2IsCombat == true)
        {
            createCombatIndicator(btn1, true);
        }
        if (buttonThatWasPressed == 3 && btn3IsCombat == true)
        {
            createCombatIndicator(btn1, true);
        }
        if (buttonThatWasPressed == 4 && btn4IsCombat == true)
        {
            createCombatIndicator(btn1, true);
        }

        btn2.SetActive(false);
        btn3.SetActive(false);
        btn4.SetActive(false);
    }

    /// <summary>
    /// Resets all buttons to active.
    /// </summary>
    private void resetButtons()
    {
        btn1.SetActive(true);
        btn2.SetActive(true);
        btn3.SetActive(true);
        btn4.SetActive(true);
        //reset btn combat bools.
        if (buttonThatWasPressed == 1)
        {
            btn2IsCombat = false;
            btn3IsCombat = false;
            btn4IsCombat = false;
        }
        if (buttonThatWasPressed == 2)
        {
            btn1IsCombat = false;
            btn3IsCombat = false;
            btn4IsCombat = false;
        }
        if (buttonThatWasPressed == 3)
        {
            btn1IsCombat = false;
            btn2IsCombat = false;
            btn4IsCombat = false;
        }
        if (buttonThatWasPressed == 4)
        {
            btn1IsCombat = false;
            btn2IsCombat = false;
            btn3IsCombat = false;
        }

        btn1.GetComponent<Button>().interactable = true;
        btn2.GetComponent<Button>().interactable = true;
        btn3.GetComponent<Button>().interactable = true;
        btn4.GetComponent<Button>().interactable = true;

    }

    /// <summary>
    /// Restart the indicator space
    /// </summary>
    private void restartConsequenceIndicators()
    {
        // Counters go back to 0 so the next indicator on each button gets ID 1 and no offset.
        btn1Position = 0;
        btn2Position = 0;
        btn3Position = 0;
        btn4Position = 0;

        var objArray = GameObject.FindGameObjectsWithTag("encounterConsequenceIndicators");
        for (int i = 0; i < objArray.Length; i++)
        {
            // Destroy takes effect at the end of the frame, but indicators made later in the same
            // call are not in objArray, so they survive.
            Destroy(objArray[i]);
        }
    }

    /// <summary>
    /// Finally, toggle whether we want to leave the encounter or have ESC out. Toggle is kind of weird name for this.
    /// </summary>
    internal void toggleEncounterView(int id = 9999, bool animateClose = false)
    {
        // Buttons and indicators are reset whether the view is opening or closing.
        resetButtons();
        restartConsequenceIndicators();

        if (encounterShowing == true)
        {
            // Hide encounters
            if (animateClose == true)
            {
                StartCoroutine(closeEncounterWithAnimation());
            }
            else
            {
                encounterView.SetActive(false);
            }
            // The flag and map input change at once, while an animated close only hides the view
            // 0.5 s later.
            encounterShowing = false;
            gameController.canInteractWithMap = true;
            escButton.interactable = true;
        }
        else
        {

            //Toggle intro animation
            encounterView.SetActive(true);
            // Only ids that are multiples of ten play the Appear animation, e.g. 30 does and 73
            // does not. The default id 9999 gives 9999 % 10 = 9, so calls without an id never
            // animate.
            if (id % 10 == 0)
            {
                encounterView.GetComponentInChildren<Animator>().SetTrigger("Appear");

            }

            gameController.canInteractWithMap = false;
            // Show encounters
            encounterShowing = true;
            escButton.interactable = false;
        }

    }

    /// <summary>
    /// When closing encounter view, play the animation
    /// </summary>
    /// <returns></returns>
    private IEnumerator closeEncounterWithAnimation()
    {
        // resetButtons has just made the buttons interactable; they are turned off again so
        // nothing can be pressed during the half second close animation.
        btn1.GetComponent<Button>().interactable = false;
        btn2.GetComponent<Button>().interactable = false;
        btn3.GetComponent<Button>().interactable = false;
        btn4.GetComponent<Button>().interactable = false;
        btn1TextHolder.text = "Continue";
        btn2TextHolder.text = string.Empty;
        btn3TextHolder.text = string.Empty;
        btn4TextHolder.text = string.Empty;
        encounterView.GetComponentInChildren<Animator>().SetTrigger("Disappear");
        yield return new WaitForSeconds(0.5f);

        // Undo any scale the Disappear animation left on the first child before the view is
        // hidden.
        encounterView.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
        encounterView.SetActive(false);
    }

    /// <summary>
    /// When the combat encounter ends.
    /// </summary>
    public void resetEncounterCombatInfo()
    {
        buttonThatWasPressed = 0;
        btn1IsCombat = false;
        btn2IsCombat = false;
        btn3IsCombat = false;
        btn4IsCombat = false;
        // Throws if no encounter has been started yet, since launchedEncounter is still null.
        launchedEncounter.enemy = null;
        launchedEncounter.isCombat = false;
    }
    /// <summary>
    /// Setting the options for Buttons!
    /// </summary>
    public void setEncounterOptions()
    {
        //Change the Text!
        titleHolder.text = launchedEncounter.title;
        flavourTextHolder.text = launchedEncounter.flavourText;
        btn1TextHolder.text = launchedEncounter.btn1Txt;
        btn2TextHolder.text = launchedEncounter.btn2Txt;
        btn3TextHolder.text = launchedEncounter.btn3Txt;
        btn4TextHolder.text = launchedEncounter.btn4Txt;
        //Change the image as well
        imageHolder.sprite = launchedEncounter.sprite;
    }

    public Encounter getLaunchedEncounter()
    {
        // Null until startEncounter has run once.
        return launchedEncounter;
    }

}
