/*
 * Marks one clickable encounter point on the quest map and turns a click on it into a journey. A
 * click is accepted only while GameController allows map interaction. It clears the drawn paths,
 * charges one food if the player is standing still, and records the target in PlayerStatistics and
 * QuestController. It then sets PlayerMovement walking toward this object. When a collider enters
 * the marker, it starts the encounter and asks QuestController to spawn the next markers from the
 * nextEncounters list stored during the click. For certain quest and level pairs, a coroutine
 * halts the walk after a quarter second to show a whisper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapEncounterScript: MonoBehaviour
{
    private GameObject player;
    private PlayerMovement playerMovementScript;
    private EncounterController encounterController;
    private QuestController questController;
    private GameController gameController;
    private CombatController combatController;
    private TutorialController tutorialController;
    /// <summary>
    /// Encounter id handed to EncounterController.startEncounter on arrival; QuestController copies
    /// it from the MapEncounter data when spawning this marker.
    /// </summary>
    public int id;
    /// <summary>
    /// Position of this marker in the quest graph. QuestController matches it against
    /// possibleEncounters and against other markers' nextEncounters, and it becomes the current
    /// level when clicked.
    /// </summary>
    public int encounterLevel;
    public int nextPath;
    /// <summary>
    /// Levels reachable from here. On click, this list instance itself becomes
    /// QuestController.possibleEncounters, which decides what spawns after arrival.
    /// </summary>
    public List<int> nextEncounters;
    public MapEncounter mapEncounter;
    /// <summary>
    /// QuestController sets this to true only for markers spawned as current choices. Preview
    /// markers for later steps keep the prefab's value, and both the click and the trigger check
    /// it.
    /// </summary>
    public bool isClickable;
    private PlayerStatistics playerStatistics;
    internal Regions currentRegion;
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find returns null for a missing name, so these lines throw if any named
        // object is absent from the scene.
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerMovementScript = player.GetComponent<PlayerMovement>();
        encounterController = GameObject.Find("EncounterController").GetComponent<EncounterController>();
        questController = GameObject.Find("QuestController").GetComponent<QuestController>();
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        combatController = GameObject.Find("CombatController").GetComponent<CombatController>();

        tutorialController = GameObject.Find("TutorialController").GetComponent<TutorialController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnMouseUp()
    {
        // A small check to not allow clicking when we should not be able to, avoids multiple encounter trigger bugs.
        if (gameController.canInteractWithMap && isClickable)
        {
            questController.destroyPaths();
            // Cleared at once so a second click before arrival is ignored; nothing in this script
            // sets it back.
            gameController.canInteractWithMap = false;
            if (gameController.isTutorial)
            {
                gameController.tutorialPanel.SetActive(false);
                gameController.isTutorial = false;
                gameController.shamanGlow.Stop();
            }
            // Disable skill button interaction, can only be used while moving
            GameObject skillButton = GameObject.Find("SkillButton");
            if (skillButton != null)
            {
                Button skill = skillButton.GetComponentInChildren<Button>();
                skill.interactable = false;
            }
            // isTutorial was cleared just above in either case, so this block runs on every
            // accepted click.
            if (!gameController.isTutorial)
            {
                // Food is charged only when the player is standing still, so a click while already
                // moving costs nothing extra.
                if (playerMovementScript.move == false)
                {
                    playerStatistics.removeHunger(1);
                    gameController.updateFoodIcons();
                    playerStatistics.checkModifiers();
                }
                // Disable the tutorial learning hunger, when the player moves food will automatically be removed and another message is in queue
                if (tutorialController.hungerTutorialState != 0)
                {
                    if (tutorialController.hungerTutorialObj.activeInHierarchy)
                    {
                        tutorialController.hungerTutorialObj.SetActive(false);
                    }
                }
            }

            // Records the destination marker's position before the walk starts.
            playerStatistics.position = gameObject.transform.position;
            playerStatistics.encounterLevel = encounterLevel;
            questController.currentEncounterLevel = encounterLevel;
            // After arrival, nextLevel spawns markers for exactly these levels.
            questController.possibleEncounters = nextEncounters;
            questController.currentEncounter = mapEncounter;

            // PlayerMovement walks toward this object each frame until OnTriggerEnter clears move
            // and target.
            playerMovementScript.target = gameObject;
            playerMovementScript.move = true;

            // Checked after movement has started, so a dead player is stopped again in the same
            // call and game over runs instead of any whisper.
            if (playerStatistics.dead == true)
            {
                gameController.gameOver();
                playerMovementScript.move = false;
                playerMovementScript.target = null;
            }
            else
            {
                ///////////////////// TIETOUTEDOSTUKSIA /////////////////////
                // Quest 2: Kantamäen potkija - Ahti
                // After wolf's den encounter, activate whisper
                if (questController.currentQuestId == 7 && encounterLevel == 9)
                {
                    // Each quest id and encounter level pair below selects one whisper id, from 0
                    // to 5 in order.
                    StartCoroutine(whisperCoroutine(0));
                }
                
                if (questController.currentQuestId == 7 && encounterLevel == 17)
                {
                    StartCoroutine(whisperCoroutine(1));
                }

                // Quest 3: Himaan saattaja - Nyyrikki
                // After forest elk petri meeting and after poisoned water encounter
                if (questController.currentQuestId == 8 && encounterLevel == 8)
                {
                    StartCoroutine(whisperCoroutine(2));
                }
                if (questController.currentQuestId == 8 && encounterLevel == 13)
                {
                    StartCoroutine(whisperCoroutine(3));
                }

                // Quest 4: Talikynsien sankari - Tapio
                // After first river bear encounter and after third magic forest spirits visit
                if (questController.currentQuestId == 9 && encounterLevel == 3)
                {
                    StartCoroutine(whisperCoroutine(4));
                }
                if (questController.currentQuestId == 9 && encounterLevel == 10)
                {
                    StartCoroutine(whisperCoroutine(5));
                }
                ///////////////////// TIETOUTEDOSTUKSET PÄÄTTYY /////////////////////

            }
        }
    }

    /// <summary>
    /// Lets the player move for 0.25 seconds, then halts movement and shows the whisper; nothing
    /// here restarts movement.
    /// </summary>
    IEnumerator whisperCoroutine(int whisperId)
    {
        yield return new WaitForSeconds(0.25f);
        playerMovementScript.move = false;
        gameController.showLouhiWhisper(whisperId);
    }

    /// <summary>
    /// Runs for any collider that enters this marker's trigger, not only the player's; isClickable
    /// filters out the preview markers.
    /// </summary>
    void OnTriggerEnter(Collider other) {

        if (isClickable)
        {
            // The encounter starts before movement stops and before nextLevel. nextLevel respawns
            // all markers after half a second, which destroys this one too.
            encounterController.startEncounter(id);
            
            // Stop movement
            playerMovementScript.target = null;
            playerMovementScript.move = false;
            questController.currentPath = nextPath;
            combatController.currentRegion = currentRegion;
            questController.nextLevel();
        }
    }

}
