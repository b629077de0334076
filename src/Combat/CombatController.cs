/*
 * Runs one dice fight between the player and a single enemy, one attacker and one defender per
 * turn. setupCombat copies the enemy's stats, sizes the cooldown arrays and builds the skill
 * buttons. startCombat fades the view in, creates the heart icons and starts newRound. Each turn,
 * playerAttackTurn throws the base dice and shows the sums. A skill button (combatActionN) then
 * starts playerEndAttackTurn, which adds or removes dice, applies modifiers and skill effects, and
 * hands both sums to compareResults. The damage coroutines flow into checkTickDamage, which either
 * ends the fight or calls endRound and cleanUpTurn; cleanUpTurn flips playerAttacking and starts
 * the next newRound. Dice and hearts are found again by GameObject names built from their
 * positions, so names and list indexes must stay in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

/// <summary>
/// Calls GetComponent for EnemySpecialHoverController on its own GameObject, so that component must
/// sit on the same object as this one.
/// </summary>
public class CombatController : MonoBehaviour
{
    [Header("Controllers & views")]
    public GameObject gameController;
    public GameObject mapControllerObject;
    public GameObject encounterController;
    /// <summary>
    /// Shown by startCombat once the fade reaches full black. Hidden by cleanUpCombat only when the
    /// player survived. The D and F debug keys in Update work only while it is active in the
    /// hierarchy.
    /// </summary>
    public GameObject combatView;

    [Header("UI: Player stats")]
    public TextMeshProUGUI playerHealthText;
    public TextMeshProUGUI playerAttackText;
    public TextMeshProUGUI playerDefenseText;

    [Header("UI: Enemy stats")]
    public TextMeshProUGUI enemyHealthText;
    public TextMeshProUGUI enemyAttackText;
    public TextMeshProUGUI enemyDefenseText;

    [Header("Character images")]
    public Image enemyImage;
    public Image playerImage;

    [Header("UI: Background image")]
    public Image backgroundImage;

    [Header("UI: panels")]
    public GameObject attackPanel;

    [Header("UI: buttons ")]
    GameObject actionButton1;
    GameObject actionButton2;
    GameObject actionButton3;
    GameObject actionButton4;
    public GameObject throwButton;
    public TextMeshProUGUI throwButtonText;

    [Header("UI: ghost dice ")]
    public GameObject playerGhostDie1;
    public GameObject playerGhostDie2;
    public TextMeshProUGUI playerGhostHoverOverText;
    public Image playerGhostHoverOverValueIndicator;
    public GameObject enemyGhostDie1;
    public GameObject enemyGhostDie2;

    [Header("UI: die and holders ")]
    public GameObject diePrefab;
    /// <summary>
    /// Parents for the real and ghost dice. Each die is offset to the right of the prefab's default
    /// position by a multiple of 7% of the screen width.
    /// </summary>
    public GameObject playerDieHolder;
    public GameObject enemyDieHolder;

    [Header("UI: sum & modifier texts ")]
    public TextMeshProUGUI enemySumText;
    public TextMeshProUGUI playerSumText;
    public TextMeshProUGUI playerModifierText;
    public TextMeshProUGUI enemyModifierText;

    [Header("UI: HP")]
    public GameObject hpHolder;
    public GameObject healthIconPrefab;
    /// <summary>
    /// Creation order runs from the highest heart number down. Entry k sits k steps from the
    /// holder's origin and is named with the number max−k; for example, with 5 hearts, entry 0 is
    /// "playerCombatHP5" and entry 4 is "playerCombatHP1". The add and remove coroutines index this
    /// list by health value, while other code looks hearts up by name.
    /// </summary>
    private List<GameObject> playerHealthIcons = new List<GameObject>();
    private List<GameObject> enemyHealthIcons = new List<GameObject>();

    [Header("UI: Skills")]
    public GameObject attackHolder;
    public GameObject skillPrefab;

    [Header("UI: Player throw values")]
    public GameObject playerModifierValue;

    [Header("UI: Enemy throw values")]
    public GameObject enemyModifierValue;
    /// <summary>
    /// Filled by getAnimators in Start. Their speed is set once from the inspector timing
    /// modifiers.
    /// </summary>
    Animator playerModifierValueAnimator;
    Animator enemyModifierValueAnimator;

    [Header("UI: Turn indicators")]
    public GameObject topTurnIndicator;
    public GameObject turnIndicator;
    Animator turnIndicatorAnimator;

    [Header("UI: Hit indicators")]
    public GameObject hitIndicator;

    Animator button1Animator;
    Animator button2Animator;
    Animator button3Animator;
    Animator button4Animator;
    Animator enemyImageAnimator;
    Animator playerImageAnimator;

    [Header("Combat booleans ")]
    public bool combatPaused;
    public bool enemyDead;

    /// <summary>
    /// Die values in throw order. Index k belongs to the GameObject "playerDie"+(k+1). Destroying a
    /// die removes only its object and its share of the sum, and leaves the value in the list, so
    /// later positions and names stay aligned until cleanUpDiceAfterTurn clears everything.
    /// </summary>
    public List<int> playerThrownDice = new List<int>();
    public List<int> enemyThrownDice = new List<int>();

    /// <summary>
    /// Assigned from PlayerStatistics in setPlayerSkills. Each slot's Skill.active flag marks the
    /// skill chosen this turn, which attackSkillActive and defenceSkillActive read.
    /// </summary>
    private List<Skill> skillsAttList;
    private List<Skill> skillsDefList;
    private List<Skill> enemySkills;
    /// <summary>
    /// Created anew in setupCombat for each enemy. Decides which enemy skills are active in a turn
    /// and is asked about passive skills throughout the turn logic.
    /// </summary>
    private EnemySkillController enemySkillController;

    /// <summary>
    /// Extra dice the chosen skills give for the player's attack throw. addDiceToPlayer caps the
    /// value above at MAX_ADDITIONAL_DICE but not below, and a negative value removes dice in
    /// playerEndAttackTurn. The attack branch of cleanUpTurn zeroes it, so dice added for the other
    /// role during a turn carry into that role's next turn.
    /// </summary>
    int playerAttackDiceAmount;
    int playerDefenseDiceAmount;
    /// <summary>
    /// Running total of the player's dice plus modifier for the current exchange. Dice removals and
    /// rerolls adjust it; cleanUpTurn zeroes it.
    /// </summary>
    int playerSumValue;
    /// <summary>
    /// Modifier added to the player's sum on attack turns. newRound adds the pending temp bonus to
    /// it, and playerAttackTurn folds it into the sum and then zeroes it. Hover previews add to it,
    /// and hover exit sets it back to 0.
    /// </summary>
    int playerBonusAttackVal;
    int playerBonusDefenceVal;
    /// <summary>
    /// Modifier changes from chosen skills, kept apart from the stat bonus until they are applied.
    /// Skills picked on an attack turn can set the defence value here, and newRound adds it at the
    /// start of the next defence turn.
    /// </summary>
    int playerTempBonusDefenceVal;
    int playerTempBonusAttackVal;
    /// <summary>
    /// Added to the player's stat bonus when cleanUpTurn resets the bonus. Zeroed in cleanUpCombat.
    /// </summary>
    int staticAttackBonusPlayer;
    int staticDefenseBonusPlayer;
    /// <summary>
    /// Preview state. hoverDice and hoverValue describe the current role's dice and modifier for
    /// the hovered skill; the Next values describe the other role's change. A negative hoverDice
    /// means dice at positions beyond −hoverDice would be taken away.
    /// </summary>
    int hoverDice;
    int hoverDiceNext;
    int hoverValue;
    int hoverValueNext;
    bool hovering;

    EnemyLibrary.Enemy enemy;
    /// <summary>
    /// Current enemy health. It reaches 0 or below on defeat, and several checks compare it with
    /// enemyMaxHealth or with fixed thresholds.
    /// </summary>
    int enemyHealthValue;
    int enemyAttackStat;
    int enemyDefenseStat;
    /// <summary>
    /// Extra enemy dice for the attack throw. playerEndAttackTurn and the ghost dice read it, and
    /// cleanUpTurn zeroes it. Internal, so it is reachable from other classes in the same assembly.
    /// </summary>
    internal int enemyAttackDiceAmount;
    internal int enemyDefenseDiceAmount;
    int enemySumValue;
    /// <summary>
    /// Pending enemy modifier changes. playerEndAttackTurn copies the one for the current role into
    /// the bonus value and adds it to the enemy sum.
    /// </summary>
    internal int enemyTempBonusDefenseVal;
    internal int enemyTempBonusAttackVal;
    internal int enemyBonusDefenseVal;
    internal int enemyBonusAttackVal;

    int enemyId;
    int enemyMaxHealth;
    int playerMaxHealth;

    /// <summary>
    /// Damage counted as one point per unit. Hearts are removed one at a time in loops that run
    /// `damage` times.
    /// </summary>
    static int DMG_CONST = 1;
    /// <summary>
    /// Number of dice in the first throw of a turn. playerEndAttackTurn treats list entries from
    /// this index on as the newly added dice.
    /// </summary>
    public static int BASE_DICE_AMOUNT = 2;
    /// <summary>
    /// Left at the default 0. Together with MAX_ADDITIONAL_DICE it bounds the ghost dice count, so
    /// at most two ghost dice are shown.
    /// </summary>
    public static int MIN_ADDITIONAL_DICE;
    public static int MAX_ADDITIONAL_DICE = 2;

    /// <summary>
    /// Reloaded by each getDieSpriteByColor call rather than cached, because red and blue dice
    /// share this one field.
    /// </summary>
    Sprite[] diceAtlas;
    Sprite[] combatUiAtlas;

    private Sprite[] sumBackgroundImageAtlas;
    private Sprite[] diceBackgroundImageAtlas;
    private Sprite[] turnIndicatorAtlas;

    public bool playerAttacking = true;
    bool playerThrow = true;

    /// <summary>
    /// Ten sprite swaps at 0.1 s each give about one second of tumbling before the real value
    /// appears.
    /// </summary>
    int diceRollsInAnimation = 10;

    int thrownDie1Value;
    int thrownDie2Value;

    /// <summary>
    /// Case labels of the damageAnimations switch: 1 player hits enemy, 2 enemy hits player, 3
    /// block, 4 counter, 5 enemy bleed, 6 player bleed, 7 heal, 8 self damage, 9 poison, 10
    /// plunder. A value changed here must also change in that switch.
    /// </summary>
    static int PLAYER = 1, ENEMY = 2, BLOCK = 3, COUNTER = 4, ENEMY_BLEED = 5, PLAYER_BLEED = 6, PLAYER_HEAL = 7, SELF_DAMAGE = 8, PLAYER_POISON = 9, PLUNDER = 10;

    /// <summary>
    /// A slot whose skill has this exact name counts as empty in setButtons: slot 1 keeps only a
    /// description, and slots 2 to 4 are hidden.
    /// </summary>
    static string defaultSkillText = "Default skill";

    /// <summary>
    /// Dice hidden during a negative-dice preview. They are kept here because GameObject.Find
    /// cannot locate inactive objects, so this list is the only way to reactivate them.
    /// </summary>
    List<GameObject> listOfDisabledDice = new List<GameObject>();

    /// <summary>
    /// Allows one skill choice per turn. combatActionN sets it and cleanUpTurn clears it, and every
    /// hover method does nothing while it is set.
    /// </summary>
    bool hasChosenSkill;
    /// <summary>
    /// Grows by one in each newRound, for attack and defence turns alike. Status durations (bleed,
    /// borrowed time, curse) are measured in these turns.
    /// </summary>
    internal int turnCounter;

    float ghostAlphaFloat = 0.255f;

    TMP_FontAsset attackDiceFont;
    TMP_FontAsset defenceDiceFont;

    [Header("UI: Skill glow particles")]
    public GameObject skillParticle1;
    public GameObject skillParticle2;
    public GameObject skillParticle3;

    [Header("UI: Throw particles")]
    public GameObject throwParticle;

    ParticleSystem.MainModule mainModuleAttack;
    ParticleSystem.MainModule mainModuleDefence;

    [Header("UI: Skill speciality stuff")]
    public GameObject AffectedBySkillHolderEnemy;
    public GameObject AffectedBySkillHolder;
    bool enemyBleeding;
    /// <summary>
    /// Bleed timing. A status started on turn t ticks in the first checkTickDamage where
    /// turnCounter ≥ t + 2; a bite on turn 3 therefore bleeds on turn 5. The used flags stop the
    /// status from being applied again until the tick clears them.
    /// </summary>
    bool usedFeralBiteSkill;
    int turnUsedFeralBite;
    int feralBiteTurnMod = 2;
    bool usedPlayerBleedSkill;
    bool playerBleeding;
    int turnPlayerBleedStarted;
    int playerBleedTurnMod = 2;
    /// <summary>
    /// Set elsewhere. After a fight against either netherfolk enemy it lets cleanUpCombat start a
    /// follow-up encounter when questId is 7, and is then cleared.
    /// </summary>
    public bool tonttuGivesHintAfterCombat;
    /// <summary>
    /// Borrowed time and the curse each add one damage to enemy hits. endRound clears them at the
    /// end of a defence turn other than the one in which they were set.
    /// </summary>
    bool usedBorrowedTime;
    bool curseOfAgony;
    int borrowedTimeTurnMod = 2;
    int curseOfAgonyTurnMod = 2;
    int turnUsedBorrowedTime;
    int turnUsedCurseOfAgony;
    bool isTutorial;

    [Header("Other variables and stuff")]
    private PlayerStatistics playerStatistics;
    /// <summary>
    /// True while a damageAnimations case is playing its wait.
    /// </summary>
    bool animationStarted;

    [Header("Combat speed variables")]
    [Tooltip("Wait times like when values show up")] [Range(0, 1)] public float waitTimeModifier = 1;
    [Tooltip("Speed of the Attack/Defend indicator move animation")] [Range(1, 2)] public float indicatorAnimationTimeModifier = 1;
    [Tooltip("Speed of the value moving animations")] [Range(1, 2)] public float valuesAnimationTimeModifier = 1;
    [Tooltip("Speed of the skills fading animation")] [Range(1, 2)] public float skillsAnimationTimeModifier = 1;
    [Tooltip("Speed of the dmg take animation")] [Range(1, 2)] public float takeDmgAnimationTimeModifier = 1;
    /// <summary>
    /// Used twice in endCombatVictory: once before the fade starts and once as the fade's hold
    /// time.
    /// </summary>
    [Tooltip("Wait time for the combat victory")] [Range(0, 15)] public float combatVictoryWait = 2;

    /// <summary>
    /// Chooses the background art in setBackgroundImage.
    /// </summary>
    public Regions currentRegion;
    /// <summary>
    /// Overwritten in setupCombat from the chosen skill lists. A count above 3 shows the fourth
    /// button and changes the button layout.
    /// </summary>
    public int amountOfAttackSkills = 3;
    public int amountOfDefenseSkills = 3;
    /// <summary>
    /// One entry per skill slot, holding the last round in which the slot stays locked:
    /// roundCounter + coolDown at the moment of use. For example, a skill with cooldown 2 used in
    /// round 2 stores 4 and is unlocked again in round 5.
    /// </summary>
    int[] attackSkillCoolDowns;
    int[] defenseSkillCoolDowns;
    /// <summary>
    /// Sprites named "numbers_N", looked up by getCooldownCountdown.
    /// </summary>
    Sprite[] cooldownNumbers;
    FadeTransitionController fadeTransitionController;

    /// <summary>
    /// Grows by one only on attack turns, so one round is an attack turn plus the defence turn
    /// after it. Cooldowns are counted in rounds.
    /// </summary>
    internal int roundCounter;
    /// <summary>
    /// Set when any skill is used; gates the cooldown-lock loops in playerAttackTurn.
    /// </summary>
    bool skillOnCoolDown;

    /// <summary>
    /// Set by enemy hits or blocks. On the next defence throw, one die is fixed at 1.
    /// </summary>
    bool staggeringSlamHit;
    bool staggeringHexHit;

    /// <summary>
    /// Added to the enemy's attack at the start of a defence turn when the enemy has BLOODTHIRST
    /// and the player has 2 or less health.
    /// </summary>
    public int bloodthirstModifier = 2;
    public int enrageModifier = 2;

    /// <summary>
    /// Damage already done to enemy id 12. checkForInitialDamage removes that many hearts at the
    /// start of the fight.
    /// </summary>
    public int elkTakenDamageCount;

    HudStatsController hudStatsController;

    public CombatIndicatorController combatIndicatorController;
    /// <summary>
    /// Set by HORRIFYINGGRASP. On the next attack throw, one die is fixed at 1.
    /// </summary>
    bool isHorrified;
    /// <summary>
    /// Health threshold for MADEOFSTONE: with 4 or more health, the enemy's defence throw includes
    /// a fixed 6.
    /// </summary>
    int madeOfStoneModifier = 4;
    internal bool launchCollectNetherGround;

    public bool launchLouhiFightEncounter;
    public bool launchLouhiIsDeadEncounter;

    public CombatTutorialController combatTutorialController;
    public CombatEnemySkillTutorialController enemySkillTutorialController;

    /// <summary>
    /// Grows by one for each BURNINGHATRED enemy attack the player blocks and resets to 0 when one
    /// hits. newRound adds it to the enemy's attack on every defence turn.
    /// </summary>
    int burningHatredModifier;
    bool enrageActive;
    public SettingsScript settingsScript;

    /// <summary>
    /// Blessing flags read by startCombat to show indicators. Ahti's blessing also heals once when
    /// health falls to ahtiBlessingHealth or below.
    /// </summary>
    internal bool ahtiBlessing;
    internal bool nyyrikkiBlessing;
    internal bool tapioBlessing;

    readonly int ahtiBlessingHealth = 2;

    [Header("UI: skillBoxHider ")]
    public GameObject skillBoxHider;

    /// <summary>
    /// Value of the first die of an attack turn on which skill 222 was chosen. The next throw, a
    /// defence throw, reuses it as one of its two dice.
    /// </summary>
    int preparationValue;
    bool preparationActive;

    /// <summary>
    /// Set once the REGENERATE heal has fired; after that, later blocks cannot trigger it.
    /// </summary>
    bool regenerationUsed;

    /// <summary>
    /// Makes the next playerSelfDmg use the poison animation instead of bleed, and is cleared when
    /// that happens.
    /// </summary>
    bool pestilenceActivated;
    // Start is called before the first frame update
    public void Start()
    {
        // GameObject.Find returns null when no active object has the name, and GetComponent on
        // that null then throws, so these scene objects must exist and be active when Start runs.
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();

        // Each LoadAll returns every sub-sprite of a sliced sheet. Later code picks sprites by
        // name with LINQ Single, which throws when no sprite, or more than one, has the name.
        sumBackgroundImageAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/Button_sum");

        diceBackgroundImageAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/battle_border_02");

        turnIndicatorAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/combat_indicators_01");

        combatUiAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/combat_ui_atlas");

        cooldownNumbers = Resources.LoadAll<Sprite>("Sprites/Combat/numbers");

        fadeTransitionController = GameObject.Find("FadeTransitionController").GetComponent<FadeTransitionController>();

        hudStatsController = GameObject.Find("HudController").GetComponent<HudStatsController>();
        combatIndicatorController = GameObject.Find("HudController").GetComponent<CombatIndicatorController>();
        combatTutorialController = GameObject.Find("TutorialController").GetComponent<CombatTutorialController>();
        enemySkillTutorialController = GameObject.Find("TutorialController").GetComponent<CombatEnemySkillTutorialController>();

        attackDiceFont = Resources.Load<TMP_FontAsset>("Fonts/BreeSerif-Regular - AttackDiceValue");
        defenceDiceFont = Resources.Load<TMP_FontAsset>("Fonts/BreeSerif-Regular - DefenceDiceValue");

        // Must run before the speed assignments below, which dereference the animators it fills.
        getAnimators();

        // These two fields are declared near highlightWinner further down and assigned in the
        // inspector.
        playerSumHighlight.SetActive(false);
        enemySumHighlight.SetActive(false);

        // Animator.speed scales playback, so a modifier of 2 plays these clips twice as fast,
        // matching the divided waits elsewhere.
        playerModifierValueAnimator.speed = valuesAnimationTimeModifier;
        enemyModifierValueAnimator.speed = valuesAnimationTimeModifier;
        turnIndicatorAnimator.speed = indicatorAnimationTimeModifier;
        enemyImageAnimator.speed = takeDmgAnimationTimeModifier;
        playerImageAnimator.speed = takeDmgAnimationTimeModifier;
    }

    public void Update()
    {
        // Debug keys work only when GameController.isDebug is set. They change combat values
        // directly, outside the turn flow.
        if (gameController.GetComponent<GameController>().isDebug)
        {
            if (Input.GetKeyUp(KeyCode.K))
            {
                StartCoroutine(DEBUG_KillEnemy());
            }

            if (Input.GetKeyUp(KeyCode.Alpha1))
            {
                playerBonusAttackVal++;
            }
            if (Input.GetKeyUp(KeyCode.Alpha2))
            {
                playerBonusDefenceVal++;
            }
            if (Input.GetKeyUp(KeyCode.Alpha3))
            {
                enemyBonusAttackVal++;
            }
            if (Input.GetKeyUp(KeyCode.Alpha4))
            {
                enemyBonusDefenseVal++;
            }
            // Applies most player debuffs at once so their indicators and effects can be checked.
            if (Input.GetKeyUp(KeyCode.Alpha9))
            {
                // Calling with true and then false leaves pestilenceActivated set and shows both
                // the pestilence and bleed indicators.
                activatePlayerBleed(true);
                activatePlayerBleed(false);
                staggeringSlamHit = true;
                staggeringHexHit = true;
                isHorrified = true;
                activateBorrowedTime();
                combatIndicatorController.activateIndicator(CombatIndicatorController.staggered, true);
                combatIndicatorController.activateIndicator(CombatIndicatorController.vulnerable, true);
                combatIndicatorController.activateIndicator(CombatIndicatorController.horrified, true);
            }
            if (Input.GetKeyDown(KeyCode.D) && combatView.activeInHierarchy)
            {
                StartCoroutine(damageAnimations(ENEMY));
                // A heart named after the current health exists only while health is at least 1,
                // so repeated D presses stop at 0.
                if (GameObject.Find("playerCombatHP" + playerStatistics.health) != null)
                {
                    playerStatistics.removeHealth(DMG_CONST);
                    removeHealth();
                }
            }
            if (Input.GetKeyDown(KeyCode.F) && combatView.activeInHierarchy)
            {
                StartCoroutine(damageAnimations(PLAYER_HEAL));
                if (playerStatistics.health < PlayerStatistics.MAX_HEALTH)
                {
                    playerStatistics.addHealth(1);
                    addHealth();
                }
            }
        }
    }

    /// <summary>
    /// Caches the five animators that have fixed owners. The skill button animators are filled
    /// later by initializeSkillButtons.
    /// </summary>
    void getAnimators()
    {
        playerModifierValueAnimator = playerModifierValue.GetComponent<Animator>();
        enemyModifierValueAnimator = enemyModifierValue.GetComponent<Animator>();
        turnIndicatorAnimator = turnIndicator.GetComponent<Animator>();
        enemyImageAnimator = enemyImage.GetComponent<Animator>();
        playerImageAnimator = playerImage.GetComponent<Animator>();
    }

    /// <summary>
    /// `red` selects the attack colour; callers pass their `attacking` flag. Number 0 is the blank
    /// face used for ghost dice. The atlas is reloaded on each call, and Single throws unless
    /// exactly one sprite named "&lt;atlas&gt;_&lt;number&gt;" exists.
    /// </summary>
    public Sprite getDieSpriteByColor(int number, bool red)
    {
        if (red)
        {
            diceAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/dice_red_atlas");
            return diceAtlas.Single(s => s.name == "dice_red_atlas_" + number);
        }
        diceAtlas = Resources.LoadAll<Sprite>("Sprites/Combat/dice_blue_atlas");
        return diceAtlas.Single(s => s.name == "dice_blue_atlas_" + number);
    }

    /// <summary>
    /// Must run before startCombat. It stores the enemy, creates the EnemySkillController, reads
    /// the player's skill lists, sizes the cooldown arrays and creates the four skill buttons that
    /// later steps use.
    /// </summary>
    public void setupCombat(EnemyLibrary.Enemy enemy)
    {
        // no interaction with map while combat is active
        gameController.GetComponent<GameController>().canInteractWithMap = false;
        
        // disable world music
        AudioManager.instance.ambienceSource.Stop();

        // Health and max health both start from enemy.health. enemyHeal also caps healing at
        // enemy.health.
        enemyHealthValue = enemy.health;
        enemyMaxHealth = enemy.health;
        enemyAttackStat = enemy.attackStat;
        enemyDefenseStat = enemy.defenseStat;
        enemyAttackDiceAmount = enemy.attackDice;
        enemyDefenseDiceAmount = enemy.defenseDice;
        this.enemy = enemy;
        enemyId = enemy.id;

        // reset temp bonus stats
        playerTempBonusAttackVal = 0;
        playerTempBonusDefenceVal = 0;

        enemyImage.sprite = enemy.image;
        // The override controller is swapped per enemy, so each enemy's controller must provide
        // the "attack", "takeDmg", "block" and "death" triggers used below.
        enemyImageAnimator.runtimeAnimatorController = enemy.overrideAnimator;

        enemySkillController = new EnemySkillController(enemy, this);

        // Must come before skillsAttList.Count is read below; the cooldown arrays get one entry
        // per chosen skill.
        setPlayerSkills();
        playerBonusAttackVal = playerStatistics.bonusAttack;
        playerBonusDefenceVal = playerStatistics.bonusDefense;
        playerMaxHealth = PlayerStatistics.MAX_HEALTH;

        // making sure that player and enemy bonus stats are not out of bounds defined in the beginning
        if (playerBonusAttackVal > MAX_COMBAT_MOD)
        {
            playerBonusAttackVal = MAX_COMBAT_MOD;
        }
        else if (playerBonusAttackVal < MIN_COMBAT_MOD)
        {
            playerBonusAttackVal = MIN_COMBAT_MOD;
        }

        if (playerBonusDefenceVal > MAX_COMBAT_MOD)
        {
            playerBonusDefenceVal = MAX_COMBAT_MOD;
        }
        else if (playerBonusDefenceVal < MIN_COMBAT_MOD)
        {
            playerBonusDefenceVal = MIN_COMBAT_MOD;
        }

        // enemy defense and attack stats are only for the UI display, they don't directly affect the width of the dice sums
        enemyBonusDefenseVal = enemyDefenseStat + enemy.staticDefenseBonus;
        enemyBonusAttackVal = enemyAttackStat + enemy.staticAttackBonus;

        setModifierTexts();
        playerHealthText.text = "" + playerStatistics.health;
        enemyHealthText.text = "" + enemyHealthValue;
        // The stats panel shows the player's clamped bonuses but the enemy's raw stats, without
        // the static bonuses.
        playerAttackText.text = intToStringAsPlusOrMinus(playerBonusAttackVal);
        playerDefenseText.text = intToStringAsPlusOrMinus(playerBonusDefenceVal);
        enemyAttackText.text = intToStringAsPlusOrMinus(enemy.attackStat);
        enemyDefenseText.text = intToStringAsPlusOrMinus(enemy.defenseStat);

        // Ghost dice and their value label stay hidden until a skill is hovered.
        playerGhostDie1.GetComponent<Image>().enabled = false;
        playerGhostDie2.GetComponent<Image>().enabled = false;
        playerGhostHoverOverText.enabled = false;
        playerGhostHoverOverValueIndicator.enabled = false;

        // Overwrites the inspector values. Later layout and fade code uses these counts to decide
        // whether the fourth button takes part.
        amountOfAttackSkills = skillsAttList.Count; 
        amountOfDefenseSkills = skillsDefList.Count;

        attackSkillCoolDowns = new int[amountOfAttackSkills];
        defenseSkillCoolDowns = new int[amountOfDefenseSkills];

        // Creates all four buttons whatever the skill count. newRound and fadeInButtons decide
        // which ones are shown.
        initializeSkillButtons();

        actionButton1.SetActive(false);
        actionButton2.SetActive(false);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install counts as "combat
        // tutorial not finished" and shows the skill box hider.
        if(PlayerPrefs.GetInt("combatTutorialFinished") == 0)
        {
            skillBoxHider.SetActive(true);
        }
        else
        {
            skillBoxHider.SetActive(false);
        }
    }

    /// <summary>
    /// Gives positive values a leading "+"; zero and negatives keep their plain form. Examples: 3 →
    /// "+3", 0 → "0", −2 → "-2".
    /// </summary>
    string intToStringAsPlusOrMinus(int value)
    {
        string returnValue = "";

        if (value > 0)
        {
            returnValue = "+" + value;
        }
        else
        {
            returnValue = "" + value;
        }
        return returnValue;
    }

    /// <summary>
    /// The player label shows the modifier for the player's current role, and the enemy label shows
    /// the opposite role's modifier.
    /// </summary>
    public void setModifierTexts()
    {
        if (playerAttacking == true)
        {
            playerModifierText.text = intToStringAsPlusOrMinus(playerBonusAttackVal);
            enemyModifierText.text = intToStringAsPlusOrMinus(enemyBonusDefenseVal);
        }
        else if(playerAttacking == false)
        {
            playerModifierText.text = intToStringAsPlusOrMinus(playerBonusDefenceVal);
            enemyModifierText.text = intToStringAsPlusOrMinus(enemyBonusAttackVal);
        }

        // While a skill that removes dice is previewed, the dice it would take away leave the
        // shown sum. Positions above −hoverDice are subtracted; with dice 4 and 5 and hoverDice
        // −1, the 5 is removed from the sum. Each call subtracts again, and
        // removeInitDiceForHoverOver adds the same dice back.
        if(hasChosenSkill == false && hoverDice < 0)
        {
            for (int i = playerThrownDice.Count; i > 0; i--)
            {
                if (i > -hoverDice)
                {
                    playerSumValue -= playerThrownDice[i-1];
                    playerSumText.text = "" + playerSumValue;
                }
            }
        }
    }

    /// <summary>
    /// The fields point at the same list objects as PlayerStatistics, so the Skill.active flags set
    /// during combat are visible there too.
    /// </summary>
    public void setPlayerSkills()
    {
        skillsAttList = playerStatistics.chosenAttackSkills;
        skillsDefList = playerStatistics.chosenDefenseSkills;
    }

    // The initial function for combat, launches the combat "program"
    public IEnumerator startCombat()
    {
        // The first turn of each fight is an attack turn.
        combatIndicatorController.initController();
        playerAttacking = true;

        playerSumText.text = "";
        enemySumText.text = "";

        // wait until combat view has faded in
        while (fadeTransitionController.fadeFromBlack.color.a < 1f)
        {
            yield return null;
        }

        combatView.SetActive(true);
        attackPanel.SetActive(true);

        setBackgroundImage();

        // Player hearts are created for the maximum health; updateHealthIcons then empties the
        // missing ones. Enemy hearts match the current enemy health.
        setHealthIcons(PlayerStatistics.MAX_HEALTH, true);
        setHealthIcons(enemyHealthValue, false);

        // some enemies deal initial damage
        checkForInitialDamage();

        updateHealthIcons(true);
        updateHealthIcons(false);

        // combat is faded in
        while (fadeTransitionController.fadeFromBlack.color.a > 0f)
        {
            yield return null;
        }

        // Passive enemy skills must be set before the skill boxes are drawn and before the first
        // round reads them.
        enemySkillController.setPassiveSkills();
        GetComponent<EnemySpecialHoverController>().updateEnemySkillBoxes(roundCounter, enemySkillController);

        if(ahtiBlessing == true)
        {
            combatIndicatorController.activateIndicator(CombatIndicatorController.ahtiBlessing, true);
        }
        if(nyyrikkiBlessing == true)
        {
            combatIndicatorController.activateIndicator(CombatIndicatorController.nyyrikkiBlessing, true);
        }
        if(tapioBlessing == true)
        {
            combatIndicatorController.activateIndicator(CombatIndicatorController.tapioBlessing, true);
        }
            // Started as a separate coroutine, so startCombat ends here while the round runs on
            // its own.
            StartCoroutine(newRound());
    }

    /// <summary>
    /// Cooldown digit sprites are named "numbers_N". Single throws if the sprite set has no entry
    /// for N.
    /// </summary>
    Sprite getCooldownCountdown(int number)
    {
        Sprite sprite = cooldownNumbers.Single(s => s.name == "numbers_" + number);
        return sprite;
    }
    
    // Get skills from the list of chosen attack and defence skills, handle setting values to skill button
    private void setButtons()
    {
        // if player is attacking, get attack skills
        if (playerAttacking == true)
        {

            for (int i = 0; i < skillsAttList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        if (skillsAttList[i].name != defaultSkillText)
                        {
                            actionButton1.GetComponent<Image>().sprite = skillsAttList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton1, skillsAttList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton1, attackSkillCoolDowns[i]);
                        }
                        else
                        {
                            // An empty first slot keeps its button visible and only gets the
                            // description, written into child 1 (normally the attack dice text).
                            actionButton1.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = skillsAttList[i].description;
                        }
                        break;
                    case 1:
                        if (skillsAttList[i].name != defaultSkillText)
                        {
                            actionButton2.GetComponent<Image>().sprite = skillsAttList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton2, skillsAttList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton2, attackSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton2.SetActive(false);
                        }
                        break;
                    case 2:
                        if (skillsAttList[i].name != defaultSkillText)
                        {
                            actionButton3.GetComponent<Image>().sprite = skillsAttList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton3, skillsAttList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton3, attackSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton3.SetActive(false);
                        }
                        break;
                    case 3:
                        if (skillsAttList[i].name != defaultSkillText)
                        {
                            actionButton4.GetComponent<Image>().sprite = skillsAttList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton4, skillsAttList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton4, attackSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton4.SetActive(false);
                        }
                        break;
                }
            }
        }
        // if player is defending, get defence skills
        else
        {
            for (int i = 0; i < skillsDefList.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        if (skillsDefList[i].name != defaultSkillText)
                        {
                            actionButton1.GetComponent<Image>().sprite = skillsDefList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton1, skillsDefList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton1, defenseSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton1.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = skillsDefList[i].description;
                        }
                        break;
                    case 1:
                        if (skillsDefList[i].name != defaultSkillText)
                        {
                            actionButton2.GetComponent<Image>().sprite = skillsDefList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton2, skillsDefList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton2, defenseSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton2.SetActive(false);
                        }
                        break;
                    case 2:
                        if (skillsDefList[i].name != defaultSkillText)
                        {
                            actionButton3.GetComponent<Image>().sprite = skillsDefList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton3, skillsDefList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton3, defenseSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton3.SetActive(false);
                        }
                        break;
                    case 3:
                        if (skillsDefList[i].name != defaultSkillText)
                        {
                            actionButton4.GetComponent<Image>().sprite = skillsDefList[i].cardBaseSprite;
                            // setting skill texts in prefab
                            setSkillValuesAndDescription(actionButton4, skillsDefList[i]);
                            // cool down
                            handleCoolDownOverlay(actionButton4, defenseSkillCoolDowns[i]);
                        }
                        else
                        {
                            actionButton4.SetActive(false);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Depends on the skill prefab's child order: 0 description, 1 attack dice, 2 attack modifier,
    /// 3 defence dice, 4 defence modifier, 5 cooldown overlay, 6 cooldown length badge. Reordering
    /// the prefab changes what each line writes.
    /// </summary>
    void setSkillValuesAndDescription(GameObject buttonToSetTo, Skill skill)
    {
        buttonToSetTo.transform.GetChild(0).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = skill.description;
        
        // The badge shows the skill's full cooldown length, not the rounds left.
        buttonToSetTo.transform.GetChild(6).GetComponentInChildren<Image>().sprite = getCooldownCountdown(skill.coolDown); 

        buttonToSetTo.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = intToStringAsPlusOrMinus(skill.attDice);
        buttonToSetTo.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = intToStringAsPlusOrMinus(skill.attMod);
        // Attack and defence numbers use different font assets, so the colour of each value marks
        // its role.
        buttonToSetTo.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = attackDiceFont;
        buttonToSetTo.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = attackDiceFont;

        buttonToSetTo.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = intToStringAsPlusOrMinus(skill.defDice);
        buttonToSetTo.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = intToStringAsPlusOrMinus(skill.defMod);
        buttonToSetTo.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = defenceDiceFont;
        buttonToSetTo.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = defenceDiceFont;
    }

    /// <summary>
    /// Rounds left = stored round − roundCounter + 1. For a stored 4: round 3 shows 2 on the
    /// overlay, round 4 shows 1, and round 5 gives 0, so the overlay hides and the length badge
    /// returns. A slot never used stores 0 and is always free.
    /// </summary>
    void handleCoolDownOverlay(GameObject buttonToSetTo, int coolDown)
    {
        if (coolDown - roundCounter + 1 <= 0)
        {
            buttonToSetTo.transform.GetChild(5).gameObject.SetActive(false);
            buttonToSetTo.transform.GetChild(6).gameObject.SetActive(true);
        }
        else
        {
            buttonToSetTo.transform.GetChild(6).gameObject.SetActive(false);
            buttonToSetTo.transform.GetChild(5).gameObject.SetActive(true);
            buttonToSetTo.transform.GetChild(5).transform.GetChild(0).GetComponentInChildren<Image>().sprite = getCooldownCountdown(coolDown - roundCounter + 1);
        }
    }

    /// <summary>
    /// Adds a skill's dice change to the pool for one role. Only the upper limit applies: 0 + 3
    /// becomes 2, while 0 − 1 stays −1, and a negative pool later destroys dice.
    /// </summary>
    private int addDiceToPlayer(int diceAmount, bool attackDice)
    {
        if (attackDice)
        {
            playerAttackDiceAmount += diceAmount;
            if (playerAttackDiceAmount > MAX_ADDITIONAL_DICE)
            {
                playerAttackDiceAmount = MAX_ADDITIONAL_DICE;
            }
            return playerAttackDiceAmount;
        }
        else
        {
            playerDefenseDiceAmount += diceAmount;
            if (playerDefenseDiceAmount > MAX_ADDITIONAL_DICE)
            {
                playerDefenseDiceAmount = MAX_ADDITIONAL_DICE;
            }
            return playerDefenseDiceAmount;
        }
    }

    // attack skill 1, is called from skill button
    // if you have not chosen a skill, this is called
    // Determines which skill list is addressed based on is the player attacking
    public void combatAction1()
    {
        // Button callback for slot 1. Ignored once a skill has been chosen this turn.
        if(hasChosenSkill == false)
        {
            hasChosenSkill = true;
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
            // Restores dice hidden by the preview before the real effects are applied.
            removeInitDiceForHoverOver();

            if (playerAttacking == true)
            {
                // Both dice changes are applied even on an attack turn. The defence change waits
                // in playerDefenseDiceAmount and playerTempBonusDefenceVal for the following
                // defence turn.
                addDiceToPlayer(skillsAttList[0].attDice, true);
                addDiceToPlayer(skillsAttList[0].defDice, false);
                playerTempBonusAttackVal += skillsAttList[0].attMod;
                playerTempBonusDefenceVal += skillsAttList[0].defMod;
                skillsAttList[0].active = true;
                // Stores the last locked round. Example: cooldown 2 chosen in round 3 locks the
                // slot through round 5.
                attackSkillCoolDowns[0] = roundCounter + skillsAttList[0].coolDown;
                skillOnCoolDown = true;
                // Starts the resolution coroutine and tells it which slot to keep while the others
                // fade out.
                StartCoroutine(playerEndAttackTurn(1));
            }
            else
            {
                addDiceToPlayer(skillsDefList[0].attDice, true);
                addDiceToPlayer(skillsDefList[0].defDice, false);
                playerTempBonusAttackVal += skillsDefList[0].attMod;
                playerTempBonusDefenceVal += skillsDefList[0].defMod;
                skillsDefList[0].active = true;
                defenseSkillCoolDowns[0] = roundCounter + skillsDefList[0].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(1));
            }
            // Removes the player's ghost dice left from the hover preview.
            removeHoverDice();
        }
    }

    /// <summary>
    /// Same steps as combatAction1, for slot 2 (list index 1).
    /// </summary>
    public void combatAction2()
    {
        if(hasChosenSkill == false)
        {
            hasChosenSkill = true;
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
            removeInitDiceForHoverOver();

            if (playerAttacking == true)
            {
                addDiceToPlayer(skillsAttList[1].attDice, true);
                addDiceToPlayer(skillsAttList[1].defDice, false);
                playerTempBonusAttackVal += skillsAttList[1].attMod;
                playerTempBonusDefenceVal += skillsAttList[1].defMod;
                skillsAttList[1].active = true;
                attackSkillCoolDowns[1] = roundCounter + skillsAttList[1].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(2));
            }
            else
            {
                addDiceToPlayer(skillsDefList[1].attDice, true);
                addDiceToPlayer(skillsDefList[1].defDice, false);
                playerTempBonusAttackVal += skillsDefList[1].attMod;
                playerTempBonusDefenceVal += skillsDefList[1].defMod;
                skillsDefList[1].active = true;
                defenseSkillCoolDowns[1] = roundCounter + skillsDefList[1].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(2));
            }
            removeHoverDice();
        }
    }

    /// <summary>
    /// Same steps as combatAction1, for slot 3 (list index 2).
    /// </summary>
    public void combatAction3()
    {
        if (hasChosenSkill == false)
        {
            hasChosenSkill = true;
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
            removeInitDiceForHoverOver();

            if (playerAttacking == true)
            {
                addDiceToPlayer(skillsAttList[2].attDice, true);
                addDiceToPlayer(skillsAttList[2].defDice, false);
                playerTempBonusAttackVal += skillsAttList[2].attMod;
                playerTempBonusDefenceVal += skillsAttList[2].defMod;
                skillsAttList[2].active = true;
                attackSkillCoolDowns[2] = roundCounter + skillsAttList[2].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(3));
            }
            else
            {
                addDiceToPlayer(skillsDefList[2].attDice, true);
                addDiceToPlayer(skillsDefList[2].defDice, false);
                playerTempBonusAttackVal += skillsDefList[2].attMod;
                playerTempBonusDefenceVal += skillsDefList[2].defMod;
                skillsDefList[2].active = true;
                defenseSkillCoolDowns[2] = roundCounter + skillsDefList[2].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(3));
            }
            removeHoverDice();
        }
    }

    /// <summary>
    /// Same steps as combatAction1, for slot 4 (list index 3). The fourth button exists only when a
    /// role has more than three skills.
    /// </summary>
    public void combatAction4()
    {
        if (hasChosenSkill == false)
        {
            hasChosenSkill = true;
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
            removeInitDiceForHoverOver();

            if (playerAttacking == true)
            {
                addDiceToPlayer(skillsAttList[3].attDice, true);
                addDiceToPlayer(skillsAttList[3].defDice, false);
                playerTempBonusAttackVal += skillsAttList[3].attMod;
                playerTempBonusDefenceVal += skillsAttList[3].defMod;
                skillsAttList[3].active = true;
                attackSkillCoolDowns[3] = roundCounter + skillsAttList[3].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(4));
            }
            else
            {
                addDiceToPlayer(skillsDefList[3].attDice, true);
                addDiceToPlayer(skillsDefList[3].defDice, false);
                playerTempBonusAttackVal += skillsDefList[3].attMod;
                playerTempBonusDefenceVal += skillsDefList[3].defMod;
                skillsDefList[3].active = true;
                defenseSkillCoolDowns[3] = roundCounter + skillsDefList[3].coolDown;
                skillOnCoolDown = true;
                StartCoroutine(playerEndAttackTurn(4));
            }
            removeHoverDice();
        }
    }

    /// <summary>
    /// On hover, the ghost value shows the other role's modifier (hoverValueNext), so an attack
    /// turn uses the defence font.
    /// </summary>
    private void setFontForGhostValue()
    {
        if (playerAttacking == true)
        {
            playerGhostHoverOverText.font = defenceDiceFont;
        }
        else
        {
            playerGhostHoverOverText.font = attackDiceFont;
        }
    }
    /// <summary>
    /// After hover exit, hoverValueNext holds the current role's pending modifier, so the font
    /// follows the current role.
    /// </summary>
    private void setFontForGhostValueExit()
    {
        if (playerAttacking == false)
        {
            playerGhostHoverOverText.font = defenceDiceFont;
        }
        else
        {
            playerGhostHoverOverText.font = attackDiceFont;
        }
    }
    
    // Toggle the ghost die visible or invisible
    // Also checks which values should be visible based on number of ghost dice
    // Sets font and values accordingly
    private void toggleHoverOverObjects()
    {
        // Hovering shows blank ghost dice in the other role's colour; after exit, they show the
        // current role's colour, because combatActionHoverExit has loaded the current role's
        // pending dice into hoverDiceNext.
        if (hovering == true)
        {
            if (playerAttacking == true)
            {
                playerGhostDie1.GetComponent<Image>().sprite = getDieSpriteByColor(0, false);
                playerGhostDie2.GetComponent<Image>().sprite = getDieSpriteByColor(0, false);
            }
            else
            {
                playerGhostDie1.GetComponent<Image>().sprite = getDieSpriteByColor(0, true);
                playerGhostDie2.GetComponent<Image>().sprite = getDieSpriteByColor(0, true);
            }
            setFontForGhostValue();
        }
        else
        {
            if (playerAttacking == false)
            {
                playerGhostDie1.GetComponent<Image>().sprite = getDieSpriteByColor(0, false);
                playerGhostDie2.GetComponent<Image>().sprite = getDieSpriteByColor(0, false);
            }
            else
            {
                playerGhostDie1.GetComponent<Image>().sprite = getDieSpriteByColor(0, true);
                playerGhostDie2.GetComponent<Image>().sprite = getDieSpriteByColor(0, true);
            }
            setFontForGhostValueExit();
        }
        
        // modifier text check
        if(hoverValueNext != 0)
        {
            playerGhostHoverOverValueIndicator.enabled = true;
            playerGhostHoverOverText.enabled = true;
            playerGhostHoverOverText.text = "" + hoverValueNext;

            if (playerAttacking == true)
            {
                playerGhostHoverOverValueIndicator.sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_15");
            }
            else
            {
                playerGhostHoverOverValueIndicator.sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_8");
            }

            // ghost die 1
            // move modifier text
            if (hoverDiceNext == 0)
            {
                playerGhostHoverOverText.transform.position = new Vector2(playerGhostDie1.transform.position.x, playerGhostDie1.transform.position.y);
                playerGhostHoverOverValueIndicator.transform.position = new Vector2(playerGhostDie1.transform.position.x + Screen.width * 0.03125f, playerGhostDie1.transform.position.y);
            }
            // ghost die 2
            else if (hoverDiceNext == 1)
            {
                playerGhostHoverOverText.transform.position = new Vector2(playerGhostDie2.transform.position.x, playerGhostDie2.transform.position.y);
                playerGhostHoverOverValueIndicator.transform.position = new Vector2(playerGhostDie2.transform.position.x + Screen.width * 0.03125f, playerGhostDie2.transform.position.y);
            }
            else
            {
                playerGhostHoverOverText.transform.position = new Vector2(Screen.width * 0.083f, 0);
                playerGhostHoverOverValueIndicator.transform.position = new Vector2(Screen.width * 0.083f + Screen.width * 0.03125f, 0);
            }
        }
        // out of ghost
        else
        {
            playerGhostHoverOverValueIndicator.enabled = false;
            playerGhostHoverOverText.enabled = false;
        }

        // hoverDice is only capped from above, because negative values are needed for removal
        // previews. hoverDiceNext is held within 0..2, so the three branches below cover every
        // value.
        if(hoverDice > MAX_ADDITIONAL_DICE)
        {
            hoverDice = MAX_ADDITIONAL_DICE;
        }
        if(hoverDiceNext > MAX_ADDITIONAL_DICE)
        {
            hoverDiceNext = MAX_ADDITIONAL_DICE;
        }
        else if(hoverDiceNext < MIN_ADDITIONAL_DICE)
        {
            hoverDiceNext = MIN_ADDITIONAL_DICE;
        }

        // for getting the amount of new dice from skills
        if (playerAttacking == true)
        {
            for (int i = 0; i < hoverDice; i++)
            {
                createHoverDie(true, true, i);
            }

            // Ghost images for the other role: 1 shows one image, 2 shows both, 0 shows none.
            if (hoverDiceNext == 1)
            {
                playerGhostDie1.GetComponent<Image>().enabled = true;
                playerGhostDie2.GetComponent<Image>().enabled = false;
            }
            else if(hoverDiceNext == MAX_ADDITIONAL_DICE)
            {
                playerGhostDie1.GetComponent<Image>().enabled = true;
                playerGhostDie2.GetComponent<Image>().enabled = true;
            }
            else if (hoverDiceNext == MIN_ADDITIONAL_DICE)
            {
                playerGhostDie1.GetComponent<Image>().enabled = false;
                playerGhostDie2.GetComponent<Image>().enabled = false;
            }
        }
        // defending
        else
        {
            for (int i = 0; i < hoverDice; i++)
            {
                createHoverDie(false, true, i);
            }

            if (hoverDiceNext == 1)
            {
                playerGhostDie1.GetComponent<Image>().enabled = true;
                playerGhostDie2.GetComponent<Image>().enabled = false;
            }
            else if (hoverDiceNext == MAX_ADDITIONAL_DICE)
            {
                playerGhostDie1.GetComponent<Image>().enabled = true;
                playerGhostDie2.GetComponent<Image>().enabled = true;
            }
            else if (hoverDiceNext == MIN_ADDITIONAL_DICE)
            {
                playerGhostDie1.GetComponent<Image>().enabled = false;
                playerGhostDie2.GetComponent<Image>().enabled = false;
            }
        }

        // setting negative values and making dice invisible
        if (hoverDice < 0)
        {
            for (int i = playerThrownDice.Count; i > 0; i--)
            {
                if (i > -hoverDice)
                {
                    GameObject die = GameObject.Find("playerDie" + i);
                    die.SetActive(false);
                    listOfDisabledDice.Add(die);
                }
            }
        }
    }

    // Hover over functions 

    // Create ghost hover die/dice based on number of ghost dice and add them to the player's dice holder
    public GameObject createHoverDie(bool attacking, bool playerDie, int position)
    {
        // Ghost dice carry the tag hoverDie (player) or hoverDie2 (enemy). Both tags must exist in
        // the project's tag list, and removal finds them by tag.
        GameObject die = Instantiate(diePrefab);

        if(playerDie == true)
        {
            die.name = "playerHoverDie";
            die.tag = "hoverDie";

            die.transform.SetParent(playerDieHolder.transform, false);
        }
        else
        {
            die.name = "enemyHoverDie";
            die.tag = "hoverDie2";

            die.transform.SetParent(enemyDieHolder.transform, false);
        }
        die.GetComponent<Image>().sprite = getDieSpriteByColor(0, attacking);

        // Each die slot is 7% of screen width. With 2 thrown dice, ghost position 0 goes to slot
        // 3, 21% to the right.
        Vector3 pos = die.transform.position;
        if (playerDie)
        {
            pos = new Vector3(pos.x + ((playerThrownDice.Count + position + 1) * (Screen.width * 0.07f)), pos.y);
        }
        else
        {
            pos = new Vector3(pos.x + ((enemyThrownDice.Count + position + 1) * (Screen.width * 0.07f)), pos.y);
        }

        die.transform.position = pos;

        return die;
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so ghost dice must not be deactivated
    /// before this runs.
    /// </summary>
    public void removeHoverDice()
    {
        GameObject[] hoverDiceObjects = GameObject.FindGameObjectsWithTag("hoverDie");
        for (int i = 0; i < hoverDiceObjects.Length; i++)
        {
            Destroy(hoverDiceObjects[i]);
        }
    }
    public void removeEnemyHoverDice()
    {
        GameObject[] hoverDiceObjects = GameObject.FindGameObjectsWithTag("hoverDie2");
        for (int i = 0; i < hoverDiceObjects.Length; i++)
        {
            Destroy(hoverDiceObjects[i]);
        }
    }

    /// <summary>
    /// Polls the first button's alpha whatever skillNumber is, and then runs the matching hover
    /// once it is fully opaque. The hover method itself still checks hasChosenSkill.
    /// </summary>
    public IEnumerator waitForFadeInToHover(int skillNumber)
    {
        while (actionButton1.GetComponent<Image>().color.a < 1)
        {
            // while image is still transparent
            yield return null;
        }
        switch (skillNumber)
        {
            case 1:
                combatAction1Hover();
                break;
            case 2:
                combatAction2Hover();
                break;
            case 3:
                combatAction3Hover();
                break;
            case 4:
                combatAction4Hover();
                break;
        }
    }

    // Start preview hover and interactable check
    public void combatAction1HoverInteractableCheck()
    {
        // A non-interactable button is still fading in, so the preview waits for the fade instead
        // of being dropped.
        if (actionButton1.GetComponent<Button>().interactable == false)
        {
            StartCoroutine(waitForFadeInToHover(1));
        }
        else if (hasChosenSkill == false)
        {
            combatAction1Hover();
        }
    }

    // Create ghost die and show amount of dice, set modifiers and check for negative values/create ghost dice
    // If playerAttacking get first array skills and show them in first skill text fields. Otherwise show second skills
    public void combatAction1Hover()
    {
        if (hasChosenSkill == false)
        {
            if (playerAttacking == true)
            {
                // Adds the dice this skill gives to the dice already pending for the current role.
                // Example: skill attDice 1 with 1 pending previews 2 ghost dice.
                hoverDice = skillsAttList[0].attDice + playerAttackDiceAmount;
                hoverValue = skillsAttList[0].attMod + playerTempBonusAttackVal;
                hoverDiceNext = skillsAttList[0].defDice;
                hoverValueNext = skillsAttList[0].defMod;
                
                specialCaseHover(0); // handles special skills in hover mode

                // playerAttackTurn has already zeroed this bonus, so it now equals hoverValue.
                // combatActionHoverExit's reset to 0 undoes the preview.
                playerBonusAttackVal += hoverValue;

            }
            else
            {
                // The defence branch has no special-case hook; only attack previews pass through
                // specialCaseHover.
                hoverDice = skillsDefList[0].defDice + playerDefenseDiceAmount;
                hoverValue = skillsDefList[0].defMod + playerTempBonusDefenceVal;
                hoverDiceNext = skillsDefList[0].attDice;
                hoverValueNext = skillsDefList[0].attMod;
                playerBonusDefenceVal += hoverValue;
            }
            hovering = true;
            setModifierTexts();
            toggleHoverOverObjects();
        }
    }

    /// <summary>
    /// Same check as for slot 1, for button 2.
    /// </summary>
    public void combatAction2HoverInteractableCheck()
    {
        if (actionButton2.GetComponent<Button>().interactable == false)
        {
            StartCoroutine(waitForFadeInToHover(2));
        }
        else if(hasChosenSkill == false)
        {
            combatAction2Hover();
        }
    }
    /// <summary>
    /// Same preview as combatAction1Hover, for list index 1.
    /// </summary>
    public void combatAction2Hover()
    {
        if (hasChosenSkill == false)
        {
            if (playerAttacking == true)
            {
                hoverDice = skillsAttList[1].attDice + playerAttackDiceAmount;
                hoverValue = skillsAttList[1].attMod + playerTempBonusAttackVal;
                hoverDiceNext = skillsAttList[1].defDice;
                hoverValueNext = skillsAttList[1].defMod;

                specialCaseHover(1); // handles special skills in hover mode

                playerBonusAttackVal += hoverValue;
                
            }
            else
            {
                hoverDice = skillsDefList[1].defDice + playerDefenseDiceAmount;
                hoverValue = skillsDefList[1].defMod + playerTempBonusDefenceVal;
                hoverDiceNext = skillsDefList[1].attDice;
                hoverValueNext = skillsDefList[1].attMod;
                playerBonusDefenceVal += hoverValue;
            }
            hovering = true;
            setModifierTexts();
            toggleHoverOverObjects();
        }
    }

    /// <summary>
    /// Same check as for slot 1, for button 3.
    /// </summary>
    public void combatAction3HoverInteractableCheck()
    {
        if (actionButton3.GetComponent<Button>().interactable == false)
        {
            StartCoroutine(waitForFadeInToHover(3));
        }
        else if (hasChosenSkill == false)
        {
            combatAction3Hover();
        }
    }
    /// <summary>
    /// Same preview as combatAction1Hover, for list index 2.
    /// </summary>
    public void combatAction3Hover()
    {
        if (hasChosenSkill == false)
        {
            if (playerAttacking == true)
            {
                hoverDice = skillsAttList[2].attDice + playerAttackDiceAmount;
                hoverValue = skillsAttList[2].attMod + playerTempBonusAttackVal;
                hoverDiceNext = skillsAttList[2].defDice;
                hoverValueNext = skillsAttList[2].defMod;

                specialCaseHover(2); // handles special skills in hover mode
                playerBonusAttackVal += hoverValue;
            }
            else
            {
                hoverDice = skillsDefList[2].defDice + playerDefenseDiceAmount;
                hoverValue = skillsDefList[2].defMod + playerTempBonusDefenceVal;
                hoverDiceNext = skillsDefList[2].attDice;
                hoverValueNext = skillsDefList[2].attMod;
                playerBonusDefenceVal += hoverValue;
            }
            hovering = true;
            setModifierTexts();
            toggleHoverOverObjects();
        }
    }

    /// <summary>
    /// Same check as for slot 1, for button 4.
    /// </summary>
    public void combatAction4HoverInteractableCheck()
    {
        if (actionButton4.GetComponent<Button>().interactable == false)
        {
            StartCoroutine(waitForFadeInToHover(4));
        }
        else if (hasChosenSkill == false)
        {
            combatAction4Hover();
        }
    }
    /// <summary>
    /// Same preview as combatAction1Hover, for list index 3.
    /// </summary>
    public void combatAction4Hover()
    {
        if (hasChosenSkill == false)
        {
            if (playerAttacking == true)
            {
                hoverDice = skillsAttList[3].attDice + playerAttackDiceAmount;
                hoverValue = skillsAttList[3].attMod + playerTempBonusAttackVal;
                hoverDiceNext = skillsAttList[3].defDice;
                hoverValueNext = skillsAttList[3].defMod;

                specialCaseHover(3); // handles special skills in hover mode

                playerBonusAttackVal += hoverValue;
                
            }
            else
            {
                hoverDice = skillsDefList[3].defDice + playerDefenseDiceAmount;
                hoverValue = skillsDefList[3].defMod + playerTempBonusDefenceVal;
                hoverDiceNext = skillsDefList[3].attDice;
                hoverValueNext = skillsDefList[3].attMod;
                playerBonusDefenceVal += hoverValue;
            }
            hovering = true;
            setModifierTexts();
            toggleHoverOverObjects();
        }
    }

    /*
     * Methods from here on out are for visual/hover purposes only: dice, modifiers etc
     * */

    // if negative reroll value is in preview -> add back/create dice based on negative value
    public void removeInitDiceForHoverOver()
    {
        // TEMPORARILY SHOWS THE SUM
        if (hoverDice < 0)
        {
            // Adds back each die that setModifierTexts subtracted for the preview, using the same
            // rule of positions above −hoverDice.
            for (int i = playerThrownDice.Count; i > 0; i--)
            {
                if (i > -hoverDice)
                {
                    playerSumValue += playerThrownDice[i - 1];
                    playerSumText.text = "" + playerSumValue;
                }
            }
        }
        // loop: for each disabled (a) dice, set active to true
        for (int i = 0; i < listOfDisabledDice.Count; i++)
        {
            listOfDisabledDice[i].SetActive(true);
        }
        // Clearing makes a second call harmless: the dice are already active and no longer in the
        // list.
        listOfDisabledDice.Clear();
    }

    // if negative reroll value is in preview -> add back/create dice based on negative value
    public void removeAndAddBackInitDiceForHoverOver()
    {
        // Once a skill is chosen, subtracts the dice at positions 1 up to −hoverDice−1. With
        // hoverDice −1 the loop does not run; with −3, positions 1 and 2 are subtracted.
        if(hasChosenSkill == true)
        {
            if (hoverDice < 0)
            {
                for (int i = 1; i < -hoverDice; i++)
                {
                    if (i <= -hoverDice)
                    {
                        playerSumValue -= playerThrownDice[i - 1];
                        playerSumText.text = "" + playerSumValue;
                    }
                }
            }
        }
        else
        {
            // Before a choice, this re-adds the dice the preview removed, the same way
            // removeInitDiceForHoverOver does.
            if (hoverDice < 0)
            {
                for (int i = playerThrownDice.Count; i > 0; i--)
                {
                    if (i > -hoverDice)
                    {
                        playerSumValue += playerThrownDice[i - 1];
                        playerSumText.text = "" + playerSumValue;
                    }
                }
            }
        }

        // loop: for each disabled (a) dice, set active to true
        for (int i = 0; i < listOfDisabledDice.Count; i++)
        {
            listOfDisabledDice[i].SetActive(true);
        }
        listOfDisabledDice.Clear();
    }

    /// <summary>
    /// Pointer-exit handler. It always restores hidden dice. Without a chosen skill, it also turns
    /// the preview back into the display of the current role's pending dice and modifier.
    /// </summary>
    public void combatActionHoverExit()
    {
        removeAndAddBackInitDiceForHoverOver();

        // if you havent chosen a skill
        if (hasChosenSkill == false)
        {
            if (playerAttacking == true)
            {
                // Loads the current role's already-pending dice and bonus into the Next fields,
                // which toggleHoverOverObjects uses to place and colour the ghost dice.
                hoverDiceNext = playerAttackDiceAmount;
                hoverValueNext = playerTempBonusAttackVal;
                playerBonusAttackVal = 0; // player is attacking so undo the attack value
            }
            else
            {
                hoverDiceNext = playerDefenseDiceAmount;
                hoverValueNext = playerTempBonusDefenceVal;
                playerBonusDefenceVal = 0; // player is defending so undo the defence value
            }
            hoverDice = 0;
            hoverValue = 0;
            playerGhostHoverOverText.text = "";
            playerGhostHoverOverText.enabled = false;
            playerGhostHoverOverValueIndicator.enabled = false;
            hovering = false;
            removeHoverDice();
            setModifierTexts();
            toggleHoverOverObjects();
            
        }
    }
    /// <summary>
    /// Called at the start of each turn. Dice a skill gave to this role on the previous turn
    /// (hoverDiceNext) become this turn's ghost dice count, and the Next preview is emptied.
    /// </summary>
    private void moveGhostDiceToHover()
    {
        hoverDice = hoverDiceNext;
        hoverDiceNext = 0;
        hoverValueNext = 0;

        playerGhostHoverOverText.text = "";
        playerGhostHoverOverValueIndicator.enabled = false;

    }
    
    // override hover values for special case skills
    private void specialCaseHover(int skillSlot)
    {
        // Oath skill
        if (playerAttacking && skillsAttList[skillSlot].name == SkillLibrary.Instance.getSkill(412).name)
        {
            // Adds the enemy's missing health to the previewed attack bonus. Example: max 6 and
            // current 4 preview +2, matching what playerEndAttackTurn adds later.
            if(enemyHealthValue != enemyMaxHealth)
            {
                hoverValue += enemyMaxHealth - enemyHealthValue;
            }
        }
    }

    /*
     * handle special skill stuff
     * */

    private void activateBorrowedTime()
    {
        usedBorrowedTime = true;
        turnUsedBorrowedTime = turnCounter;
        combatIndicatorController.activateIndicator(CombatIndicatorController.vulnerable, true);
    }

    /// <summary>
    /// Same timing rule as borrowed time. dealDamage skips the extra point on the turn the curse
    /// was applied.
    /// </summary>
    private void activateCurseOfAgony()
    {
        curseOfAgony = true;
        turnUsedCurseOfAgony = turnCounter;
        combatIndicatorController.activateIndicator(CombatIndicatorController.vulnerable, true);
    }

    /// <summary>
    /// Marks the enemy as bleeding. checkTickDamage deals the bleed once turnCounter reaches the
    /// recorded turn + 2. The false argument selects the enemy-side indicator, while player
    /// statuses in this class pass true.
    /// </summary>
    private void activateFeralBite()
    {
        usedFeralBiteSkill = true;
        enemyBleeding = true;
        turnUsedFeralBite = turnCounter;
        combatIndicatorController.activateIndicator(CombatIndicatorController.bleed, false);
    }
    /// <summary>
    /// A pestilence bleed also sets pestilenceActivated, so the tick uses the poison animation.
    /// </summary>
    private void activatePlayerBleed(bool isPestilence)
    {
        usedPlayerBleedSkill = true;
        playerBleeding = true;
        turnPlayerBleedStarted = turnCounter;
        if (isPestilence)
        {
            combatIndicatorController.activateIndicator(CombatIndicatorController.pestilence, true);
            pestilenceActivated = true;
        }
        else
        {
            combatIndicatorController.activateIndicator(CombatIndicatorController.bleed, true);
        }
    }

    /// <summary>
    /// Called by the throw button, and directly by newRound when quick combat is on.
    /// </summary>
    public void throwButtonAction()
    {
        StartCoroutine(playerAttackTurn());
    }

    private IEnumerator newRound()
    {
        // turnCounter counts every turn; roundCounter only attack turns. Turns 1 and 2 are round
        // 1, turn 3 starts round 2.
        turnCounter++;
        if (playerAttacking)
        {
            roundCounter++;
        }

        // The first turn waits 0.5 s and later turns 2 s, both scaled by waitTimeModifier, so the
        // previous exchange's animations can finish.
        if(turnCounter == 1)
        {
            yield return new WaitForSeconds(0.5f * waitTimeModifier);
        }
        else
        {
            yield return new WaitForSeconds(2f * waitTimeModifier);
        }

        // Modifiers that skills chose on the previous turn for this role are applied here, onto
        // the stat bonus that cleanUpTurn restored.
        if (playerAttacking)
        {
            playerBonusAttackVal += playerTempBonusAttackVal;
            enemyBonusDefenseVal += enemyTempBonusDefenseVal;
        }
        else
        {
            // BLOODTHIRST adds its bonus while the player has 2 or less health. Enrage, set by
            // compareResults when the player hit an ENRAGE enemy, is used up here.
            if (enemySkillController.passiveSkillActive(EnemySkillLibrary.BLOODTHIRST) && playerStatistics.health <= 2)
            {
                enemyTempBonusAttackVal += bloodthirstModifier;
            }
            if(enrageActive == true)
            {
                enemyTempBonusAttackVal += enrageModifier;
                enrageActive = false;
            }
            playerBonusDefenceVal += playerTempBonusDefenceVal;
            enemyBonusAttackVal += enemyTempBonusAttackVal;
        }

        playerSumHighlight.SetActive(false);
        enemySumHighlight.SetActive(false);

        // Must run before setButtons and the ghost dice code, so this turn's ghost count is in
        // place.
        moveGhostDiceToHover();
        // Applies the burning hatred bonus gathered from blocked attacks to each defence turn
        // while the enemy has that passive.
        if (!playerAttacking && enemySkillController.passiveSkillActive(EnemySkillLibrary.BURNINGHATRED))
        {
            enemyBonusAttackVal += burningHatredModifier;
        }
        setModifierTexts();
        setButtons();

        // Animators are switched off while the button images are reset to opaque white, because an
        // enabled Animator that drives a property writes it again every frame.
        toggleAnimator(button1Animator, false);
        toggleAnimator(button2Animator, false);
        toggleAnimator(button3Animator, false);
        if (actionButton4 != null)
        {
            toggleAnimator(button4Animator, false);
        }

        actionButton1.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        actionButton2.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        actionButton3.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        if (actionButton4 != null)
        {
            actionButton4.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }

        toggleAnimator(button1Animator, true);
        toggleAnimator(button2Animator, true);
        toggleAnimator(button3Animator, true);
        if (actionButton4 != null)
        {
            toggleAnimator(button4Animator, true);
        }

        playerSumText.text = "";
        enemySumText.text = "";

        toggleFonts();

        // player attack turn
        if (playerAttacking == true)
        {
            // Lays out only as many buttons as the role has skills; see setButtonPositions for the
            // spacing.
            for (int i=0; i < amountOfAttackSkills; i++)
            {
                switch (i)
                {
                    case 0:
                        setButtonPositions(amountOfAttackSkills, actionButton1, i);
                        break;
                    case 1:
                        setButtonPositions(amountOfAttackSkills, actionButton2, i);
                        break;
                    case 2:
                        setButtonPositions(amountOfAttackSkills, actionButton3, i);
                        break;
                    case 3:
                        setButtonPositions(amountOfAttackSkills, actionButton4, i);
                        break;
                }
            }
            
            throwButtonText.text = "Start attacking";
            turnIndicator.GetComponent<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_6");
            topTurnIndicator.GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_7"); // defence button
            turnIndicatorAnimator.SetTrigger("moveIndicator");

            // From the second turn on, drops the leftmost enemy skill box.
            if(turnCounter != 1)
            {
                GetComponent<EnemySpecialHoverController>().removeLeftEnemySkillBox();
            }

            // Waits for the indicator slide, which gets shorter as the speed modifier grows.
            yield return new WaitForSeconds(1.1f / indicatorAnimationTimeModifier);

            // With enemy id 2 and the combat tutorial unfinished, the tutorial starts on turn 1
            // and advances on later attack turns. Otherwise, the enemy-skill tutorial starts on
            // turn 1 if it has not been finished.
            if (enemyId == 2 && PlayerPrefs.GetInt("combatTutorialFinished") == 0)
            {
                // wait for a short second
                yield return new WaitForSeconds(0.4f / indicatorAnimationTimeModifier);

                if (turnCounter == 1)
                {
                    combatTutorialController.startTutorial();
                }
                else
                {
                    combatTutorialController.continueTutorial();
                }
            }
            else if (PlayerPrefs.GetInt("enemykillTutorialFinished") == 0)
            {
                yield return new WaitForSeconds(0.4f / indicatorAnimationTimeModifier);
                if (turnCounter == 1)
                {
                    enemySkillTutorialController.startTutorial();
                }
            }

            // Quick combat throws automatically, except during the combat tutorial, when the
            // setting is switched off through settingsScript and the button is shown.
            if (PlayerPrefs.GetInt("setting_quickcombat") == 1)
            {
                // tutorial
                if (PlayerPrefs.GetInt("combatTutorialFinished") == 0)
                {
                    throwButton.SetActive(true);
                    settingsScript.toggleQuickCombat();
                }
                // just quick combat
                else
                {
                    throwButton.SetActive(false);
                    throwButtonAction();
                }
            }
            else
            {
                throwButton.SetActive(true);
            }
        }
        
        // player defence
        else if (playerAttacking == false)
        {
            for (int i = 0; i < amountOfDefenseSkills; i++)
            {
                switch (i)
                {
                    case 0:
                        setButtonPositions(amountOfDefenseSkills, actionButton1, i);
                        break;
                    case 1:
                        setButtonPositions(amountOfDefenseSkills, actionButton2, i);
                        break;
                    case 2:
                        setButtonPositions(amountOfDefenseSkills, actionButton3, i);
                        break;
                    case 3:
                        setButtonPositions(amountOfDefenseSkills, actionButton4, i);
                        break;
                }
            }
            throwButtonText.text = "Start defending";
            turnIndicator.GetComponent<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_9");
            topTurnIndicator.GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_5"); // attack button
            turnIndicatorAnimator.SetTrigger("moveIndicator");

            if (turnCounter != 1)
            {
                GetComponent<EnemySpecialHoverController>().removeLeftEnemySkillBox();
            }

            yield return new WaitForSeconds(1.1f / indicatorAnimationTimeModifier);

            // The defence turn only advances a tutorial that is already running; it never starts
            // one.
            if (combatTutorialController.tutorialActivated == true)
            {
                yield return new WaitForSeconds(0.4f / indicatorAnimationTimeModifier);
                combatTutorialController.continueTutorial();
            }

            if (PlayerPrefs.GetInt("setting_quickcombat") == 1)
            {
                // tutorial
                if (PlayerPrefs.GetInt("combatTutorialFinished") == 0)
                {
                    throwButton.SetActive(true);
                    settingsScript.toggleQuickCombat();
                }
                // just quick combat
                else
                {
                    throwButton.SetActive(false);
                    throwButtonAction();
                }
            }
            else
            {
                throwButton.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The floating modifier values take the attacker's or defender's font, to match the role of
    /// each side.
    /// </summary>
    private void toggleFonts()
    {
        if (playerAttacking == true)
        {
            playerModifierValue.GetComponent<TextMeshProUGUI>().font = attackDiceFont;
            enemyModifierValue.GetComponent<TextMeshProUGUI>().font = defenceDiceFont;
        }
        // player defence
        else
        {
            playerModifierValue.GetComponent<TextMeshProUGUI>().font = defenceDiceFont;
            enemyModifierValue.GetComponent<TextMeshProUGUI>().font = attackDiceFont;
        }
    }

    // toggles animator
    private void toggleAnimator(Animator obj, bool ifEnabled)
    {
        obj.enabled = ifEnabled;
    }

    /// <summary>
    /// Each value is appended before its die is created, because createDie names and places the die
    /// from the list count. The first die is therefore "playerDie1".
    /// </summary>
    private void throwDice(bool playerDice, bool attacking, int diceAmount)
    {
        for (int i = 0; i < diceAmount; i++)
        {
            int diceRoll = DiceRoller.rng.rollD6Int();
            if (playerDice)
            {
                playerThrownDice.Add(diceRoll);
            }
            else
            {
                enemyThrownDice.Add(diceRoll);
            }

            StartCoroutine(createAndAnimateSingleDie(playerDice, attacking, diceRoll));
        }
    }

    /// <summary>
    /// Appends a fixed value instead of a roll; used for tutorials and for statuses that force one
    /// die.
    /// </summary>
    private void throwSpecificDice(bool playerDice, bool attacking, int diceAmount, int diceValue)
    {
        for (int i = 0; i < diceAmount; i++)
        {
            if (playerDice)
            {
                playerThrownDice.Add(diceValue);
            }
            else
            {
                enemyThrownDice.Add(diceValue);
            }

            StartCoroutine(createAndAnimateSingleDie(playerDice, attacking, diceValue));
        }
    }

    // This is for copydice skill
    private void copyDie(bool playerDice, bool attacking, int valueToCopy)
    {
        // Appends to playerThrownDice whatever playerDice is; the one caller passes true. The
        // added value is not put into the sum here, so the caller adds it after the animation.
        playerThrownDice.Add(valueToCopy);
        StartCoroutine(createAndAnimateSingleDie(playerDice, attacking, valueToCopy));
    }

    public IEnumerator createAndAnimateSingleDie(bool playerDice, bool attacking, int diceValue)
    {
        // The coroutine runs up to its first yield during StartCoroutine, so the die is created
        // while the list count still matches its position.
        GameObject die = createDie(playerDice);
        TextMeshProUGUI value = die.GetComponentInChildren<TextMeshProUGUI>();

        if(attacking == true)
        {
            value.font = attackDiceFont;
        }
        else
        {
            value.font = defenceDiceFont;
        }

        value.text = "";

        for (int i = 0; i < diceRollsInAnimation; i++)
        {
            // The int form of Random.Range excludes its upper bound, so the tumbling faces show 1
            // to 5. Only the final sprite shows the real value.
            die.GetComponent<Image>().sprite = getDieSpriteByColor(Random.Range(1, 6), attacking);

            yield return new WaitForSeconds(0.1f);
        }
        value.text = "" + diceValue;

        die.GetComponent<Image>().sprite = getDieSpriteByColor(diceValue, attacking);

        // Only animates the value flying to the sum box. The sums themselves are totalled from the
        // lists by playerAttackTurn and playerEndAttackTurn.
        if (playerDice)
        {
            StartCoroutine(moveDieValueText(playerDice, value.gameObject, value.transform.position, playerSumText.transform.position, 0.6f * valuesAnimationTimeModifier));
        }
        else
        {
            StartCoroutine(moveDieValueText(playerDice, value.gameObject, value.transform.position, enemySumText.transform.position, 0.6f * valuesAnimationTimeModifier));
        }
    }

    /// <summary>
    /// Reads index 0 first, so the list for that side needs at least one die. Values stay in the
    /// list after their objects are destroyed, so a destroyed die can still count as highest.
    /// </summary>
    int getHighestDie(bool playerDice)
    {
        if (playerDice)
        {
            int highestDie = 0;

            // Loop through the player based on the amount of elements
            highestDie = playerThrownDice[0];
            for(int i = 1; i < playerThrownDice.Count; i++)
            {
                int comparedDie = playerThrownDice[i];
                if(comparedDie > highestDie)
                {
                    highestDie = comparedDie;
                }
            }
            return highestDie;
        }
        else
        {
            int highestDie = 0;

            // Loop through the player based on the amount of elements
            highestDie = enemyThrownDice[0];
            for (int i = 1; i < enemyThrownDice.Count; i++)
            {
                int comparedDie = enemyThrownDice[i];
                if (comparedDie > highestDie)
                {
                    highestDie = comparedDie;
                }
            }
            return highestDie;
        }
    }

    /// <summary>
    /// Same as getHighestDie but keeps the smaller value, with the same non-empty requirement.
    /// </summary>
    int getLowestDie(bool playerDice)
    {
        if (playerDice)
        {
            int lowestDie = 0;

            // Loop through the player based on the amount of elements
            lowestDie = playerThrownDice[0];
            for (int i = 1; i < playerThrownDice.Count; i++)
            {
                int comparedDie = playerThrownDice[i];
                if (comparedDie < lowestDie)
                {
                    lowestDie = comparedDie;
                }
            }
            return lowestDie;
        }
        else
        {
            int lowestDie = 0;

            // Loop through the player based on the amount of elements
            lowestDie = enemyThrownDice[0];
            for (int i = 1; i < enemyThrownDice.Count; i++)
            {
                int comparedDie = enemyThrownDice[i];
                if (comparedDie < lowestDie)
                {
                    lowestDie = comparedDie;
                }
            }
            return lowestDie;
        }
    }

    /// <summary>
    /// Destroys only the first die with the value. Because earlier entries did not match, IndexOf
    /// gives the same index as i, and +1 turns it into the 1-based name.
    /// </summary>
    private void destroyDieWithValue(bool playerDice, int valueToDestroy)
    {
        bool destroyDone = false;
        if (playerDice)
        {
            for (int i = 0; i < playerThrownDice.Count; i++)
            {
                if(playerThrownDice[i] == valueToDestroy && destroyDone == false)
                {
                    destroyDone = true;
                    int dieInList = playerThrownDice.IndexOf(playerThrownDice[i]) + 1;
                    destroyDieAtPosition(playerDice, dieInList);
                }
            }
        }
        else
        {
            for (int i = 0; i < enemyThrownDice.Count; i++)
            {
                if (enemyThrownDice[i] == valueToDestroy && destroyDone == false)
                {
                    destroyDone = true;
                    int dieInList = enemyThrownDice.IndexOf(enemyThrownDice[i]) + 1;
                    destroyDieAtPosition(playerDice, dieInList);
                }
            }
        }
    }

    /// <summary>
    /// Destroys every die with the value. The entries stay in the list, so later indexes and names
    /// do not shift during the loop.
    /// </summary>
    private void destroyDiceWithValue(bool playerDice, int valueToDestroy)
    {
        if (playerDice)
        {
            for (int i = 0; i < playerThrownDice.Count; i++)
            {
                if (playerThrownDice[i] == valueToDestroy)
                {
                    int dieInList = (i + 1);
                    destroyDieAtPosition(playerDice, dieInList);
                }
            }
        }
        else
        {
            for (int i = 0; i < enemyThrownDice.Count; i++)
            {
                if (enemyThrownDice[i] == valueToDestroy)
                {
                    int dieInList = (i + 1);
                    destroyDieAtPosition(playerDice, dieInList);
                }
            }
        }
    }

    void destroyLowestDie(bool playerDie)
    {
        int lowestValue = getLowestDie(playerDie);
        destroyDieWithValue(playerDie, lowestValue);
    }

    void destroyHighestDie(bool playerDie)
    {
        int highestValue = getHighestDie(playerDie);
        destroyDieWithValue(playerDie, highestValue);
    }

    /// <summary>
    /// Position is 1-based, matching the die names. The value stays in the list, and only the sum
    /// and the shown total drop.
    /// </summary>
    private void destroyDieAtPosition(bool playerDie, int position)
    {
        if (playerDie)
        {
            Destroy(GameObject.Find("playerDie" + position));
            playerSumValue -= playerThrownDice[position-1];
            playerSumText.text = "" + playerSumValue;
        }
        else
        {
            Destroy(GameObject.Find("enemyDie" + position));
            enemySumValue -= enemyThrownDice[position-1];
            enemySumText.text = "" + enemySumValue;
        }
    }

    /// <summary>
    /// Rolls a new value and replaces the die at that 1-based position through the reroll
    /// animation.
    /// </summary>
    public void rerollDieInPosition(bool playerDice, bool attacking, int position)
    {
        int diceRoll = DiceRoller.rng.rollD6Int();
        StartCoroutine(rerollDieAnimation(playerDice, attacking, position, diceRoll));
    }

    /// <summary>
    /// Rerolls only the first die with the given value; the flag stops later matches.
    /// </summary>
    public void rerollOneDieWithValue(bool playerDice, bool attacking, int valueToReroll)
    {
        bool rerollDone = false;
        if (playerDice)
        {
            for (int i = 0; i < playerThrownDice.Count; i++)
            {
                if (playerThrownDice[i] == valueToReroll && rerollDone == false)
                {
                    rerollDone = true;
                    int dieInList = playerThrownDice.IndexOf(playerThrownDice[i]);
                    int diceRoll = DiceRoller.rng.rollD6Int();
                    StartCoroutine(rerollDieAnimation(playerDice, attacking, dieInList + 1, diceRoll));
                }
            }
        }
        else
        {
            for (int i = 0; i < enemyThrownDice.Count; i++)
            {
                if (enemyThrownDice[i] == valueToReroll && rerollDone == false)
                {
                    rerollDone = true;
                    int dieInList = enemyThrownDice.IndexOf(enemyThrownDice[i]);
                    int diceRoll = DiceRoller.rng.rollD6Int();
                    StartCoroutine(rerollDieAnimation(playerDice, attacking, dieInList + 1, diceRoll));
                }
            }
        }
    }

    /// <summary>
    /// Each matching die gets a new value different from the old one; the inner loop rolls until it
    /// differs. Example: every 1 becomes a value from 2 to 6.
    /// </summary>
    public void rerollDiceWithValue(bool playerDice, bool attacking, int valueToReroll)
    {
        int amountRerolled = 0;
        if (playerDice)
        {
            for (int i = 0; i < playerThrownDice.Count; i++)
            {
                if (playerThrownDice[i] == valueToReroll)
                {
                    int dieInList = playerThrownDice.IndexOf(playerThrownDice[i]);
                    int diceRoll = DiceRoller.rng.rollD6Int();
                    while (diceRoll == valueToReroll)
                    {
                        diceRoll = DiceRoller.rng.rollD6Int();
                    }
                    StartCoroutine(rerollDieAnimation(playerDice, attacking, dieInList + 1, diceRoll));
                    amountRerolled++;
                }
            }
        }
        else
        {
            for (int i = 0; i < enemyThrownDice.Count; i++)
            {
                if (enemyThrownDice[i] == valueToReroll)
                {
                    int dieInList = enemyThrownDice.IndexOf(enemyThrownDice[i]);
                    int diceRoll = DiceRoller.rng.rollD6Int();
                    while (diceRoll == valueToReroll)
                    {
                        diceRoll = DiceRoller.rng.rollD6Int();
                    }
                    StartCoroutine(rerollDieAnimation(playerDice, attacking, dieInList + 1, diceRoll));
                }
            }
        }
    }

    /// <summary>
    /// replaceDie takes the old value out of the sum at once; the new value is added about one
    /// second after it appears. Example: sum 9 with dice 4 and 5, rerolling the 4 to 6, shows 5 and
    /// then 11.
    /// </summary>
    private IEnumerator rerollDieAnimation(bool playerDice, bool attacking, int position, int diceValue)
    {
        var die = replaceDie(playerDice, position, diceValue);
        TextMeshProUGUI value = die.GetComponentInChildren<TextMeshProUGUI>();

        if (attacking == true)
        {
            value.font = attackDiceFont;
        }
        else
        {
            value.font = defenceDiceFont;
        }

        value.text = "";

        for (int i = 0; i < diceRollsInAnimation; i++)
        {
            die.GetComponent<Image>().sprite = getDieSpriteByColor(Random.Range(1, 6), attacking);
            yield return new WaitForSeconds(0.1f);
        }

        value.text = "" + diceValue;
        
        die.GetComponent<Image>().sprite = getDieSpriteByColor(diceValue, attacking);


        if (playerDice)
        {
            StartCoroutine(moveDieValueText(playerDice, value.gameObject, value.transform.position, playerSumText.transform.position, 0.6f * valuesAnimationTimeModifier));
            yield return new WaitForSeconds(1f * valuesAnimationTimeModifier);
            playerSumValue += diceValue;
            playerSumText.text = "" + playerSumValue;
        }
        else
        {
            StartCoroutine(moveDieValueText(playerDice, value.gameObject, value.transform.position, enemySumText.transform.position, 0.6f * valuesAnimationTimeModifier));
            yield return new WaitForSeconds(1f * valuesAnimationTimeModifier);
            enemySumValue += diceValue;
            enemySumText.text = "" + enemySumValue;
        }
    }

    /// <summary>
    /// RemoveAt followed by Insert at the same index keeps every other die's position. The new
    /// object gets the old name and the same 7%-per-slot offset.
    /// </summary>
    private GameObject replaceDie(bool playerDie, int position, int diceValue)
    {
        if (playerDie)
        {
            Destroy(GameObject.Find("playerDie" + position));
            playerSumValue -= playerThrownDice[position-1];
            playerSumText.text = "" + playerSumValue;
            playerThrownDice.RemoveAt(position-1);
            playerThrownDice.Insert(position-1, diceValue);
        }
        else
        {
            Destroy(GameObject.Find("enemyDie" + position));
            enemySumValue -= enemyThrownDice[position-1];
            enemySumText.text = "" + enemySumValue;
            enemyThrownDice.RemoveAt(position-1);
            enemyThrownDice.Insert(position-1, diceValue);
        }
        
        GameObject die = Instantiate(diePrefab);
        if (playerDie)
        {
            die.name = "playerDie" + position;
            die.transform.SetParent(playerDieHolder.transform, false);
        }
        else
        {
            die.name = "enemyDie" + position;
            die.transform.SetParent(enemyDieHolder.transform, false);
        }

        Vector3 pos = die.transform.position;
        if (playerDie)
        {
            pos = new Vector3(pos.x + (position * (Screen.width * 0.07f)), pos.y);
        }
        else
        {
            pos = new Vector3(pos.x + (position * (Screen.width * 0.07f)), pos.y);
        }
        die.transform.position = pos;
        
        return die;
    }

    /// <summary>
    /// Replaces only the first die with the value, through the reroll animation, so the new value
    /// is added to the sum after the delay.
    /// </summary>
    private void replaceSingleDieWithValue(bool playerDice, bool attacking, int valueToReplace, int newValue)
    {
        if (playerDice)
        {
            for (int i = 0; i < playerThrownDice.Count; i++)
            {
                if (playerThrownDice[i] == valueToReplace)
                {
                    int dieInList = playerThrownDice.IndexOf(playerThrownDice[i]);
                    StartCoroutine(rerollDieAnimation(playerDice, attacking, dieInList+1, newValue));
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < enemyThrownDice.Count; i++)
            {
                if (enemyThrownDice[i] == valueToReplace)
                {
                    int dieInList = enemyThrownDice.IndexOf(enemyThrownDice[i]);
                    StartCoroutine(rerollDieAnimation(playerDice, attacking, dieInList+1, newValue));
                    break;
                }
            }
        }
    }
    // moves the die value text to the sum holder box
    // occurs when the animated dice finish their animation
    private IEnumerator moveDieValueText(bool playerDice, GameObject valueTextObj, Vector3 originalPosition, Vector3 target, float overTime)
    {
        // The text waits 1.3 s (scaled) so the value can be read, and then slides for overTime
        // seconds.
        float timeLeft = overTime;
        Vector3 actualEndPosition;

        // since die value holder text is a child of the die prefab, it needs to be in different position
        if (playerDice)
        {
            // Different offsets for the player's and the enemy's sum boxes: 2.5% and 6.5% of
            // screen width.
            actualEndPosition = new Vector3(target.x + (Screen.width * 0.025f), target.y, target.z);
        }
        else
        {
            actualEndPosition = new Vector3(target.x + (Screen.width * 0.065f), target.y, target.z);
        }

        yield return new WaitForSeconds(1.3f * waitTimeModifier);
        while (timeLeft > 0f)
        {
            timeLeft -= Time.deltaTime;
            // Lerp(end, start, t) runs from the start at t=1 to the end at t=0 as timeLeft falls.
            // The null check matters because the die, and with it this child text, may be
            // destroyed during the slide.
            if(valueTextObj != null)
            {
                valueTextObj.transform.position = Vector3.Lerp(actualEndPosition, originalPosition, timeLeft / overTime);
            }
            yield return null;
        }
        Destroy(valueTextObj);
    }

    /// <summary>
    /// Name and offset come from the list count, so the value must already be appended. The third
    /// player die becomes "playerDie3", 21% of screen width to the right.
    /// </summary>
    public GameObject createDie(bool playerDie)
    {
        GameObject die = Instantiate(diePrefab);
        if (playerDie)
        {
            die.name = "playerDie" + playerThrownDice.Count;
            die.transform.SetParent(playerDieHolder.transform, false);
        }
        else
        {
            die.name = "enemyDie" + enemyThrownDice.Count;
            die.transform.SetParent(enemyDieHolder.transform, false);
        }

        Vector3 pos = die.transform.position;
        if (playerDie)
        {
            pos = new Vector3(pos.x + (playerThrownDice.Count * (Screen.width * 0.07f)), pos.y);
        }
        else
        {
            pos = new Vector3(pos.x + (enemyThrownDice.Count * (Screen.width * 0.07f)), pos.y);
        }
        die.transform.position = pos;
        return die;
    }

    // used for any player attack. handles the whole answer loop
    private IEnumerator playerAttackTurn()
    {
        // Hidden so the throw cannot start twice in one turn.
        throwButton.SetActive(false);

        AudioManager.instance.PlaySingleUi(AudioManager.instance.diceShake);

        if (playerAttacking)
        {
            // Horrified turns one attack die into a fixed 1 for this throw only. Otherwise the
            // tutorial uses scripted values, and normal turns roll BASE_DICE_AMOUNT dice.
            if (isHorrified)
            {
                throwSpecificDice(true, true, 1, 1);
                throwDice(true, true, 1);
                isHorrified = false;
            }
            else if (combatTutorialController.tutorialActivated == true)
            {
                if (turnCounter == 1)
                {
                    throwSpecificDice(true, true, 1, 4);
                    throwSpecificDice(true, true, 1, 5);
                }
                else
                {
                    throwSpecificDice(true, true, 1, 4);
                    throwSpecificDice(true, true, 1, 3);
                }
            }
            else
            {
                throwDice(true, true, BASE_DICE_AMOUNT);
            }
        }
        else
        {
            // Preparation comes first and reuses the stored die. It also clears both stagger
            // flags, so a stagger pending at the same time does not carry to a later throw.
            if (preparationActive)
            {
                throwSpecificDice(true, false, 1, preparationValue);
                throwDice(true, false, 1);
                preparationActive = false;
                staggeringSlamHit = false;
                staggeringHexHit = false;
            }
            else if (staggeringSlamHit || staggeringHexHit)
            {
                throwSpecificDice(true, false, 1, 1);
                throwDice(true, false, 1);

                staggeringSlamHit = false;
                staggeringHexHit = false;
            }
            else if (combatTutorialController.tutorialActivated == true)
            {
                throwSpecificDice(true, false, 1, 3);
                throwSpecificDice(true, false, 1, 1);
            }
            else
            {
                throwDice(true, false, BASE_DICE_AMOUNT);
            }
        }

        if (playerAttacking)
        {
            // STONESKIN gives the enemy's defence throw a fixed 6 while it has full health;
            // MADEOFSTONE does so while its health is at least 4.
            if (enemySkillController.passiveSkillActive(EnemySkillLibrary.STONESKIN))
            {
                // enemy at max hp
                if (enemyHealthValue == enemyMaxHealth)
                {
                    throwSpecificDice(false, false, 1, 6);
                    throwDice(false, false, 1);
                }
                else
                {
                    throwDice(false, false, BASE_DICE_AMOUNT);
                }
            }
            else if (enemySkillController.passiveSkillActive(EnemySkillLibrary.MADEOFSTONE))
            {
                if (enemyHealthValue >= madeOfStoneModifier)
                {
                    throwSpecificDice(false, false, 1, 6);
                    throwDice(false, false, 1);
                }
                else
                {
                    throwDice(false, false, BASE_DICE_AMOUNT);
                }
            }
            else if (combatTutorialController.tutorialActivated == true)
            {
                if (turnCounter == 1)
                {
                    throwSpecificDice(false, false, 1, 3);
                    throwSpecificDice(false, false, 1, 4);
                }
                else
                {
                    throwSpecificDice(false, false, 1, 5);
                    throwSpecificDice(false, false, 1, 2);
                }
            }
            else
            {
                throwDice(false, false, BASE_DICE_AMOUNT);
            }
        }
        else
        {
            // WOUNDEDRAGE gives the enemy's attack throw a fixed 6 once its health is 2 or less.
            if (enemySkillController.passiveSkillActive(EnemySkillLibrary.WOUNDEDRAGE))
            {
                if (enemyHealthValue <= 2)
                {
                    throwSpecificDice(false, true, 1, 6);
                    throwDice(false, true, 1);
                }
                else
                {
                    throwDice(false, true, BASE_DICE_AMOUNT);
                }
            }
            else if (combatTutorialController.tutorialActivated == true)
            {
                throwSpecificDice(false, true, 1, 5);
                throwSpecificDice(false, true, 1, 3);
            }
            else
            {
                throwDice(false, true, BASE_DICE_AMOUNT);
            }
        }

        // Waits for the roughly one-second tumbling animations before totalling.
        yield return new WaitForSeconds(2f * waitTimeModifier);

        AudioManager.instance.PlaySingleUi(AudioManager.instance.diceRoll);

        // Sums start from 0, reset by cleanUpTurn, so this total covers this throw only. Example:
        // dice 3 and 5 with bonus 2 give 10.
        for (int i = 0; i < playerThrownDice.Count; i++)
        {
            playerSumValue += playerThrownDice[i];
        }
        for (int i = 0; i < enemyThrownDice.Count; i++)
        {
            enemySumValue += enemyThrownDice[i];
        }

        if (playerAttacking == true)
        {
            playerSumValue += playerBonusAttackVal;
            enemySumValue += enemyBonusDefenseVal;
        }
        else
        {
            playerSumValue += playerBonusDefenceVal;
            enemySumValue += enemyBonusAttackVal;
        }

        if (playerAttacking == true)
        {
            // Floating modifier values, animated into the sum boxes by the moveValue trigger
            // below.
            playerModifierValue.GetComponent<TextMeshProUGUI>().text = "" + playerBonusAttackVal;
            enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "" + enemyBonusDefenseVal;
        }
        else
        {
            playerModifierValue.GetComponent<TextMeshProUGUI>().text = "" + playerBonusDefenceVal;
            enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "" + enemyBonusAttackVal;
        }

        setModifierTexts();

        // handle tutorial turn proceedings for player attack
        yield return new WaitForSeconds(0.5f * waitTimeModifier);
        // Advances the combat tutorial after the throw, except on turn 3.
        if (enemyId == 2 && PlayerPrefs.GetInt("combatTutorialFinished") == 0 && turnCounter != 3)
        {
            combatTutorialController.continueTutorial();
        }
        yield return new WaitForSeconds(2f * waitTimeModifier);

        playerModifierValueAnimator.SetTrigger("moveValue");
        enemyModifierValueAnimator.SetTrigger("moveValue");

        yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);           

        playerModifierValue.GetComponent<TextMeshProUGUI>().text = "";
        enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "";

        // Bonus and temp values are zeroed once they are in the sum. playerEndAttackTurn then only
        // adds what the chosen skill and the enemy skill set next, so nothing is counted twice.
        if (playerAttacking == true)
        {
            playerBonusAttackVal = 0;
            playerTempBonusAttackVal = 0;
            enemyBonusDefenseVal = 0;
            enemyTempBonusDefenseVal = 0;
        }
        else
        {
            playerBonusDefenceVal = 0;
            playerTempBonusDefenceVal = 0;
            enemyBonusAttackVal = 0;
            enemyTempBonusAttackVal = 0;
        }
        setModifierTexts();

        playerSumText.text = playerSumValue + "";
        enemySumText.text = enemySumValue + "";

        yield return new WaitForSeconds(0.5f * waitTimeModifier);
        
        // highlightWinner takes the attacker's sum first, whichever side attacks.
        if (playerAttacking)
        {
            highlightWinner(playerSumValue, enemySumValue);
        }
        else
        {
            highlightWinner(enemySumValue, playerSumValue);
        }

        yield return new WaitForSeconds(0.5f * waitTimeModifier);

        if(combatTutorialController.tutorialActivated == true && turnCounter == 1)
        {
            combatTutorialController.continueTutorial();
        }

        // The buttons fade in alongside this coroutine. The wait matches the fade, so the lock
        // settings below are written after the fade has started.
        StartCoroutine(fadeInButtons());
            yield return new WaitForSeconds(1f / skillsAnimationTimeModifier);

            if(playerAttacking == false)
            {
                actionButton1.GetComponent<Button>().interactable = true;
                actionButton2.GetComponent<Button>().interactable = true;
                actionButton3.GetComponent<Button>().interactable = true;
                if(actionButton4 != null)
                {
                    actionButton4.GetComponent<Button>().interactable = true;
                }

                // Runs only while skillOnCoolDown is set. A slot stays locked while roundCounter ≤
                // its stored round; a stored 4 locks the slot through round 4.
                if (skillOnCoolDown == true)
                {
                    for (int i = 0; i < defenseSkillCoolDowns.Length; i++)
                    {
                        if (roundCounter <= defenseSkillCoolDowns[i])
                        {
                            switch (i)
                            {
                                case 0:
                                    actionButton1.GetComponent<Button>().interactable = false;
                                    skillOnCoolDown = false;
                                    break;
                                case 1:
                                    actionButton2.GetComponent<Button>().interactable = false;
                                    break;
                                case 2:
                                    actionButton3.GetComponent<Button>().interactable = false;
                                    break;
                                case 3:
                                    actionButton4.GetComponent<Button>().interactable = false;
                                    break;
                            }
                        }
                        else
                        {
                            skillOnCoolDown = true;
                        }
                    }
                }
        }
            else
            {
            actionButton1.GetComponent<Button>().interactable = true;
            actionButton2.GetComponent<Button>().interactable = true;
            actionButton3.GetComponent<Button>().interactable = true;
            if (actionButton4 != null)
            {
                actionButton4.GetComponent<Button>().interactable = true;
            }

            if (skillOnCoolDown == true)
            {
                for (int i = 0; i < attackSkillCoolDowns.Length; i++)
                {
                    if (roundCounter <= attackSkillCoolDowns[i])
                    {
                        switch (i)
                        {
                            case 0:
                                actionButton1.GetComponent<Button>().interactable = false;
                                skillOnCoolDown = false;
                                break;
                            case 1:
                                actionButton2.GetComponent<Button>().interactable = false;
                                break;
                            case 2:
                                actionButton3.GetComponent<Button>().interactable = false;
                                break;
                            case 3:
                                actionButton4.GetComponent<Button>().interactable = false;
                                break;
                        }
                    }
                    else
                    {
                        skillOnCoolDown = true;
                    }
                }
            }
        }

        // tutorials
        if (combatTutorialController.tutorialActivated == true)
        {
            if (playerAttacking)
            {
                if (turnCounter == 1)
                {
                    actionButton1.GetComponent<Button>().interactable = false;
                    actionButton2.GetComponent<Button>().interactable = true;
                    actionButton3.GetComponent<Button>().interactable = false;

                    actionButton1.transform.GetChild(5).gameObject.SetActive(true);
                    actionButton2.transform.GetChild(5).gameObject.SetActive(false);
                    actionButton3.transform.GetChild(5).gameObject.SetActive(true);

                    actionButton1.transform.GetChild(6).gameObject.SetActive(false);
                    actionButton2.transform.GetChild(6).gameObject.SetActive(true);
                    actionButton3.transform.GetChild(6).gameObject.SetActive(false);
                    if(actionButton4 != null)
                    {
                        actionButton4.transform.GetChild(5).gameObject.SetActive(true);
                    }
                }
                else
                {
                    actionButton1.GetComponent<Button>().interactable = false;
                    actionButton2.GetComponent<Button>().interactable = false;
                    actionButton3.GetComponent<Button>().interactable = true;

                    actionButton1.transform.GetChild(5).gameObject.SetActive(true);
                    actionButton2.transform.GetChild(5).gameObject.SetActive(true);
                    actionButton3.transform.GetChild(5).gameObject.SetActive(false);

                    actionButton1.transform.GetChild(6).gameObject.SetActive(false);
                    actionButton2.transform.GetChild(6).gameObject.SetActive(false);
                    actionButton3.transform.GetChild(6).gameObject.SetActive(true);
                    if (actionButton4 != null)
                    {
                        actionButton4.transform.GetChild(5).gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                actionButton1.GetComponent<Button>().interactable = true;
                actionButton2.GetComponent<Button>().interactable = false;
                actionButton3.GetComponent<Button>().interactable = false;

                actionButton1.transform.GetChild(5).gameObject.SetActive(false);
                actionButton2.transform.GetChild(5).gameObject.SetActive(true);
                actionButton3.transform.GetChild(5).gameObject.SetActive(true);

                actionButton1.transform.GetChild(6).gameObject.SetActive(true);
                actionButton2.transform.GetChild(6).gameObject.SetActive(false);
                actionButton3.transform.GetChild(6).gameObject.SetActive(false);
                if (actionButton4 != null)
                {
                    actionButton4.transform.GetChild(5).gameObject.SetActive(true);
                }
            }

            combatTutorialController.continueTutorial();
        }

        // The enemy picks this turn's skill only after the player's throw. Its ghost dice below
        // use the enemy dice amounts as they stand after that call.
        enemySkillController.handleEnemySkill(roundCounter, playerAttacking, false);

        // creating ghost die
        if (playerAttacking == true)
        {
            for (int i = 0; i < enemyDefenseDiceAmount; i++)
            {
                createHoverDie(false, false, i);
            }
        }
        else
        {
            for (int i = 0; i < enemyAttackDiceAmount; i++)
            {
                createHoverDie(true, false, i);
            }
        }
    }


    [Header("UI: Turn victor indicators")]
    public GameObject playerSumHighlight;
    public GameObject enemySumHighlight;
    public Color defenceSumColor;
    public Color attackSumColor;

    /// <summary>
    /// Ties go to the defender. Example: attack 7 against defence 7 lights the defender's box in
    /// the defence colour.
    /// </summary>
    private void highlightWinner(int attackValue, int defenseValue)
    {
        // defender is the winner
        if (attackValue <= defenseValue)
        {
            if (playerAttacking == true)
            {
                playerSumHighlight.SetActive(false);
                enemySumHighlight.SetActive(true);
                enemySumHighlight.GetComponent<Animator>().SetBool("Animate", true);
                enemySumHighlight.GetComponent<Image>().color = defenceSumColor;
            }
            else
            {
                enemySumHighlight.SetActive(false);
                playerSumHighlight.SetActive(true);
                playerSumHighlight.GetComponent<Animator>().SetBool("Animate", true);
                playerSumHighlight.GetComponent<Image>().color = defenceSumColor;
            }
        }
        // attacker is the winner
        else
        {
            if (playerAttacking == true)
            {
                playerSumHighlight.SetActive(true);
                enemySumHighlight.SetActive(false);
                playerSumHighlight.GetComponent<Animator>().SetBool("Animate", true);
                playerSumHighlight.GetComponent<Image>().color = attackSumColor;
            }
            else
            {
                enemySumHighlight.SetActive(true);
                playerSumHighlight.SetActive(false);
                enemySumHighlight.GetComponent<Animator>().SetBool("Animate", true);
                enemySumHighlight.GetComponent<Image>().color = attackSumColor;
            }
        }
    }
    /// <summary>
    /// Starts the fade of the three buttons not chosen, then the chosen one a step later.
    /// transform.parent of each button is attackHolder (see initializeSkillButtons), so the
    /// SetActive calls hide the whole holder.
    /// </summary>
    private IEnumerator fadeOutButtons(Animator firstButtonToFadeOutAnimator, Animator secondButtonToFadeOutAnimator,
        Animator thirdButtonToFadeOutAnimator, Animator selectedButtonAnimator)
    {
        firstButtonToFadeOutAnimator.SetTrigger("fadeOut");
        secondButtonToFadeOutAnimator.SetTrigger("fadeOut");
        thirdButtonToFadeOutAnimator.SetTrigger("fadeOut");

        yield return new WaitForSeconds(1f / skillsAnimationTimeModifier);
        selectedButtonAnimator.SetTrigger("fadeOut");

        firstButtonToFadeOutAnimator.transform.parent.gameObject.SetActive(false);
        secondButtonToFadeOutAnimator.transform.parent.gameObject.SetActive(false);
        thirdButtonToFadeOutAnimator.transform.parent.gameObject.SetActive(false);

        yield return new WaitForSeconds(1f / skillsAnimationTimeModifier);
        selectedButtonAnimator.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the holder, fades out three buttons (four when either role has more than three
    /// skills), and hides the holder when the fade ends.
    /// </summary>
    public IEnumerator fadeOutButtonsEnemyHover()
    {
        button1Animator.transform.parent.gameObject.SetActive(true);
        button2Animator.transform.parent.gameObject.SetActive(true);
        button3Animator.transform.parent.gameObject.SetActive(true);
        if (amountOfAttackSkills > 3 || amountOfDefenseSkills > 3)
        {
            button4Animator.transform.parent.gameObject.SetActive(true);
        }

        button1Animator.SetTrigger("fadeOut");
        button2Animator.SetTrigger("fadeOut");
        button3Animator.SetTrigger("fadeOut");
        if (amountOfAttackSkills > 3 || amountOfDefenseSkills > 3)
        {
            button4Animator.SetTrigger("fadeOut");
        }

        yield return new WaitForSeconds(1f / skillsAnimationTimeModifier);

        button1Animator.transform.parent.gameObject.SetActive(false);
        button2Animator.transform.parent.gameObject.SetActive(false);
        button3Animator.transform.parent.gameObject.SetActive(false);
        if (amountOfAttackSkills > 3 || amountOfDefenseSkills > 3)
        {
            button4Animator.transform.parent.gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1f / skillsAnimationTimeModifier);
    }

    /// <summary>
    /// The fourth button joins the fade only when the current role has more than three skills. The
    /// buttons stay non-interactable until the fade interval ends, and then all four are set
    /// interactable.
    /// </summary>
    public IEnumerator fadeInButtons()
    {
        actionButton1.SetActive(true);
        actionButton2.SetActive(true);
        actionButton3.SetActive(true);

        if (playerAttacking == true)
        {
            if (amountOfAttackSkills > 3)
            {
                actionButton4.SetActive(true);
            }
            else
            {
                actionButton4.SetActive(false);
            }
        }
        else
        {
            if (amountOfDefenseSkills > 3)
            {
                actionButton4.SetActive(true);
            }
            else
            {
                actionButton4.SetActive(false);
            }
        }

        actionButton1.GetComponent<Button>().interactable = false;
        actionButton2.GetComponent<Button>().interactable = false;
        actionButton3.GetComponent<Button>().interactable = false;
        actionButton4.GetComponent<Button>().interactable = false;

        button1Animator.transform.parent.gameObject.SetActive(true);
        button2Animator.transform.parent.gameObject.SetActive(true);
        button3Animator.transform.parent.gameObject.SetActive(true);
        if (playerAttacking == true)
        {
            if (amountOfAttackSkills > 3)
            {
                button4Animator.transform.parent.gameObject.SetActive(true);
            }
        }
        else
        {
            if (amountOfDefenseSkills > 3)
            {
                button4Animator.transform.parent.gameObject.SetActive(true);
            }
        }

        button1Animator.SetTrigger("fadeIn");
        button2Animator.SetTrigger("fadeIn");
        button3Animator.SetTrigger("fadeIn");
        if (playerAttacking == true)
        {
            if (amountOfAttackSkills > 3)
            {
                button4Animator.SetTrigger("fadeIn");
            }
        }
        else
        {
            if (amountOfDefenseSkills > 3)
            {
                button4Animator.SetTrigger("fadeIn");
            }
        }

        yield return new WaitForSeconds(1f / skillsAnimationTimeModifier);

        actionButton1.GetComponent<Button>().interactable = true;
        actionButton2.GetComponent<Button>().interactable = true;
        actionButton3.GetComponent<Button>().interactable = true;
        actionButton4.GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Starts fadeInButtons and returns on the next frame without waiting for the fade.
    /// </summary>
    public IEnumerator fadeInButtonsEnemyHover()
    {
        StartCoroutine(fadeInButtons());
        yield return null;
    }

    private IEnumerator playerEndAttackTurn(int chosenSkill)
    {
        // Choosing a skill closes the enemy-skill tutorial if it is open.
        if(enemySkillTutorialController.tutorialActivated == true)
        {
            enemySkillTutorialController.endTutorial(false);
        }

        // The horrified or staggered die was used in this turn's throw, so its indicator is
        // removed.
        if(playerAttacking == true)
        {
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.horrified, true);
        }
        else
        {
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.staggered, true);
        }

        removeEnemyHoverDice();

        int playerDiceAmount = 0;
        int enemyDiceAmount = 0;

        // Only the current role's pools are resolved now; the other role's pending dice wait for
        // its turn.
        if (playerAttacking == true)
        {
            playerDiceAmount = playerAttackDiceAmount;
            enemyDiceAmount = enemyDefenseDiceAmount;
        }
        else
        {
            playerDiceAmount = playerDefenseDiceAmount;
            enemyDiceAmount = enemyAttackDiceAmount;
        }

        switch (chosenSkill)
        {
            case 1:
                StartCoroutine(fadeOutButtons(button2Animator, button3Animator, button4Animator, button1Animator));
                break;
            case 2:
                StartCoroutine(fadeOutButtons(button1Animator, button3Animator, button4Animator, button2Animator));
                break;
            case 3:
                StartCoroutine(fadeOutButtons(button2Animator, button1Animator, button4Animator, button3Animator));
                break;
            case 4:
                StartCoroutine(fadeOutButtons(button2Animator, button1Animator, button3Animator, button4Animator));
                break;
        }

        // Handle negative skill effects before new dice are added
        // Because negative values are negative, for loop goes in reverse i-- and not ++
        if (playerDiceAmount < 0)
        {
            // Removes dice from the end. Example with 2 dice and −2: i=2 destroys position 1, and
            // i=1 destroys position 2. Count does not change because the values stay in the list.
            for (int i = -playerDiceAmount; i > 0; i--)
            {
                if (i > 0)
                {
                    // Also subtract the values here
                    destroyDieAtPosition(true, playerThrownDice.Count + 1 - i);
                }
            }
        }

        if (enemyDiceAmount < 0)
        {
            for (int i = -enemyDiceAmount; i > 0; i--)
            {
                if (i > 0)
                {
                    // Also subtract the values here
                    destroyDieAtPosition(false, enemyThrownDice.Count + 1 - i);
                }
            }
        }

        // Defence skill 231 adds the player's missing health to the defence modifier. Example: max
        // 5 and health 3 add +2.
        if (defenceSkillActive(231))
        {
            int missingHealth = playerMaxHealth - playerStatistics.health;
            playerTempBonusDefenceVal += missingHealth;
        }

        // roll dice
        int newRolledDiceValue = 0;
        int newRolledDiceValueEnemy = 0;

        // New dice are thrown only when a side gains some. A negative player pool makes throwDice
        // loop zero times while the enemy still throws.
        if (playerDiceAmount > 0 || enemyDiceAmount > 0)
        {
            AudioManager.instance.PlaySingleUi(AudioManager.instance.diceShake);

            if (playerAttacking)
            {
                if (combatTutorialController.tutorialActivated == true)
                {
                    if (turnCounter == 3)
                    {
                        throwSpecificDice(true, true, playerAttackDiceAmount, 4);
                    }
                    else
                    {
                        throwSpecificDice(true, true, playerAttackDiceAmount, 3);
                    }
                }
                else
                {
                    throwDice(true, true, playerAttackDiceAmount);
                }
            }
            else
            {
                if (combatTutorialController.tutorialActivated == true)
                {
                    throwSpecificDice(true, false, playerDefenseDiceAmount, 5);
                }
                else
                {
                    throwDice(true, false, playerDefenseDiceAmount);
                }
            }
            if (playerAttacking)
            {
                if (combatTutorialController.tutorialActivated == true)
                {
                    if (turnCounter == 3)
                    {
                        throwSpecificDice(false, false, enemyDefenseDiceAmount, 5);
                    }
                    else
                    {
                        throwSpecificDice(false, false, enemyDefenseDiceAmount, 4);
                    }
                }
                else
                {
                    throwDice(false, false, enemyDefenseDiceAmount);
                }
            }
            else
            {
                if (combatTutorialController.tutorialActivated == true)
                {
                    throwSpecificDice(false, true, enemyAttackDiceAmount, 5);
                }
                else
                {
                    throwDice(false, true, enemyAttackDiceAmount);
                }
            }

            yield return new WaitForSeconds(2f * waitTimeModifier);

            AudioManager.instance.PlaySingleUi(AudioManager.instance.diceRoll);
        }

        if(combatTutorialController.tutorialActivated == true)
        {
            if (turnCounter == 3)
            {
                combatTutorialController.endTutorial(true);
            }
        }

        // adding the amount of new dice and preparing to show them
        for (int i = BASE_DICE_AMOUNT; i < playerThrownDice.Count; i++)
        {
            newRolledDiceValue += playerThrownDice[i];
        }
        for (int i = BASE_DICE_AMOUNT; i < enemyThrownDice.Count; i++)
        {
            newRolledDiceValueEnemy += enemyThrownDice[i];
        }
        

        playerSumValue += newRolledDiceValue;

        // Oath skill
        if (attackSkillActive(412))
        {
            if (enemyHealthValue != enemyMaxHealth)
            {
                playerTempBonusAttackVal += enemyMaxHealth - enemyHealthValue;
            }
        }

        // The stat bonus was already counted in playerAttackTurn, so only the skill-derived temp
        // value is added here. Example: temp 2 raises the sum by 2 and shows "2".
        if (playerAttacking == true)
        {
            playerBonusAttackVal = playerTempBonusAttackVal;
            if(playerBonusAttackVal != 0)
            {
                playerModifierValue.GetComponent<TextMeshProUGUI>().text = "" + playerBonusAttackVal;
            }
            else
            {
                playerModifierValue.GetComponent<TextMeshProUGUI>().text = "";
            }
            playerSumValue += playerBonusAttackVal;
        }
        else
        {
            playerBonusDefenceVal = playerTempBonusDefenceVal;
            if (playerBonusDefenceVal != 0)
            {
                playerModifierValue.GetComponent<TextMeshProUGUI>().text = "" + playerBonusDefenceVal;
            }
            else
            {
                playerModifierValue.GetComponent<TextMeshProUGUI>().text = "";
            }
            playerSumValue += playerBonusDefenceVal;
        }
        setModifierTexts();

        // The enemy side likewise adds its new dice and only its pending temp modifier for the
        // current role.
        enemySumValue += newRolledDiceValueEnemy;
        if (playerAttacking == false)
        {
            enemyBonusAttackVal = enemyTempBonusAttackVal;
            if (enemyBonusAttackVal != 0)
            {
                enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "" + enemyBonusAttackVal;
            }
            else
            {
                enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "";
            }
            enemySumValue += enemyBonusAttackVal;
        }
        else
        {
            enemyBonusDefenseVal = enemyTempBonusDefenseVal;
            if (enemyBonusDefenseVal != 0)
            {
                enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "" + enemyBonusDefenseVal;
            }
            else
            {
                enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "";
            }
            enemySumValue += enemyBonusDefenseVal;
        }

        setModifierTexts();
        // Lets the values be read, triggers their move into the sums, and then clears the labels.
        yield return new WaitForSeconds(1f * waitTimeModifier);
        playerModifierValueAnimator.SetTrigger("moveValue");
        enemyModifierValueAnimator.SetTrigger("moveValue");
        yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);

        playerModifierValue.GetComponent<TextMeshProUGUI>().text = "";
        enemyModifierValue.GetComponent<TextMeshProUGUI>().text = "";

        yield return new WaitForSeconds(0.25f / valuesAnimationTimeModifier);
        // if player is attacking
        if (playerAttacking == true)
        {
            playerBonusAttackVal = 0;
            enemyBonusDefenseVal = 0;
        }
        // player is defending
        else 
        {
            playerBonusDefenceVal = 0;
            enemyBonusAttackVal = 0;
        }

        playerSumText.text = playerSumValue + "";
        enemySumText.text = enemySumValue + "";

        // Preparation -- keep the first die for the next throw
        if (attackSkillActive(222))
        {
            // Stores the first die's value even if that die was destroyed, since destroyed values
            // stay in the list.
            preparationValue = playerThrownDice[0];
            preparationActive = true;
        }

        // Enemy skill: shroud of darkness - removes ones and twos from the player die
        if (enemySkillController.skillActive(EnemySkillLibrary.SHROUDOFDARKNESS))
        {
            // Every 1 and every 2 on the player's side is destroyed, and each one lowers the sum.
            if (playerThrownDice.Contains(1))
            {
                destroyDiceWithValue(true, 1);
            }
            if (playerThrownDice.Contains(2))
            {
                destroyDiceWithValue(true, 2);
            }

        }

        // Ritual/borrowed time - self damage on a thrown one
        if (attackSkillActive(422))
        {
            yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            // Only a thrown 1 triggers the self damage: 2 points under borrowed time, otherwise 1.
            // checkTick is false because this coroutine carries on to compareResults itself.
            if (playerThrownDice.Contains(1))
            {
                if (usedBorrowedTime)
                {
                    StartCoroutine(playerSelfDmg(2, false, false));
                }
                else
                {
                    StartCoroutine(playerSelfDmg(1, false, false));
                }
                yield return new WaitForSeconds(1.1f / valuesAnimationTimeModifier);
            }
        }
        
        // Infernal wrath -- attack die swapped with defence die
        if(attackSkillActive(132))
        {
            // Takes the values of the first entries. replaceSingleDieWithValue finds the first die
            // with that value, which is index 0. The 3.2 s wait covers both reroll animations and
            // their delayed sum updates.
            int firstPlayerDie = playerThrownDice[0];
            int firstEnemyDie = enemyThrownDice[0];

            replaceSingleDieWithValue(true, true, firstPlayerDie, firstEnemyDie);
            replaceSingleDieWithValue(false, false, firstEnemyDie, firstPlayerDie);
            yield return new WaitForSeconds(3.2f / valuesAnimationTimeModifier);
        }

        // Throw away defence lowest die
        if (attackSkillActive(432))
        {
            yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            // The enemy's lowest value is found among all list entries, including any destroyed
            // ones.
            destroyLowestDie(false);
            yield return new WaitForSeconds(1.1f / valuesAnimationTimeModifier);
        }

        // Spite -- reroll the highest enemy die
        if (attackSkillActive(332))
        {
            yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            AudioManager.instance.PlaySingleUi(AudioManager.instance.diceShake);
            // The enemy's highest die is rerolled once; the new value may be equal or higher.
            rerollOneDieWithValue(false, false, getHighestDie(false));
            yield return new WaitForSeconds(3.2f / valuesAnimationTimeModifier);
            AudioManager.instance.PlaySingleUi(AudioManager.instance.diceRoll);
        }

        // Copy the first die
        if (attackSkillActive(232))
        {
            yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            copyDie(true, true, playerThrownDice[0]);
            yield return new WaitForSeconds(3.2f / valuesAnimationTimeModifier);
            // The copied die's value is added here, after its animation, because copyDie does not
            // touch the sum.
            playerSumValue += playerThrownDice[playerThrownDice.Count - 1];
            playerSumText.text = "" + playerSumValue;
            yield return new WaitForSeconds(0.3f / valuesAnimationTimeModifier);
        }

        // Defence blessing -- reroll ones
        if(defenceSkillActive(111))
        {
            // Rerolls every 1 on both sides. Player dice use the defence colour and enemy dice the
            // attack colour, because this is a defence turn.
            if (playerThrownDice.Contains(1) || enemyThrownDice.Contains(1))
            {
                yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
                AudioManager.instance.PlaySingleUi(AudioManager.instance.diceShake);
                yield return null;
                rerollDiceWithValue(true, false, 1);
                rerollDiceWithValue(false, true, 1);
                yield return new WaitForSeconds(2.2f / valuesAnimationTimeModifier);
                AudioManager.instance.PlaySingleUi(AudioManager.instance.diceRoll);
                yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            }
        }

        // Lightning - this causes the highest thrown die to become a three
        if (defenceSkillActive(221))
        {
            yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            // The highest player value is replaced by 3 whatever it is, so dice 6 and 2 become 3
            // and 2, and dice 2 and 2 become 3 and 2.
            int valueToReplace = playerThrownDice.Max();
            replaceSingleDieWithValue(true, false, valueToReplace, 3);
            yield return new WaitForSeconds(3.8f / valuesAnimationTimeModifier);
        }

        // Blessing of the sisu - an enemy die with six value is rerolled - this helps the player as defence
        if (defenceSkillActive(321))
        {
            if (enemyThrownDice.Contains(6))
            {
                yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
                AudioManager.instance.PlaySingleUi(AudioManager.instance.diceShake);
                yield return null;
                rerollOneDieWithValue(false, true, 6);
                yield return new WaitForSeconds(2.2f / valuesAnimationTimeModifier);
                AudioManager.instance.PlaySingleUi(AudioManager.instance.diceRoll);
                yield return new WaitForSeconds(1f / valuesAnimationTimeModifier);
            }
        }

        // Ritual borrowed time
        if (defenceSkillActive(131))
        {
            // Starts borrowed time for this defence turn. dealDamage in this same exchange already
            // adds the extra point.
            activateBorrowedTime();
        }

        // Swap first player die with first enemy die
        if (defenceSkillActive(431))
        {
            // Same swap as the attack version, with the colours reversed for a defence turn.
            int firstPlayerDie = playerThrownDice[0];
            int firstEnemyDie = enemyThrownDice[0];

            replaceSingleDieWithValue(true, false, firstPlayerDie, firstEnemyDie);
            replaceSingleDieWithValue(false, true, firstEnemyDie, firstPlayerDie);
            yield return new WaitForSeconds(3.2f / valuesAnimationTimeModifier);
        }
        // Blessing of water -- reroll the lowest player die
        if (defenceSkillActive(331))
        {
            yield return new WaitForSeconds(0.8f / valuesAnimationTimeModifier);
            AudioManager.instance.PlaySingleUi(AudioManager.instance.diceShake);
            // Rerolls the first die holding the lowest player value; the result may be lower
            // still.
            rerollOneDieWithValue(true, false, getLowestDie(true));
            yield return new WaitForSeconds(3.2f / valuesAnimationTimeModifier);
            AudioManager.instance.PlaySingleUi(AudioManager.instance.diceRoll);
        }

        // LOGIC PROCEEDING
        if (!playerAttacking)
        {
            // Refreshes the enemy skill boxes only on defence turns.
            GetComponent<EnemySpecialHoverController>().updateEnemySkillBoxes(roundCounter, enemySkillController);
        }        

        // Highlights again on the final sums after all skill effects.
        if (playerAttacking)
        {
            highlightWinner(playerSumValue, enemySumValue);
        }
        else
        {
            highlightWinner(enemySumValue, playerSumValue);
        }
        
        yield return new WaitForSeconds(0.7f / valuesAnimationTimeModifier);

        // Tutorial
        if (combatTutorialController.tutorialActivated)
        {
            combatTutorialController.continueTutorial();
        }

        // compareResults also takes the attacker's sum first.
        if (playerAttacking)
        {
            StartCoroutine(compareResults(playerSumValue, enemySumValue));
        }
        else
        {
            StartCoroutine(compareResults(enemySumValue, playerSumValue));
        }
    }

    // Try to get what skills were chosen during current round
    private bool attackSkillActive(int id)
    {
        foreach (var skill in skillsAttList)
        {
            if (skill.name == SkillLibrary.Instance.getSkill(id).name)
            {
                if (skill.active == true)
                {
                    return true;
                }
            }
        }
        return false;
    }
    private bool defenceSkillActive(int id)
    {
        foreach (var skill in skillsDefList)
        {
            if (skill.name == SkillLibrary.Instance.getSkill(id).name)
            {
                if (skill.active == true)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Branches are tested in order and only the first match runs. Each ending path passes control
    /// on to checkTickDamage, directly or through a damage coroutine.
    /// </summary>
    private IEnumerator compareResults(int attack, int defense)
    {
        // Counter -- enemy takes damage on a successful block
        if (defense >= attack && defenceSkillActive(421))
        {
            StartCoroutine(enemyTakeDmg(DMG_CONST));
        }
        // Defensive stance -- block to self dmg with critfail
        else if (defense >= attack && attackSkillActive(122))
        {
            if(playerAttacking == true && enemySkillController.passiveSkillActive(EnemySkillLibrary.REGENERATE) && enemyHealthValue == 1 && regenerationUsed == false)
            {
                regenerationUsed = true;
                enemyHeal(1);
                yield return new WaitForSeconds(1f * waitTimeModifier);
            }
            if (usedBorrowedTime)
            {
                StartCoroutine(playerSelfDmg(2, true, false));
            } 
            else
            {
                StartCoroutine(playerSelfDmg(1, true, false));
            }
        }
        // If defence value is lower than attack (attacker is winner)
        else if (attack > defense)
        {
            // When an enemy hit lands, the burning hatred stack resets and each on-hit enemy skill
            // applies its status.
            if(playerAttacking == false && enemySkillController.passiveSkillActive(EnemySkillLibrary.BURNINGHATRED))
            {
                burningHatredModifier = 0;
            }

            if(playerAttacking == false && enemySkillController.skillActive(EnemySkillLibrary.PLUNDER))
            {
                playerStatistics.removeHunger(2);
            }

            if (playerAttacking == false && enemySkillController.skillActive(EnemySkillLibrary.DEVOURFLESH))
            {
                enemyHeal(1);
            }
            if(playerAttacking == false && enemySkillController.skillActive(EnemySkillLibrary.STAGGERINGSLAM))
            {
                staggeringSlamHit = true;
                combatIndicatorController.activateIndicator(CombatIndicatorController.staggered, true);
            }
            if (playerAttacking == false && enemySkillController.skillActive(EnemySkillLibrary.HORRIFYINGGRASP))
            {
                isHorrified = true;
                combatIndicatorController.activateIndicator(CombatIndicatorController.horrified, true);
            }
            // ENRAGE raises the enemy's attack at the start of the next defence turn (see
            // newRound).
            if (playerAttacking == true && enemySkillController.skillActive(EnemySkillLibrary.ENRAGE))
            {
                enrageActive = true;
            }

            // Deadly blow effect
            if (playerAttacking == true && attackSkillActive(322))
            {
                // Example: 9 against 6 is a margin of 3 and deals 2 damage; 8 against 6 deals 1.
                int winMargin = attack - defense;
                if (winMargin >= 3)
                {
                    dealDamage(DMG_CONST * 2);
                }
                else
                {
                    dealDamage(DMG_CONST);
                }
            }
            // Impaling horns skill
            else if (playerAttacking == false && enemySkillController.skillActive(EnemySkillLibrary.IMPALINGHORNS))
            {
                dealDamage(DMG_CONST * 2);
            }
            else
            {
                // In the tutorial the damage is surrounded by tutorial steps with waits.
                if (combatTutorialController.tutorialActivated == true)
                {
                    combatTutorialController.continueTutorial();
                    yield return new WaitForSeconds(0.5f * waitTimeModifier);
                }
                dealDamage(DMG_CONST);
                if (combatTutorialController.tutorialActivated == true)
                {
                    yield return new WaitForSeconds(2.1f * waitTimeModifier);
                    combatTutorialController.continueTutorial();
                }
            }          
        }
        // if defence value is higher or ties with attack (defender is winner)
        else if (defense >= attack)
        {
            // Block path: the defender wins ties. REGENERATE saves an enemy at 1 health once per
            // fight.
            if(playerAttacking == true && enemySkillController.passiveSkillActive(EnemySkillLibrary.REGENERATE) && enemyHealthValue == 1 && regenerationUsed == false)
            {
                regenerationUsed = true;
                enemyHeal(1);
                yield return new WaitForSeconds(1f * waitTimeModifier);
            }
            if (playerAttacking == true && enemySkillController.skillActive(EnemySkillLibrary.STAGGERINGHEX))
            {
                staggeringHexHit = true;
                combatIndicatorController.activateIndicator(CombatIndicatorController.staggered, true);
            }

            // removing active player effects if skills were used
            if (playerAttacking == false && defenceSkillActive(211))
            {
                // Defence skill 211 raises the attack bonus. Defence cleanup leaves that bonus
                // alone, so the +2 lands on the next attack throw.
                playerBonusAttackVal += 2;
            }
            // Defence skill 121 clears every player status and its indicator on a successful
            // block.
            if (playerAttacking == false && defenceSkillActive(121))
            {
                playerBleeding = false;
                staggeringSlamHit = false;
                staggeringHexHit = false;
                isHorrified = false;
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.bleed, true);
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.pestilence, true);
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.staggered, true);
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.vulnerable, true);
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.horrified, true);
            }

            // Enemy blocking successfully skill
            if(playerAttacking == true && enemySkillController.skillActive(EnemySkillLibrary.ACCULUMATIONOFFLESH))
            {
                enemyHeal(1);
            }

            if(playerAttacking == false && enemySkillController.passiveSkillActive(EnemySkillLibrary.BURNINGHATRED))
            {
                burningHatredModifier++;
            }

            // The block animation and the tick check run side by side, so the tick may start
            // before the block animation ends.
            StartCoroutine(damageAnimations(BLOCK));
            StartCoroutine(checkTickDamage());
        }
        yield return null;
    }

    // damage over time effects
    private IEnumerator checkTickDamage()
    {
        // UNBEARABLEHEAT hurts the player after a player attack wins; it deals 2 under borrowed
        // time or curse. playerSelfDmg is called with checkTick false, so this check is not
        // entered again.
        if(playerAttacking == true && enemySkillController.skillActive(EnemySkillLibrary.UNBEARABLEHEAT) && playerSumValue > enemySumValue)
        {
            yield return new WaitForSeconds(0.5f);
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.bleed, true);
            if (usedBorrowedTime || curseOfAgony)
            {
                StartCoroutine(playerSelfDmg(2));
            }
            else
            {
                StartCoroutine(playerSelfDmg());
            }
            playerHealthText.text = "" + playerStatistics.health;
        }

        if (playerAttacking == true)
        {
            // Enemy bleed ticks on attack turns once two turns have passed since the bite. It
            // removes one health without the heart-existence guard used in enemyTakeDmg.
            if (enemyBleeding && turnCounter >= turnUsedFeralBite + feralBiteTurnMod)
            {
                enemyBleeding = false;
                usedFeralBiteSkill = false;
                yield return new WaitForSeconds(0.5f);
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.bleed, false);
                if(enemySkillController.passiveSkillActive(EnemySkillLibrary.DECAYINGFLESH))
                {
                    // DECAYINGFLESH lowers the enemy's defence stat, which cleanUpTurn uses when
                    // it rebuilds the enemy defence bonus.
                    enemyDefenseStat--;
                }
                StartCoroutine(damageAnimations(ENEMY_BLEED));
                enemyHealthValue -= DMG_CONST;
                removeHealth(false);
                enemyHealthText.text = "" + enemyHealthValue;
            }
        }
        else if (playerAttacking == false && playerBleeding && turnCounter >= turnPlayerBleedStarted + playerBleedTurnMod)
        {
            playerBleeding = false;
            usedPlayerBleedSkill = false;
            yield return new WaitForSeconds(0.5f);
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.bleed, true);
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.pestilence, true);
            StartCoroutine(playerSelfDmg(1, false, true));
            playerHealthText.text = "" + playerStatistics.health;
        }

        // Recheck enemy hp
        if (enemyHealthValue <= 0)
        {
            StartCoroutine(endCombatVictory());
        }
        else
        {
            endRound();
        }
    }

    /// <summary>
    /// Applies on-hit statuses before the damage coroutine starts. Enemy hits can gain extra
    /// points: one while bleeding under TORMENTINGHEX, and one from borrowed time or a curse.
    /// Example: base 1, bleeding with the hex, under borrowed time → 3.
    /// </summary>
    private void dealDamage(int damage)
    {
        if (playerAttacking)
        {
            if (attackSkillActive(312) && !usedFeralBiteSkill)
            {
                activateFeralBite();
            }
            StartCoroutine(enemyTakeDmg(damage));
        }
        else
        {
            if (enemySkillController.skillActive(EnemySkillLibrary.SHARPCLAWS) || enemySkillController.skillActive(EnemySkillLibrary.PESTILENCE))
            {
                // Bleed is applied only when none is running; usedPlayerBleedSkill stays set until
                // the tick ends it.
                if (!usedPlayerBleedSkill)
                {
                    activatePlayerBleed(enemySkillController.skillActive(EnemySkillLibrary.PESTILENCE));
                }
            }
            if (enemySkillController.skillActive(EnemySkillLibrary.TORMENTINGHEX) && playerBleeding)
            {
                damage++;
            }
            if (enemySkillController.skillActive(EnemySkillLibrary.CURSEOFAGONY) && !usedBorrowedTime)
            {
                activateCurseOfAgony();
            }
            if (usedBorrowedTime)
            {
                StartCoroutine(playerTakeDmg(damage + 1));
            }
            else if (curseOfAgony && turnUsedCurseOfAgony != turnCounter)
            {
                StartCoroutine(playerTakeDmg(damage + 1));
            }
            else
            {
                StartCoroutine(playerTakeDmg(damage));
            }
        }
    }

    private IEnumerator damageAnimations(int animationType)
    {
        // Shows the hit indicator for the clip and hides it at the end. Callers that yield on this
        // coroutine resume after about one second.
        hitIndicator.SetActive(true);
        switch (animationType)
        {
            case 1:
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_5");
                AudioManager.instance.PlaySingle(AudioManager.instance.combatSisuAttack);
                playerImageAnimator.SetTrigger("attack");
                enemyImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 2:
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_5");
                // Chooses the enemy's attack sound by enemy id. Ids not listed use the wolf sound.
                if (enemyId == 1)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatNakkiAttack);
                }
                else if (enemyId == 3)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatEarthFolkAttack);
                }

                else if (enemyId == 4 || enemyId == 5 || enemyId == 8 || enemyId == 14)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatHiisiAttack);
                }
                else if (enemyId == 6)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatIkuTursoAttack);
                }
                else if (enemyId == 7)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.darkWolfAttack);
                }
                else if (enemyId == 12)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.elkAttack);
                }
                else if (enemyId == 11 || enemyId == 10 || enemyId == 13)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatBearAttack);
                }
                else if (enemyId == 9)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatWarriorAttack);
                }
                else if (enemyId == 19)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatFlameheartAttack);
                }
                else if (enemyId == 20)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatLouhiAttack);
                }
                else if (enemyId == 15 || enemyId == 16 || enemyId == 17 || enemyId == 18)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.netherFolkAttack);
                }
                else
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatWolfAttack);
                }

                enemyImageAnimator.SetTrigger("attack");
                playerImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 3:
                // block animation

                if (playerAttacking == true)
                {
                    playerImageAnimator.SetTrigger("attack");
                    enemyImageAnimator.SetTrigger("block");
                    animationStarted = true;
                    hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_13");
                }
                else
                {
                    playerImageAnimator.SetTrigger("block");
                    enemyImageAnimator.SetTrigger("attack");
                    animationStarted = true;
                    hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_1");
                }

                AudioManager.instance.PlaySingle(AudioManager.instance.miss);
                // The block wait is not scaled by waitTimeModifier, unlike the other cases.
                yield return new WaitForSeconds(1f);
                animationStarted = false;
                break;
            case 4:
                // counter animation

                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_12");
                playerImageAnimator.SetTrigger("attack");
                AudioManager.instance.PlaySingle(AudioManager.instance.combatSisuAttack);
                enemyImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 5:
                // BLEED
                AudioManager.instance.PlaySingle(AudioManager.instance.bleed);
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_4");
                enemyImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 6:
                // PLAYER BLEED
                AudioManager.instance.PlaySingle(AudioManager.instance.bleed);
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_4");
                playerImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 7:
                // PLAYER HP GAIN
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_10");
                playerImageAnimator.SetTrigger("heal");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 8:
                // SELF DAMAGE TAKEN -- somewhat similar to BLEED
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_15");
                playerImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 9:
                // PLAYER POISON
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_14");
                playerImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
            case 10:
                // ENEMY PLUNDER TAKEN
                if (enemyId == 3)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.combatEarthFolkAttack);
                }
                hitIndicator.GetComponentInChildren<Image>().sprite = turnIndicatorAtlas.Single(s => s.name == "combat_indicators_01_16");
                enemyImageAnimator.SetTrigger("attack");
                playerImageAnimator.SetTrigger("takeDmg");
                animationStarted = true;
                yield return new WaitForSeconds(1f * waitTimeModifier);
                animationStarted = false;
                break;
        }
        hitIndicator.SetActive(false);
    }

    // individual methods for player and enemy - update sums during skill usage
    private IEnumerator enemyTakeDmg(int damage)
    {
        // Each hit lowers the defence stat of a DECAYINGFLESH enemy.
        if(enemySkillController.passiveSkillActive(EnemySkillLibrary.DECAYINGFLESH))
        {
            enemyDefenseStat--;
        }
        // The counter animation is used when defence skill 421 caused this damage.
        if (defenceSkillActive(421))
        {
            yield return StartCoroutine(damageAnimations(COUNTER));
        }
        else
        {
            yield return StartCoroutine(damageAnimations(PLAYER));
        }
        
        // A point is removed only while a heart named after the current health exists, so health
        // stops at 0. Example: health 1 and damage 2 end at 0.
        for (int i = 0; i < damage; i++)
        {
            if (GameObject.Find("enemyHP" + enemyHealthValue) != null)
            {
                
                enemyHealthValue -= DMG_CONST;
                removeHealth(false);
            }
        }

        if (enemyHealthValue <= 0)
        {
            StartCoroutine(endCombatVictory());
        }
        else
        {
            StartCoroutine(checkTickDamage());
        }
    }
    /// <summary>
    /// Subtracts the enemy's maximum health without the heart guard, so a damaged enemy ends below
    /// 0.
    /// </summary>
    private IEnumerator DEBUG_KillEnemy()
    {
        for (int i = 0; i < enemyMaxHealth; i++)
        {

            enemyHealthValue -= DMG_CONST;
            removeHealth(false);
        }

        if (enemyHealthValue <= 0)
        {
            StartCoroutine(endCombatVictory());
        }
        yield return null;
    }
    private IEnumerator playerTakeDmg(int damage)
    {
        // Plunder hits use their own animation; other enemy hits use the normal one.
        if(playerAttacking == false && enemySkillController.skillActive(EnemySkillLibrary.PLUNDER))
        {
            yield return StartCoroutine(damageAnimations(PLUNDER));
        }
        else
        {
            yield return StartCoroutine(damageAnimations(ENEMY));
        }
        

        // Same heart guard as enemy damage, so player health stops at 0.
        for (int i = 0; i < damage; i++)
        {
            if (GameObject.Find("playerCombatHP" + playerStatistics.health) != null)
            {
                playerStatistics.removeHealth(DMG_CONST);
                removeHealth();
            }
        }

        // Ahti's blessing fires once, when health falls to 2 or less: it heals 2 points capped at
        // MAX_HEALTH and then clears itself. Example: health 1 becomes 3.
        if (ahtiBlessing)
        {
            if (playerStatistics.health <= ahtiBlessingHealth)
            {
                yield return new WaitForSeconds(1f);

                // heal player for certain amount of health points (points defined in ahtiBlessingHealth variable)
                for (int i = 0; i < ahtiBlessingHealth; i++)
                {
                    StartCoroutine(damageAnimations(PLAYER_HEAL));
                    if (playerStatistics.health < PlayerStatistics.MAX_HEALTH)
                    {
                        playerStatistics.addHealth(1);
                        addHealth();
                    }
                }
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.ahtiBlessing, true);
                ahtiBlessing = false;
                yield return new WaitForSeconds(1f);
            }
        }

        // Death ends the fight; otherwise the exchange continues to the tick check.
        if (playerStatistics.dead)
        {
            StartCoroutine(endCombatLoss());
        }
        else
        {
            StartCoroutine(checkTickDamage());
        }
    }

    /// <summary>
    /// Heals point by point after the heal animation, stopping at MAX_HEALTH.
    /// </summary>
    private IEnumerator playerHeal(int healAmount)
    {
        yield return StartCoroutine(damageAnimations(PLAYER_HEAL));

        for (int i = 0; i < healAmount; i++)
        {
            if (playerStatistics.health < PlayerStatistics.MAX_HEALTH)
            {
                playerStatistics.addHealth(1);
                addHealth();
            }
        }
    }

    /// <summary>
    /// Heals point by point up to the enemy's starting health and relights one heart for each
    /// point.
    /// </summary>
    private void enemyHeal(int healAmount)
    {
        for (int i = 0; i < healAmount; i++)
        {
            if (enemyHealthValue < enemy.health)
            {
                enemyHealthValue += 1;
                addHealth(false);
            }
        }
    }

    /// <summary>
    /// The pestilence flag takes precedence over isBleed and is used up here. checkTick decides
    /// whether this coroutine continues the exchange or leaves that to its caller.
    /// </summary>
    private IEnumerator playerSelfDmg(int damage = 1, bool checkTick = false, bool isBleed = true)
    {
        // if skill was pestilence
        if (pestilenceActivated == true)
        {
            yield return StartCoroutine(damageAnimations(PLAYER_POISON));
            pestilenceActivated = false;
        }
        else if(isBleed == true)
        {
            yield return StartCoroutine(damageAnimations(PLAYER_BLEED));
        }
        else
        {
            yield return StartCoroutine(damageAnimations(SELF_DAMAGE));
        }

        for (int i = 0; i < damage; i++)
        {
            if (GameObject.Find("playerCombatHP" + playerStatistics.health) != null)
            {
                playerStatistics.removeHealth(DMG_CONST);
                removeHealth();
            }
        }

        if (ahtiBlessing)
        {
            if (playerStatistics.health <= ahtiBlessingHealth)
            {
                yield return new WaitForSeconds(1f);

                // heal player for certain amount of health points (points defined in ahtiBlessingHealth variable)
                for (int i = 0; i < ahtiBlessingHealth; i++)
                {
                    StartCoroutine(damageAnimations(PLAYER_HEAL));
                    if (playerStatistics.health < PlayerStatistics.MAX_HEALTH)
                    {
                        playerStatistics.addHealth(1);
                        addHealth();
                    }
                }
                combatIndicatorController.deactivateIndicator(CombatIndicatorController.ahtiBlessing, true);
                ahtiBlessing = false;
                yield return new WaitForSeconds(1f);
            }
        }

        if (playerStatistics.dead)
        {
            StartCoroutine(endCombatLoss());
        }
        else if (checkTick)
        {
            StartCoroutine(checkTickDamage());
        }
    }

    private void endRound()
    {
        // Borrowed time and curse end at the end of a defence turn other than the one they started
        // on. For example, set on turn 2, they last through turn 3 and are cleared after turn 4.
        if(usedBorrowedTime && !playerAttacking && turnUsedBorrowedTime != turnCounter)
        {
            usedBorrowedTime = false;
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.vulnerable, true);
        }
        if (curseOfAgony && !playerAttacking && turnUsedCurseOfAgony != turnCounter)
        {
            curseOfAgony = false;
            combatIndicatorController.deactivateIndicator(CombatIndicatorController.vulnerable, true);
        }

        // After a kill, cleanup is left to the victory path.
        if (enemyHealthValue > 0)
        {
            cleanUpTurn();
        }
    }

    /// <summary>
    /// Destroys dice by name for positions 0 to Count, then every ghost die of both sides found by
    /// tag.
    /// </summary>
    void cleanDice() {
        for (int i = 0; i <= playerThrownDice.Count; i++)
        {
            GameObject playerDieObject =  GameObject.Find("playerDie" + i);
            Destroy(playerDieObject);

        }
        for (int i = 0; i <= enemyThrownDice.Count; i++)
        {
            GameObject enemyDieObject = GameObject.Find("enemyDie" + i);
            Destroy(enemyDieObject);
        }

        GameObject[] hoverDiceObjects = GameObject.FindGameObjectsWithTag("hoverDie");
        GameObject[] hoverDiceObjects2 = GameObject.FindGameObjectsWithTag("hoverDie2");

        for (int i = 0; i < hoverDiceObjects.Length; i++)
        {
            Destroy(hoverDiceObjects[i]);
        }
        for (int i = 0; i < hoverDiceObjects2.Length; i++)
        {
            Destroy(hoverDiceObjects2[i]);
        }
    }

    /// <summary>
    /// The objects must be destroyed before the lists are cleared, because the names are built from
    /// the counts.
    /// </summary>
    private void cleanUpDiceAfterTurn()
    {
        cleanDice();
        playerThrownDice.Clear();
        enemyThrownDice.Clear();
    }

    /// <summary>
    /// Resets only the role that just ended. Values pending for the next role, such as defence dice
    /// gained on an attack turn, are kept.
    /// </summary>
    private void cleanUpTurn()
    {
        cleanUpDiceAfterTurn();

        playerSumValue = 0;
        thrownDie1Value = 0;
        thrownDie2Value = 0;

        if (playerAttacking)
        {
            playerAttackDiceAmount = 0;
            playerTempBonusAttackVal = 0;
            // The bonus is restored to stat plus static bonus, ready for newRound to add that
            // role's pending temp value.
            playerBonusAttackVal = playerStatistics.bonusAttack + staticAttackBonusPlayer;
            // Needs at least three skills in each list; the fourth flag is cleared only when one
            // exists.
            skillsAttList[0].active = false;
            skillsAttList[1].active = false;
            skillsAttList[2].active = false;
            if (skillsAttList.Count > 3)
            {
                skillsAttList[3].active = false;
            }
            enemyDefenseDiceAmount = 0;
            enemyTempBonusDefenseVal = 0;
            enemyBonusDefenseVal = enemyDefenseStat + enemy.staticDefenseBonus;
        }
        else
        {
            playerDefenseDiceAmount = 0;
            playerTempBonusDefenceVal = 0;
            playerBonusDefenceVal = playerStatistics.bonusDefense + staticDefenseBonusPlayer;
            skillsDefList[0].active = false;
            skillsDefList[1].active = false;
            skillsDefList[2].active = false;
            if (skillsDefList.Count > 3)
            {
                skillsDefList[3].active = false;
            }
            enemyAttackDiceAmount = 0;
            enemyTempBonusAttackVal = 0;
            enemyBonusAttackVal = enemyAttackStat + enemy.staticAttackBonus;
        }

        playerSumValue = 0;
        enemySumValue = 0;
        hasChosenSkill = false;
        // Swapping roles here is what alternates attack and defence turns.
        playerAttacking = !playerAttacking;
        combatPaused = false;

        playerSumHighlight.GetComponent<Animator>().SetBool("Animate", false);
        enemySumHighlight.GetComponent<Animator>().SetBool("Animate", false);

        // Enemy skills chosen for this turn end before the next turn's selection.
        enemySkillController.deactivateSkills();

        StartCoroutine(newRound());
    }

    /// <summary>
    /// Plays the death and the win sounds, waits, fades, runs the per-enemy quest handling, then
    /// restores map interaction and cleans up.
    /// </summary>
    public IEnumerator endCombatVictory()
    {
        enemyImageAnimator.SetTrigger("death");

        if(AudioManager.instance != null)
        {
            AudioManager.instance.musicSource.Stop();
            AudioManager.instance.PlaySingle(AudioManager.instance.bleed);
            AudioManager.instance.PlaySingleUi(AudioManager.instance.winBattle);
        }

        gameController.GetComponent<GameController>().victoryPopup();

        yield return new WaitForSeconds(combatVictoryWait);

        FadeTransitionController fadeTransitionController = GameObject.Find("FadeTransitionController").GetComponent<FadeTransitionController>();

        // Starts the fade with combatVictoryWait as its hold time, and waits that long again
        // before continuing.
        StartCoroutine(fadeTransitionController.fadeInAndOut(FadeTransitionController.FADE_FAST, FadeTransitionController.FADE_FAST, combatVictoryWait));
        yield return new WaitForSeconds(combatVictoryWait);


        // Id 1 means this is the right way to win the battle according to quests
        // Pitkakoipi
        if (enemyId == 1)
        {
            AudioManager.instance.PlaySingleUi(AudioManager.instance.questComplete);

            if (gameController.GetComponent<GameController>().isDemo)
            {
                gameController.GetComponent<GameController>().gameFinished();
            }
            else
            {
                gameController.GetComponent<GameController>().questFinishWithPanel(false);
            }
        }

        // Sudden gust of wind
        else if (enemyId == 4)
        {
            // Play world music here
            AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
            AudioManager.instance.playAmbients = true;
        }

        // 6 Grinding earth giant
        else if (enemyId == 6)
        {
            AudioManager.instance.PlaySingleUi(AudioManager.instance.questComplete);
            gameController.GetComponent<GameController>().questFinishWithPanel(false);
        }

        // 11 Anomalous bear
        else if (enemyId == 11)
        {
            AudioManager.instance.PlaySingleUi(AudioManager.instance.questComplete);

            gameController.GetComponent<GameController>().questFinishWithPanel(false);

        }

        // 12 Hervannan hirvi
        else if (enemyId == 12)
        {
            AudioManager.instance.PlaySingleUi(AudioManager.instance.questComplete);
            gameController.GetComponent<GameController>().questFinishWithPanel(false);

        }
        else if (enemyId == 2 && PlayerPrefs.GetInt("combatTutorialFinished") == 0)
        {
            TutorialController.instance.hungerTutorialObj.SetActive(true);
            gameController.GetComponent<GameController>().canInteractWithMap = false;
            PlayerPrefs.SetInt("combatTutorialFinished", 1);
            combatTutorialController.endTutorial(true);
            settingsScript.quickCombatToggle.transform.parent.GetComponent<Button>().interactable = true;

            AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
            AudioManager.instance.playAmbients = true;
        }
        else if(PlayerPrefs.GetInt("enemykillTutorialFinished") == 0 && PlayerPrefs.GetInt("combatTutorialFinished") == 1)
        {
            PlayerPrefs.SetInt("enemykillTutorialFinished", 1);
            AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
            AudioManager.instance.playAmbients = true;
        }
        else
        {
            AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
            AudioManager.instance.playAmbients = true;
        }

        // Puts off the next ambient sound by soundRate after the music change.
        AudioManager.instance.nextSound = Time.time + AudioManager.instance.soundRate;
        gameController.GetComponent<GameController>().canInteractWithMap = true;
        cleanUpCombat();
    }

    /// <summary>
    /// The view stays up because cleanUpCombat hides it only when the player is alive.
    /// </summary>
    public IEnumerator endCombatLoss()
    {
        yield return new WaitForSeconds(0.2f / waitTimeModifier);
        playerImageAnimator.SetTrigger("death");

        cleanUpCombat();
    }

    /// <summary>
    /// Resets every per-fight value, removes the hearts and skill buttons, clears the indicators,
    /// and then starts any follow-up encounter for the defeated enemy.
    /// </summary>
    public void cleanUpCombat()
    {
        // set all combat variables to initial state
        cleanUpDiceAfterTurn();

        turnCounter = 0;
        roundCounter = 0;
        playerAttacking = true;
        playerSumValue = 0;
        // Needs at least three skills in each list, as in cleanUpTurn.
        skillsAttList[0].active = false;
        skillsAttList[1].active = false;
        skillsAttList[2].active = false;
        if (skillsAttList.Count > 3)
        {
            skillsAttList[3].active = false;
        }
        skillsDefList[0].active = false;
        skillsDefList[1].active = false;
        skillsDefList[2].active = false;
        if (skillsDefList.Count > 3)
        {
            skillsDefList[3].active = false;
        }

        playerBleeding = false;
        turnPlayerBleedStarted = 0;
        usedPlayerBleedSkill = false;
        usedBorrowedTime = false;
        turnUsedBorrowedTime = 0;
        curseOfAgony = false;
        turnUsedCurseOfAgony = 0;
        enemyBleeding = false;
        usedFeralBiteSkill = false;
        turnUsedFeralBite = 0;
        pestilenceActivated = false;

        enemySkillController.deactivatePassiveSkills();
        gameObject.GetComponent<EnemySpecialHoverController>().removeAllEnemySkillBoxes();

        hasChosenSkill = false;
        playerAttackDiceAmount = 0;
        playerDefenseDiceAmount = 0;
        enemySumValue = 0;
        combatPaused = false;
        playerBonusAttackVal = 0;
        playerBonusDefenceVal = 0;
        playerTempBonusAttackVal = 0;
        playerTempBonusDefenceVal = 0;
        enemyBonusDefenseVal = 0;
        enemyBonusAttackVal = 0; 
        staticAttackBonusPlayer = 0;
        staticDefenseBonusPlayer = 0;

        // Destroys hearts by name from 1 to the maximum, so every heart must still exist.
        destroyHearts(playerMaxHealth, true);
        destroyHearts(enemyMaxHealth, false);
        
        topTurnIndicator.GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_7");
        playerSumHighlight.SetActive(false);
        enemySumHighlight.SetActive(false);

        actionButton1.SetActive(false);
        actionButton2.SetActive(false);
        actionButton3.SetActive(false);
        if (actionButton4 != null)
        {
            actionButton4.SetActive(false);
        }

        skillOnCoolDown = false;

        // The buttons are nulled first and then destroyed by name under attackHolder; setupCombat
        // creates new ones for the next fight.
        actionButton1 = null;
        actionButton2 = null;
        actionButton3 = null;
        actionButton4 = null;
        destroySkillButtons();

        // remove visible effects
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.bleed, true);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.pestilence, true);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.staggered, true);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.vulnerable, true);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.horrified, true);

        combatIndicatorController.deactivateIndicator(CombatIndicatorController.ahtiBlessing, true);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.nyyrikkiBlessing, true);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.tapioBlessing, true);

        combatIndicatorController.deactivateIndicator(CombatIndicatorController.bleed, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.stoneSkin, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.woundedRage, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.decayingFlesh, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.bloodthirst, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.burninghatred, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.madeofStone, false);
        combatIndicatorController.deactivateIndicator(CombatIndicatorController.regeneration, false);
        // Resetting player defaults
        playerStatistics.bonusAttack = PlayerStatistics.BASE_BONUS_ATT;
        playerStatistics.bonusDefense = PlayerStatistics.BASE_BONUS_DEF;

        if (!playerStatistics.dead)
        {
            combatView.SetActive(false);
            gameController.GetComponent<GameController>().canInteractWithMap = true;
        }
        attackPanel.SetActive(true);

        // Hiisi boy
        if (enemy.id == EnemyLibrary.Instance.getHiisiBoss().id && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(130);
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
        }

        // Goblin
        if (enemy.id == EnemyLibrary.Instance.getNetherfolkStackEnemy().id || enemy.id == EnemyLibrary.Instance.getNetherfolkTwoEnemy().id)
        {
            if (tonttuGivesHintAfterCombat && enemyHealthValue <= 0)
            {
                if (playerStatistics.questId == 7)
                {
                    GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(490);
                    tonttuGivesHintAfterCombat = false;
                    gameController.GetComponent<GameController>().canInteractWithMap = false;
                    gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
                }

            }
        }

        // Dodge the bear
        if (enemy.id == EnemyLibrary.Instance.getCirclingBear().id && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(330);
            GameObject.Find("EncounterController").GetComponent<EncounterButtonHandler>().hiisiBoySaved = true;
            gameController.GetComponent<GameController>().canInteractWithMap = false;
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
        }

        // Flameheart
        if (enemy.id == EnemyLibrary.Instance.getFieryHiisiEnemy().id && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(590);
            gameController.GetComponent<GameController>().canInteractWithMap = false;
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
        }

        // Nybble blackfoot
        if (enemy.id == EnemyLibrary.Instance.getNetherfolkStackEnemy().id && launchCollectNetherGround && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(540);
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
            gameController.GetComponent<GameController>().canInteractWithMap = false;
        }

        // Boss 2
        if (enemy.id == EnemyLibrary.Instance.getNetherfolkStackEnemy().id && launchLouhiFightEncounter && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(630);
            gameController.GetComponent<GameController>().canInteractWithMap = false;
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
            launchLouhiFightEncounter = false;
        }

        // Hiisikuningas
        if (enemy.id == EnemyLibrary.Instance.getHiisiKing().id && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(680);
            gameController.GetComponent<GameController>().canInteractWithMap = false;
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
        }

        // Boss 2 killed when player has encounter's key in inventory
        if (enemy.id == EnemyLibrary.Instance.getLouhiBoss().id && launchLouhiIsDeadEncounter && enemyHealthValue <= 0)
        {
            GameObject.Find("EncounterController").GetComponent<EncounterController>().startEncounter(640);
            gameController.GetComponent<GameController>().canInteractWithMap = false;
            launchLouhiIsDeadEncounter = false;
            gameController.GetComponent<GameController>().skillButtonObject.GetComponent<Button>().interactable = false;
        }

        launchCollectNetherGround = false;

        hudStatsController.deactivateIndicator(HudStatsController.wet);
        hudStatsController.deactivateIndicator(HudStatsController.poison);
        hudStatsController.deactivateIndicator(HudStatsController.tapioBless);
        gameController.GetComponent<GameController>().updateFoodIcons();
        gameController.GetComponent<GameController>().initializeHealthIcons();
    }

    /// <summary>
    /// Fires each animation trigger once, including the button fade-ins and the enemy hit.
    /// </summary>
    public void activateAllAnimations()
    {
        playerModifierValueAnimator.SetTrigger("moveValue");
        enemyModifierValueAnimator.SetTrigger("moveValue");
        turnIndicatorAnimator.SetTrigger("moveIndicator");

        actionButton1.SetActive(true);
        actionButton2.SetActive(true);
        actionButton3.SetActive(true);

        button1Animator.SetTrigger("fadeIn");
        button2Animator.SetTrigger("fadeIn");
        button3Animator.SetTrigger("fadeIn");

        enemyImageAnimator.SetTrigger("takeDmg");
    }

    /// <summary>
    /// Spacing is 20.45625% of screen width per button, starting 20.3% left of the holder. Even
    /// counts shift a further 10.4% left. With 3 buttons: −20.3%, about +0.2%, about +20.6%. With
    /// 4: about −30.7% to +30.7%.
    /// </summary>
    private void setButtonPositions(int amountOfSskills, GameObject button, int i)
    {
        Vector3 pos = attackHolder.transform.position;

        // buttons in even number
        if (amountOfSskills % 2 == 0)
        {
            pos = new Vector3(pos.x + (i * (Screen.width * 0.2045625f)) - (Screen.width * 0.203f) - (Screen.width * 0.104f), pos.y + (Screen.height * 0.143f));
        }
        // odd
        else
        {
            pos = new Vector3(pos.x + (i * (Screen.width * 0.2045625f)) - (Screen.width * 0.203f), pos.y + (Screen.height * 0.143f));
        }

        button.transform.position = pos;
    }

    void initializeSkillButtons()
    {
        // Creates four buttons named skill1 to skill4, all inactive. destroySkillButtons finds
        // them by these names.
        for (int i = 0; i <= 3; i++)
        {
            GameObject button = Instantiate(skillPrefab);
            button.transform.SetParent(attackHolder.transform, false);
            button.name = "skill" + (i + 1);

            switch (i + 1)
            {
                case 1:
                    actionButton1 = button;
                    button1Animator = actionButton1.GetComponent<Animator>();
                    button1Animator.speed = skillsAnimationTimeModifier;
                    actionButton1.SetActive(false);
                    break;
                case 2:
                    actionButton2 = button;
                    button2Animator = actionButton2.GetComponent<Animator>();
                    button2Animator.speed = skillsAnimationTimeModifier;
                    actionButton2.SetActive(false);
                    break;
                case 3:
                    actionButton3 = button;
                    button3Animator = actionButton3.GetComponent<Animator>();
                    button3Animator.speed = skillsAnimationTimeModifier;
                    actionButton3.SetActive(false);
                    break;
                case 4:
                    actionButton4 = button;
                    button4Animator = actionButton4.GetComponent<Animator>();
                    button4Animator.speed = skillsAnimationTimeModifier;
                    actionButton4.SetActive(false);
                    break;
            }
        }
    }

    void destroySkillButtons()
    {
        for (int i = 0; i <= 3; i++)
        {
            // Transform.Find searches direct children, including inactive ones, so hidden buttons
            // are also destroyed.
            Transform button = attackHolder.transform.Find("skill" + (i + 1));

            if(button != null)
            {
                Destroy(button.gameObject);
            }
        }
    }

    private void setHealthIcons(int health, bool isPlayer)
    {

        // Names count down from the given health, and the x offset grows as i falls. Player hearts
        // spread right from the holder; enemy hearts spread left from 98% of screen width.
        for (int i = health; i > 0; i--)
        {
            GameObject healthIcon = Instantiate(healthIconPrefab);
            healthIcon.transform.SetParent(hpHolder.transform, false);
            Vector3 pos = healthIcon.transform.position;

            if (isPlayer)
            {
                healthIcon.name = "playerCombatHP" + i;
                pos = new Vector3(pos.x + (health * (Screen.width * 0.035f)) - (i * (Screen.width * 0.035f)), pos.y);
                playerHealthIcons.Add(healthIcon);
            }
            else
            {
                healthIcon.name = "enemyHP" + i;
                pos = new Vector3(Screen.width * 0.98f - (health * (Screen.width * 0.035f)) + (i * (Screen.width * 0.035f)), pos.y);
                enemyHealthIcons.Add(healthIcon);
            }
            healthIcon.transform.position = pos;
        }
    }

    /// <summary>
    /// Relights at most one heart per call, so callers call once for each point healed.
    /// </summary>
    public void addHealth(bool player = true)
    {
        StartCoroutine(addHealthCoroutine(player));
    }

    private IEnumerator addHealthCoroutine(bool player)
    {
        if (player == true)
        {
            // Relights the list entry at index health−1 if its fill (child 0) is off, with a 0.36
            // s glow first.
            for (int i = 0; i <= playerMaxHealth; i++)
            {
                if (i == playerStatistics.health)
                {
                    if (playerHealthIcons[i-1].transform.GetChild(0).gameObject.activeInHierarchy == false)
                    {
                        playerHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                        yield return new WaitForSeconds(0.36f);
                        playerHealthIcons[i-1].transform.GetChild(0).gameObject.SetActive(true);
                        playerHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
                    }
                }
            }
        }
        else
        {
            for (int i = 0; i <= enemyMaxHealth; i++)
            {
                if (i == enemyHealthValue)
                {
                    if (enemyHealthIcons[i - 1].transform.GetChild(0).gameObject.activeInHierarchy == false)
                    {
                        enemyHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                        yield return new WaitForSeconds(0.36f);
                        enemyHealthIcons[i - 1].transform.GetChild(0).gameObject.SetActive(true);
                        enemyHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
                    }
                }
            }
        }
        yield return null;
    }


    /// <summary>
    /// Hides every heart above the current health, one after another with a 0.36 s glow each.
    /// </summary>
    public void removeHealth(bool player = true)
    {
        StartCoroutine(removeHealthCoroutine(player));
    }

    private IEnumerator removeHealthCoroutine(bool player)
    {
        if(player == true)
        {
            for(int i = playerMaxHealth; i > 0; i--)
            {
                if(i > playerStatistics.health)
                {
                    if (playerHealthIcons[i - 1].transform.GetChild(0).gameObject.activeInHierarchy == true)
                    {
                        playerHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                        yield return new WaitForSeconds(0.36f);
                        playerHealthIcons[i - 1].transform.GetChild(0).gameObject.SetActive(false);
                        playerHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
                    }
                }
            }
        }
        else
        {
            for (int i = enemyMaxHealth; i > 0; i--)
            {
                if (i > enemyHealthValue)
                {
                    if (enemyHealthIcons[i - 1].transform.GetChild(0).gameObject.activeInHierarchy == true)
                    {
                        enemyHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", true);
                        yield return new WaitForSeconds(0.36f);
                        enemyHealthIcons[i - 1].transform.GetChild(0).gameObject.SetActive(false);
                        enemyHealthIcons[i - 1].transform.GetChild(1).gameObject.GetComponent<Animator>().SetBool("GlowOn", false);
                    }
                }
            }
        }

        yield return null;
    }

    // methods for updating health icons without animations
    // used after combat is over and values change before combat starts
    public void updateHealthIcons(bool player)
    {
        // Sets the hearts at once, without the glow delays, for changes made outside the damage
        // flow.
        if (player == true)
        {
            StartCoroutine(playerHealthIconUpdateCoroutine());
        }
        else
        {
            StartCoroutine(enemyHealthIconUpdateCoroutine());
        }
    }

    public IEnumerator playerHealthIconUpdateCoroutine()
    {
        for (int i = 0; i < playerHealthIcons.Count; i++)
        {
            // Entries below the current health get child 1 switched on; the rest lose their fill.
            if (i < playerStatistics.health)
            {
                playerHealthIcons[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                if (playerHealthIcons[i].transform.GetChild(0).gameObject.activeInHierarchy == true)
                {
                    playerHealthIcons[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        yield return null;
    }

    public IEnumerator enemyHealthIconUpdateCoroutine()
    {
        for (int i = 0; i < enemyHealthIcons.Count; i++)
        {
            if (i < enemyHealthValue)
            {
                enemyHealthIcons[i].transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                if (enemyHealthIcons[i].transform.GetChild(0).gameObject.activeInHierarchy == true)
                {
                    enemyHealthIcons[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// GetComponent throws if a heart name is missing, so this must run before anything else
    /// removes hearts.
    /// </summary>
    public void destroyHearts(int maxHealth, bool isPlayer)
    {
        for (int i = 1; i < maxHealth + 1; i++)
        {
            if (isPlayer)
            {
                GameObject.Find("playerCombatHP" + i).GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_0");
                Destroy(GameObject.Find("playerCombatHP" + i));
            }
            else
            {
                GameObject.Find("enemyHP" + i).GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_0");
                Destroy(GameObject.Find("enemyHP" + i));
            }
        }
        if (isPlayer)
        {
            playerHealthIcons.Clear();
        }
        else
        {
            enemyHealthIcons.Clear();
        }
    }

    /// <summary>
    /// Gives the hearts above the current health the empty sprite, looked up by name.
    /// </summary>
    public void initializePlayerHearts()
    {
        for (int i = playerStatistics.health + 1; i <= playerMaxHealth; i++)
        {
            GameObject.Find("playerCombatHP" + i).GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_1");
        }
    }

    public void setBackgroundImage()
    {
        switch (currentRegion)
        {
            case Regions.LAKE:
                // Rounding a draw from 0.5 to 2: values below 1.5 give 1, and values from 1.5 up
                // give 2, so image 1 is chosen about two times in three.
                int lakeImageToUse = Mathf.RoundToInt(Random.Range(0.5f, 2f));
                backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/combat_lake_" + lakeImageToUse);
                break;
            case Regions.FOREST:
                // The forest regions pick one of two backgrounds with even odds.
                if (Random.Range(0f, 1f) <= 0.5f)
                {
                    backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/combat_forest_1");
                }
                else
                {
                    backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/combat_rockyforest_01");
                }
                break;
            case Regions.SWAMP:
                int swampImageToUse = Mathf.RoundToInt(Random.Range(0.5f, 2f));
                backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/combat_swamp_" + swampImageToUse);               
                break;
            case Regions.IKUTURSO:
                backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/combat_ikuturso_1");
                break;
            case Regions.ELKSWAMP:
                backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/battle_swamp_02");
                break;
            case Regions.MOUNTAINKING:
                backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/combat_rockyforest_01");
                break;
            case Regions.DEADLAND:
                backgroundImage.sprite = Resources.Load<Sprite>("Sprites/Combat/CombatBgs/battle_deadland");
                break;
        }
        
    }

    /// <summary>
    /// Starting damage for enemy ids 8 and 12. It runs before updateHealthIcons, which then hides
    /// the lost hearts.
    /// </summary>
    private void checkForInitialDamage()
    {
        if (enemy.id == 8)
        {
            dealInitialDamage(1);
        }
        if (enemy.id == 12)
        {
            dealInitialDamage(elkTakenDamageCount);
        }
    }

    /// <summary>
    /// Swaps the heart sprite instead of hiding it, and stops at the first missing heart, so health
    /// never drops below 0 here.
    /// </summary>
    private void dealInitialDamage(int damage)
    {
        for (int i = 0; i < damage; i++)
        {
            if (GameObject.Find("enemyHP" + enemyHealthValue) != null)
            {
                GameObject.Find("enemyHP" + enemyHealthValue).GetComponent<Image>().sprite = combatUiAtlas.Single(s => s.name == "combat_ui_atlas_1");
                enemyHealthValue -= DMG_CONST;
            }
        }
    }

    /// <summary>
    /// Clamp range for the player's starting bonuses in setupCombat.
    /// </summary>
    static int MIN_COMBAT_MOD = -9;
    static int MAX_COMBAT_MOD = 9;
}
