/*
 * Runs a quest on the map: it loads quest data, picks the map sprite, start position and static
 * base bonuses by the quest's god, and spawns encounter markers with dotted paths. startQuest,
 * startQuestWithId, nextQuest and previousQuest reset the shared state. resetVariables clears
 * initializedEncounters, so the next nextLevel call seeds possibleEncounters from the quest's
 * startingEncounters. After that, MapEncounterScript replaces possibleEncounters on each click and
 * calls nextLevel on arrival. spawnNextEncounters rebuilds every marker, removes duplicates and
 * draws paths, waiting a frame between steps because Destroy takes effect only at the end of a
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuestController : MonoBehaviour
{
    /// <summary>
    /// True only while a fade from black runs inside the quest-change coroutines.
    /// </summary>
    public bool fadingIn = false;
    /// <summary>
    /// Level of the encounter just clicked; drawPaths skips future paths that start from it.
    /// </summary>
    public int currentEncounterLevel = 0;
    /// <summary>
    /// Levels of the markers spawned as current choices. It is set from startingEncounters on the
    /// first nextLevel after a reset, and later from the clicked marker's nextEncounters.
    /// </summary>
    public List<int> possibleEncounters;
    public int currentPath;
    private int nextPath;
    public Quest currentQuest;
    public MapEncounter currentEncounter;
    public GameObject spritePrefab;
    public GameObject masterCanvas;
    private GameController gameController;
    private PlayerStatistics playerStatistics;
    private FadeTransitionController fadeTransitionController;
    private SpriteRenderer mapSprite;
    private GameObject player;
    [SerializeField] private Vector3 gameStartQuestStartPosition;
    [SerializeField] private Vector3 ahtiQuestStartPosition;
    [SerializeField] private Vector3 nyyrikkiQuestStartPosition;
    [SerializeField] private Vector3 tapioQuestStartPosition;

    /// <summary>
    /// Gate that lets nextLevel seed possibleEncounters only once per quest start.
    /// </summary>
    private bool initializedEncounters = false;

    /// <summary>
    /// The two endpoints of the path segment being drawn; drawPaths overwrites both before each
    /// duplicateObject call.
    /// </summary>
    [SerializeField] private Transform[] points = new Transform[2];
    [SerializeField] private GameObject currentPathPrefab;
    [SerializeField] private GameObject futurePathPrefab;
    private HudStatsController hudStatsController;
    /// <summary>
    /// Mirrors playerStatistics.questId after startQuest and the increment and decrement helpers;
    /// MapEncounterScript reads it to pick whispers.
    /// </summary>
    public int currentQuestId { get; set; }

    private void Awake()
    {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();
        fadeTransitionController = GameObject.Find("FadeTransitionController").GetComponent<FadeTransitionController>();
        hudStatsController = GameObject.Find("HudController").GetComponent<HudStatsController>();
        mapSprite = GameObject.Find("MapSprite").GetComponent<SpriteRenderer>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    public void resetVariables()
    {
        currentEncounterLevel = 0;
        currentPath = 0;
        nextPath = 0;
        currentQuest = null;
        currentEncounter = null;
        currentEncounterLevel = 0;
        possibleEncounters = null;

        initializedEncounters = false;
    }

    public void startQuest()
    {
        // Hotfix to fix Nullreference exceptions?
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();
        gameController = GameObject.Find("GameController").GetComponent<GameController>();

        currentQuestId = playerStatistics.questId;
        // Must run before nextLevel so possibleEncounters is reseeded from the new quest's
        // startingEncounters.
        resetVariables();
        currentQuest = QuestLibrary.Instance.getQuest(currentQuestId);
        gameController.resetUIForQuestChange();

        // Set correct music and ambient sounds when starting a quest.
        AudioManager.instance.musicSource.enabled = true;
        AudioManager.instance.playAmbients =  true;
        AudioManager.instance.musicSource.clip = AudioManager.instance.worldMusic;
        AudioManager.instance.musicSource.Play();

        hudStatsController.initController();

        // Checks the God of the current Quest, used to customize appropriate initial values and the Background Map
        checkCurrentQuestGod();

        // Runs after checkCurrentQuestGod has set the static bonuses for this god.
        playerStatistics.resetBaseStats();
        // Quests 5 and 8 are first initial battles between gods, food is refreshed
        if (currentQuestId == 4 || currentQuestId == 7)
        {
            playerStatistics.resetFoodBetweenGods();
        }
        // Written after the resets, so the save holds the quest's starting state before any marker
        // exists.
        playerStatistics.SaveGame();
        destroyPaths();
        nextLevel();
    }
    public void checkCurrentQuestGod()
    {
        // Every call leaves the tutorial off, whatever the quest's god.
        gameController.isTutorial = false;
        if(currentQuest.god == God.Ahti)
        {
            setPlayerAndMapForQuestStart("ahtiMap", ahtiQuestStartPosition);
            PlayerStatistics.BASE_BONUS_ATT = 3;
            PlayerStatistics.BASE_BONUS_DEF = 3;
        } else if (currentQuest.god == God.Nyyrikki)
        {
            setPlayerAndMapForQuestStart("nyyrikkiMap", nyyrikkiQuestStartPosition);
            PlayerStatistics.BASE_BONUS_ATT = 4;
            PlayerStatistics.BASE_BONUS_DEF = 4;
        } else if (currentQuest.god == God.Tapio)
        {
            setPlayerAndMapForQuestStart("tapioMap", tapioQuestStartPosition);
            PlayerStatistics.BASE_BONUS_ATT = 5;
            PlayerStatistics.BASE_BONUS_DEF = 5;
            // With goldDefenseBonus, the Tapio defence base rises from 5 to 6.
            if(playerStatistics.goldDefenseBonus)
            {
                PlayerStatistics.BASE_BONUS_DEF = 6;
            }
        } else if (currentQuest.god == God.None)
        {
            // Set initial player and map starting position for startup encounters
            setPlayerAndMapForQuestStart("ahtiMap", gameStartQuestStartPosition);
        }
    }
    private void setPlayerAndMapForQuestStart(string mapFileName, Vector3 startPosition)
    {
        player.transform.position = startPosition;
        // Loads from a Resources folder, for example Sprites/Map/Maps/tapioMap. Resources.Load
        // returns null for a missing asset, which leaves the map without a sprite.
        mapSprite.sprite = Resources.Load<Sprite>("Sprites/Map/Maps/" + mapFileName);
    }
    // Starts a quest with a given id, called from others scripts
    public IEnumerator startQuestWithId(int id)
    {
        // Unlike startQuest, this path skips the god setup, stat reset and save; it only swaps the
        // quest data and restarts the markers while the screen is black.
        fadingIn = false;
        masterCanvas.SetActive(false);
        yield return StartCoroutine(fadeTransitionController.fadeToBlackScreen(FadeTransitionController.FADE_MEDIUMSLOW));
        destroyEncounters();
        resetVariables();
        playerStatistics.questId = id;
        currentQuest = QuestLibrary.Instance.getQuest(playerStatistics.questId);
        
        gameController.resetUIForQuestChange();

        // Faster fading after the fail quest choice
        fadingIn = true;
        yield return StartCoroutine(fadeTransitionController.fadeFromBlackScreen(FadeTransitionController.FADE_MEDIUM, false));
        fadingIn = false;
        // resetVariables above cleared initializedEncounters, so this seeds possibleEncounters
        // from the new quest's starting encounters.
        nextLevel();
    }

    // Initialize the next quest by incrementing the id.
    public IEnumerator nextQuest()
    {
        fadingIn = false;
        masterCanvas.SetActive(false);
        // The quest switch happens only once the screen is fully black; masterCanvas stays hidden
        // and is not re-enabled here.
        yield return StartCoroutine(fadeTransitionController.fadeToBlackScreen(FadeTransitionController.FADE_MEDIUMSLOW));

        destroyEncounters();
        // The id changes before startQuest, which reads it back from playerStatistics.
        incrementQuestId();
        startQuest();
        fadingIn = true;
        yield return StartCoroutine(fadeTransitionController.fadeFromBlackScreen(FadeTransitionController.FADE_MEDIUM,false));
        fadingIn = false;
    }

    // Go to the previous quest
    public IEnumerator previousQuest()
    {
        fadingIn = false;
        masterCanvas.SetActive(false);
        yield return StartCoroutine(fadeTransitionController.fadeToBlackScreen(FadeTransitionController.FADE_MEDIUMSLOW));

        destroyEncounters();
        decrementQuestId();
        startQuest();
        fadingIn = true;
        yield return StartCoroutine(fadeTransitionController.fadeFromBlackScreen(FadeTransitionController.FADE_MEDIUM,false));
        fadingIn = false;
    }

    // If maximum quests reached, do nothing, else increment by one and add an unlock point.
    private void incrementQuestId()
    {
        // Clamped at QuestLibrary.MAXIMUMQUESTS: at the maximum the id stays and no unlock point
        // is added. Below it, for example, 3 becomes 4 and one point is granted.
        if (playerStatistics.questId >= QuestLibrary.MAXIMUMQUESTS)
        {
            playerStatistics.questId = QuestLibrary.MAXIMUMQUESTS;
        }
        else
        {
            playerStatistics.questId++;
            playerStatistics.addUnlockPoints(1);
        }
        currentQuestId = playerStatistics.questId;
    }

    // Does the opposite, for one quest.
    private void decrementQuestId()
    {
        // At 0 the id stays 0 and no point is taken; otherwise, for example, 4 becomes 3 and one
        // unlock point is removed.
        if (playerStatistics.questId > 0)
        {
            playerStatistics.questId--;
            playerStatistics.removeUnlockPoints(1);
        }
        else
        {
            playerStatistics.questId = 0;
        }
        currentQuestId = playerStatistics.questId;
    }

    public void restartCurrentQuest()
    {
        // Replays the quest stored in playerStatistics.questId from its starting encounters.
        destroyEncounters();
        startQuest();
    }

    public void nextLevel()
    {
        // Only the first call after resetVariables reads startingEncounters; later calls keep the
        // list the clicked marker stored.
        if(!initializedEncounters)
        {
            possibleEncounters = currentQuest.startingEncounters;
            initializedEncounters = true;
        }

        StartCoroutine(spawnNextEncounters());
    }

    public IEnumerator spawnNextEncounters()
    {
        // The half-second wait comes before any marker is removed. The yield after
        // destroyEncounters lets those deferred Destroy calls finish before new markers are
        // counted by tag.
        yield return new WaitForSeconds(.5f);
        destroyEncounters();

        yield return null;

        // For each current choice, one clickable marker spawns, then one preview marker per level
        // in its nextEncounters. Previews do not get isClickable set here.
        foreach (MapEncounter encounter in currentQuest.encounterList)
        {
            if (possibleEncounters.Contains(encounter.encounterLevel))
            {
                // Spawn prefab at encounter position
                GameObject newEncounter = Instantiate(spritePrefab, encounter.position, spritePrefab.transform.rotation);
                MapEncounterScript encounterComponent = newEncounter.GetComponent<MapEncounterScript>();
                encounterComponent.id = encounter.id;
                encounterComponent.encounterLevel = encounter.encounterLevel;
                encounterComponent.currentRegion = encounter.region;
                encounterComponent.nextEncounters = encounter.nextEncounters;
                encounterComponent.mapEncounter = encounter;
                // The name carries the level, which the duplicate pass below relies on.
                newEncounter.name = "MapEncounter-" + encounterComponent.encounterLevel;

                // assign encounter icon
                newEncounter.GetComponent<SpriteRenderer>().sprite = encounter.sprite;
                encounterComponent.isClickable = true;
                
                foreach(int nextEncounterId in encounter.nextEncounters)
                {
                    // The Contains check skips levels whose lookup does not match an entry in
                    // encounterList.
                    if (currentQuest.encounterList.Contains(currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId)))
                    {
                        // Spawn prefab at encounter position
                        newEncounter = Instantiate(spritePrefab, currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId).position, spritePrefab.transform.rotation);
                        encounterComponent = newEncounter.GetComponent<MapEncounterScript>();
                        encounterComponent.id = currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId).id;
                        encounterComponent.encounterLevel = currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId).encounterLevel;
                        encounterComponent.currentRegion = currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId).region;
                        encounterComponent.nextEncounters = currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId).nextEncounters;
                        encounterComponent.mapEncounter = currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId);
                        newEncounter.name = "MapEncounter-" + encounterComponent.encounterLevel;

                        // assign encounter icon
                        newEncounter.GetComponent<SpriteRenderer>().sprite = currentQuest.findEncounterInListWithEncounterLevel(nextEncounterId).sprite;
                    }
                }
            }
        }

        // Check for duplicates and destroy them
        GameObject[] spawnedEncountersArray = GameObject.FindGameObjectsWithTag("MapEncounter");
        List<GameObject> spawnedEncounters = new List<GameObject>();
        for(int i = 0; i < spawnedEncountersArray.Length; i++)
        {
            spawnedEncounters.Add(spawnedEncountersArray[i]);
        }
        List<string> nameList = new List<string>();
        foreach (GameObject x in spawnedEncounters)
        {
            if(!nameList.Contains(x.name))
            {
                nameList.Add(x.name);
            }
            else
            {
                if (!x.GetComponent<MapEncounterScript>().isClickable)
                {
                    Destroy(x);
                }
            }
        }
        nameList.Clear();

        // One more frame lets the duplicate removals take effect before drawPaths searches by tag
        // again.
        yield return null;
        drawPaths();
    }

    private void drawPaths()
    {
        // get player position
        // Draw path connecting them
        points[0] = player.transform;
        
        // Go through spawned encounters, find at least one that has been spawned as next encounter(s)
        GameObject[] spawnedEncountersArray = GameObject.FindGameObjectsWithTag("MapEncounter");

        foreach (GameObject x in spawnedEncountersArray)
        {
            MapEncounterScript xComponent = x.GetComponent<MapEncounterScript>();

            // If next encounter in the list, draw path to it
            if (possibleEncounters.Contains(xComponent.encounterLevel))
            {
                points[1] = xComponent.transform;
                duplicateObject(4, currentPathPrefab);
            }
        }

        // Next draw future paths between encounters
        foreach (GameObject fromEncounter in spawnedEncountersArray)
        {
            foreach (GameObject toEncounter in spawnedEncountersArray)
            {
                // Don't draw paths between current pos and following encounters
                if (isEncounterConnected(fromEncounter, toEncounter) && currentEncounterLevel != fromEncounter.GetComponent<MapEncounterScript>().encounterLevel)
                {
                    MapEncounterScript toEncounterComponent = toEncounter.GetComponent<MapEncounterScript>();
                    points[0] = fromEncounter.transform;
                    points[1] = toEncounterComponent.transform;
                    duplicateObject(4, futurePathPrefab);
                }
            }
        }
    }

    /// <summary>
    /// Connection is one-way: true only if the target's level appears in the first marker's
    /// nextEncounters.
    /// </summary>
    private bool isEncounterConnected(GameObject encounter, GameObject targetEncounter)
    {
        MapEncounterScript encounterComponent = encounter.GetComponent<MapEncounterScript>();
        MapEncounterScript targetEncounterComponent = targetEncounter.GetComponent<MapEncounterScript>();

        GameObject[] spawnedEncountersArray = GameObject.FindGameObjectsWithTag("MapEncounter");

        for (int i = 0; i < encounterComponent.nextEncounters.Count; i++)
        {
            if (encounterComponent.nextEncounters[i] == targetEncounterComponent.encounterLevel)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Places howmany evenly spaced copies strictly between points[0] and points[1]. After the
    /// increment, 4 becomes 5, so copies land at 1/5, 2/5, 3/5 and 4/5 of the segment, and neither
    /// endpoint gets one. The outer loop runs once because points has two entries.
    /// </summary>
    public void duplicateObject(int howmany, GameObject pathPrefab)
    {
        howmany++;
        for (int element = 0; element < points.Length - 1; element++)
        {
            for (int index = 1; index < howmany; index++)
            {
                Vector3 newPos = this.points[element].position + (index * (this.points[element + 1].position - this.points[element].position) / howmany);
                var duplicate = Instantiate(pathPrefab, newPos, pathPrefab.transform.rotation);
                // Every dot is named after the end point's position; destroyPaths finds dots by
                // the Path tag, which must come from the prefab.
                duplicate.name = "Path" + points[1].position;
            }
        }
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so these objects stay findable by tag until
    /// then.
    /// </summary>
    public void destroyEncounters()
    {
        GameObject[] spawnedEncounters = GameObject.FindGameObjectsWithTag("MapEncounter");
        foreach (GameObject encounter in spawnedEncounters)
        {
            Destroy(encounter);
        }
    }

    /// <summary>
    /// MapEncounterScript calls this on each accepted click, so only paths for the new choices
    /// appear after arrival.
    /// </summary>
    public void destroyPaths()
    {
        GameObject[] spawnedPaths = GameObject.FindGameObjectsWithTag("Path");
        foreach (GameObject path in spawnedPaths)
        {
            Destroy(path);
        }
    }
}
