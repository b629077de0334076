/*
 * Turns clicks on the four encounter option buttons into game outcomes. Each handler first
 * re-reads the current encounter from EncounterController and switches on its numeric id. A case
 * either jumps to a follow-up encounter with continueToEncounter and returns, or it writes outcome
 * text and an image, applies stat changes through EncounterConsequenceLibrary or PlayerStatistics,
 * and calls endEncounter. A later press of button one labelled Continue closes the outcome: it may
 * open the skill tree, starts combat if the earlier choice was a combat button, and finishes the
 * quest when a choice set endQuest.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Must sit on the same GameObject as NakkiTransformScript, because Start fetches that script with
/// GetComponent on this object. Every other controller is found by scene object name, so renaming
/// or disabling one of those objects breaks Start. State passes between a choice press and the
/// later Continue press through the endQuest and altEnd fields, and through buttonThatWasPressed on
/// EncounterController.
/// </summary>
public class EncounterButtonHandler : MonoBehaviour
{
    // INITALIZE VARIABLES
    // ------------------------------------------------------------------------
    public EncounterConsequenceLibrary consequenceLibrary;
    /// <summary>
    /// These references are filled once in Start, and the click handlers use them without null
    /// checks. Start therefore has to run before any button can be pressed.
    /// </summary>
    private CombatController combatController;
    private EncounterController encounterController;
    /// <summary>
    /// Holds the encounter that is on screen. Each click handler refreshes it first, because
    /// continueToEncounter chains replace the current encounter between presses. Its id selects the
    /// switch case, and its enemy decides whether combat can start on Continue.
    /// </summary>
    private Encounter launchedEncounter;
    /// <summary>
    /// Case 51 loads this animator with Näkki frames and case 630 loads it with Louhi frames. All
    /// three choices on encounter 631 stop it.
    /// </summary>
    private NakkiTransformScript nakkiController;  // Refers to the nakki/louhi transformation script
    private QuestController questController;
    private GameController gameController;
    private HudStatsController hudStatsController;
    private FadeTransitionController fadeTransitionController;

    /// <summary>
    /// Set by a choice that should close the current quest, but acted on only at the next Continue
    /// press, which then resets it. The flag survives continueToEncounter chains. For example, case
    /// 60 raises it before jumping to 61, and it is consumed after 62 ends.
    /// </summary>
    private bool endQuest = false;
    /// <summary>
    /// Passed to questFinishWithPanel when the quest closes. Only button one on encounter 361 sets
    /// it, and the Continue path clears it right after use.
    /// </summary>
    private bool altEnd = false;
    /// <summary>
    /// Checked on every Continue press after the quest-ending logic; when it is true,
    /// GameController.gameFinished is called.
    /// </summary>
    private bool gameFinished = false;
    private PlayerStatistics playerStatistics;
    /// <summary>
    /// Public, so it can be set from the inspector or from other code. Button three on 3411 reads
    /// it to choose between the forge route (343) and the Tyrant fight (342). Button two on 320
    /// sets it to false.
    /// </summary>
    public bool hiisiBoySaved;

    // Time (seconds) between checkShouldWeLaunchCombat and start of combat
    public float combatTransitionTime = 1.0f;

    // Static food amounts
    int earthfolkRobberGiveFoodAmount = 4;
    /// <summary>
    /// These are hunger costs, and each cost is also the minimum hunger needed to pay it. The
    /// flavour texts show half of each number as food: paying 4 reads as -2 food and paying 2 reads
    /// as -1 food. The same halving holds across the file, where addStat(4, Hunger) is announced as
    /// +2 food.
    /// </summary>
    int earthfolkHungryGiveFoodAmountBig = 4;
    int earthfolkHungryGiveFoodAmountSmall = 2;
    int springGiveFoodAmount = 2;
    /// <summary>
    /// This is the price of button two on encounter 550. With hunger 2 or more, the player pays 2
    /// hunger; below that, the player loses 1 health instead. Either way play continues to 552.
    /// </summary>
    int mistFoodRequirement = 2;

    
    /// <summary>
    /// Caches every controller and builds a fresh consequence library, which replaces any library
    /// assigned in the inspector. Because this runs once, all later clicks share these references.
    /// </summary>
    void Start()
    {
        // Get relevant GameObjects
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();
        // Each lookup calls GetComponent directly on the result of GameObject.Find. Find returns
        // null for a missing or inactive object, so such an object makes startup throw here rather
        // than failing later during a click.
        encounterController = GameObject.Find("EncounterController").GetComponent<EncounterController>();
        combatController = GameObject.Find("CombatController").GetComponent<CombatController>();
        questController = GameObject.Find("QuestController").GetComponent<QuestController>();
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        hudStatsController = GameObject.Find("HudController").GetComponent<HudStatsController>();
        fadeTransitionController = GameObject.Find("FadeTransitionController").GetComponent<FadeTransitionController>();

        // Fetched from this same GameObject; the next line dereferences it at once.
        nakkiController = this.GetComponent<NakkiTransformScript>();       // Transformation script

        // Overrides any frame timing set on the component in the editor. Both the Näkki and the
        // Louhi transformations use this speed.
        nakkiController.secondsBetweenChange = 0.15f;                       // Change transformation speed here

        // Create a new consequence library
        consequenceLibrary = new EncounterConsequenceLibrary();
        // The library receives the EncounterController found above. This assignment must come
        // after that lookup and before any click uses the library.
        consequenceLibrary.controller = encounterController;

        // Get the launched event from EncounterController
        launchedEncounter = encounterController.getLaunchedEncounter();
    }

    /// <summary>
    /// Public so the encounter can be resynced from outside. Every click handler also calls it
    /// first, so its switch works on the encounter now shown rather than the one cached in Start.
    /// </summary>
    public void refreshEncounter()
    {
        launchedEncounter = encounterController.getLaunchedEncounter();
    }

    // Reset flavour text back to empty
    private void clearFlavourText(){
        // Buttons two to four call this before their switch. Cases that write no text of their own
        // therefore show an empty holder instead of the previous outcome.
        encounterController.flavourTextHolder.text = string.Empty;
    }

    // Press first button of the encounter
    public void button1Click(){
        // Button one works in two modes. When its label reads Continue, the press closes an
        // outcome screen; otherwise it applies the first option of the current encounter. The tick
        // sound plays only when an AudioManager instance exists.
        if(AudioManager.instance != null)
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
        // Refreshed before the label test, so both the Continue path and the option switch see the
        // encounter now on screen, including one reached through continueToEncounter.
        refreshEncounter();

        // CONTINUE
        if(encounterController.btn1.GetComponentInChildren<Text>().text == "Continue")
        {
            // open the skill tree if the skills were reset
            if(GameObject.Find("SkillsController").GetComponent<SkillController>().hardResetSkillsBoolean == true){
                // Acts on the flag raised by encounters 613 and 614. The skill tree therefore
                // opens only when the player leaves the outcome screen, not while the encounter
                // text is still showing.
                GameObject.Find("SkillsController").GetComponent<SkillController>().startSkillTreeAfterEncounter();
            }

            // allow showing skilltree after encounter
            GameObject skillTreeButton = GameObject.Find("SkillButton");
            // GameObject.Find returns null when the button is absent or inactive. In that case the
            // interactable change is skipped instead of throwing.
            if(skillTreeButton != null){
                Button skillTreeButtonComponent = skillTreeButton.GetComponentInChildren<Button>();
                skillTreeButtonComponent.interactable = true;
            }

            //Stop the ongoing sound effect in any case, just in case
            AudioManager.instance.efxSource.Stop();
            // The view is toggled before combat and quest endings are evaluated, so those
            // follow-ups start from the switched view.
            encounterController.toggleEncounterView(9999, true);
            // The Continue path returns before assigning buttonThatWasPressed, so the field still
            // holds the option chosen on the previous press (1 to 4). That recorded option decides
            // whether combat starts.
            checkShouldWeLaunchCombat(encounterController.buttonThatWasPressed);

            // Quest endings are resolved after combat setup on the same press. A choice that both
            // fights and ends the quest therefore sets both in motion together.
            if(endQuest == true)
            {   
                endQuest = false;
                // Quest id 0 goes straight to the next quest. Any other quest goes through the
                // finish panel, with altEnd passed along.
                if(questController.currentQuestId == 0){
                    gameController.nextQuest();
                }else{
                    gameController.questFinishWithPanel(altEnd);
                }
                // Cleared after use, so a later normal ending does not inherit the alternate flag.
                altEnd = false;
            }

            if(gameFinished == true)
                gameController.gameFinished();
            // Returning here keeps the Continue press from reaching the option switch below, where
            // it would apply an encounter choice a second time.
            return;
        }

        // Recorded before the switch so the next Continue press knows which option led here. The
        // value stays 1 until another button is pressed.
        encounterController.buttonThatWasPressed = 1;
        // A case either calls continueToEncounter and returns, which opens the follow-up encounter
        // and skips endEncounter, or it breaks, which falls through to endEncounter after the
        // outcome is written. Ids not listed reach default, which logs and still ends the
        // encounter. Ids are matched exactly, so the order of the cases does not matter.
        switch(launchedEncounter.id){
            case 10:                                                            // LAKE, lake
                // Hunger amounts here are twice the food shown in the text, so 4 is announced as
                // +2 food. This option has no roll and no limit.
                consequenceLibrary.addStat(4, EncounterConsequenceLibrary.Stat.Hunger);
                encounterController.flavourTextHolder.text = "You found some tasty bilberries. \n (+2 food)";
                encounterController.imageHolder.sprite = getImage("en_berries_01");
                break;
            case 20:                                                            // LAKE, Earthfolk
                // Sharing needs hunger of at least 4. For example, hunger 3 takes the refusal
                // branch and nothing changes. Hunger 5 becomes 1 after paying 4, and the player
                // gains 2 health.
                if(playerStatistics.hunger < earthfolkHungryGiveFoodAmountBig){
                    encounterController.flavourTextHolder.text = "You realize you don't have anything to share, so you must leave the Earthfolk empty-handed. He looks at you somberly and limps into the distance.";
                }
                else{
                    consequenceLibrary.removeStat(earthfolkHungryGiveFoodAmountBig, EncounterConsequenceLibrary.Stat.Hunger);
                    consequenceLibrary.addStat(2, EncounterConsequenceLibrary.Stat.Health);
                    encounterController.flavourTextHolder.text = "The Earthfolk accepts your offering and devours it quickly. He chants a spell that greatly mends your wounds before leaving. \n (-2 food, +2 health)";
                }
                break;
            case 30:                                                            // LAKE, hiisi
                // Combat encounters only write text here. The fight itself starts on the later
                // Continue press, and only if this button is flagged as a combat button on
                // EncounterController.
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 40:                                                            // LAKE, Fishing
                AudioManager.instance.PlaySingle(AudioManager.instance.fishingRod);
                // The outcome depends first on hunger, then on the roll. Hunger exactly 0 always
                // lands the pike. Otherwise a roll of 5 or more gives the salmon (+8 hunger, shown
                // as +4 food), 2 or less catches nothing, and 3 or 4 gives the pike (+4 hunger).
                // For example, hunger 2 with a roll of 4 takes the pike branch.
                int roll = DiceRoller.rng.rollD6Int();
                if(playerStatistics.hunger == 0)
                {
                    encounterController.flavourTextHolder.text = "(Success)\n You catch a slender pike and roast it by the fire. It is fresh and tasty,  but you keep wishing for a larger catch next time. \n (+2 food)";
                    encounterController.imageHolder.sprite = getImage("en_fishing_02");
                    consequenceLibrary.addStat(4, EncounterConsequenceLibrary.Stat.Hunger);
                    // Breaking from inside this if skips the roll branches below and goes straight
                    // to endEncounter.
                    break;
                }
                if(roll >= 5)
                {
                    encounterController.flavourTextHolder.text = "(Success)\n You catch a large salmon and roast it by the fire. \n (+4 food)";
                    encounterController.imageHolder.sprite = getImage("en_fishing_02");
                    consequenceLibrary.addStat(8, EncounterConsequenceLibrary.Stat.Hunger);
                } else if(roll <= 2)
                {
                    encounterController.flavourTextHolder.text = "(Failure)\n No luck this time.";
                    encounterController.imageHolder.sprite = getImage("en_fishing_01");
                } else
                {
                    encounterController.flavourTextHolder.text = "(Success)\n You catch a slender pike and roast it by the fire. It is fresh and tasty,  but you keep wishing for a larger catch next time. \n (+2 food)";
                    encounterController.imageHolder.sprite = getImage("en_fishing_02");
                    consequenceLibrary.addStat(4, EncounterConsequenceLibrary.Stat.Hunger);
                }
                break;
            case 50:                                                            // LAKE, Nakki
                // Encounter 50 only leads on to 51. Returning skips endEncounter, so the follow-up
                // stays open for the next press.
                encounterController.continueToEncounter(51);
                return;
            case 51:                                                            // LAKE, Nakki
                // Music and ambient sounds are silenced here so the transformation effect plays on
                // its own.
                AudioManager.instance.musicSource.Stop();
                AudioManager.instance.PlaySingle(AudioManager.instance.nakkiTransformation);
                AudioManager.instance.playAmbients = false;
                // The three frames are loaded by name through getImage, which returns null for a
                // sprite it cannot find.
                nakkiController.setUpImages(getImage("en_nakki_01"),getImage("en_nakki_02"),getImage("en_nakki_03"));
                nakkiController.StartAnimating();
                encounterController.flavourTextHolder.text = "You wade into the lake.\n Suddenly the water maiden's playful giggle\n turns into shrieks of agony. \nNäkki, a shapeshifting water hag has been devouring the water maidens!";
                break;
            case 60:                                                            // ELF House, 
                encounterController.continueToEncounter(61);
                // endQuest is set before the jump to 61. The flag is kept through 61 and 62, and
                // acted on at the Continue press after 62 ends.
                endQuest = true;
                return;
            case 61:                                                            // ELF House, 
                encounterController.continueToEncounter(62);
                return;
            case 62:                                                            // ELF House, 
                // Encounter 62 writes no text or image. Unlike buttons two to four, button one
                // does not clear the holder first, so the text already shown stays visible when
                // the encounter ends.
                break;
            case 70:                                                            // Birch Swamp,
                // The Birch Swamp chain runs 70 → 71 → 72 → 73, one step per press. Only 73 writes
                // the wolf outcome and ends the encounter.
                encounterController.continueToEncounter(71);
                return;
            case 71:                                                           // Birch Swamp, wolf bushes
                encounterController.continueToEncounter(72);
                return;
            case 72:                                                           // Birch Swamp,
                encounterController.continueToEncounter(73);
                return;
            case 73:                                                           // Birch Swamp,
                encounterController.imageHolder.sprite = getImage("en_wolf_rocks_01");
                encounterController.flavourTextHolder.text = "A lone wolf has caught your scent.\n You attack the enemy.";
                break;
            // Shares 73's wolf image but uses a different line of text.
            case 650:                                                           // Birch Swamp,
                encounterController.imageHolder.sprite = getImage("en_wolf_rocks_01");
                encounterController.flavourTextHolder.text = "Another wolf has followed you and the Shaman.\n You attack the enemy.";
                break;
            case 80:                                                            // Birch Swamp, Earthfolk
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 81:                                                            // Birch Swamp, Earthfolk robber
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 90:                                                            // Hunt the rabbit
                // The rabbit hunt splits four ways. Hunger 0 always goes to the small rabbit (91).
                // Otherwise a roll of 5 or more leads to the big rabbit (92), 2 to 4 leads to the
                // small one, and anything lower fails here. For example, a roll of 1 with hunger 3
                // shows the startled-rabbits failure and ends the encounter.
                int diceRN = DiceRoller.rng.rollD6Int();
                if(playerStatistics.hunger == 0){
                    encounterController.continueToEncounter(91);
                    return;
                }
                else if(diceRN >= 5){
                    encounterController.continueToEncounter(92);
                    Debug.Log("Big rabbit");
                    return;
                }
                else if(diceRN <= 4 && diceRN > 1){
                    encounterController.continueToEncounter(91);
                    return;
                }
                else 
                    encounterController.flavourTextHolder.text = "(Failure)\n You step on a branch and startle the rabbits. Such a shame.";
                break;
            case 91:                                                            // Hunt the rabbit, small rabbit
                // A player with hunger 0 gets a guaranteed catch worth 6 hunger (shown as +3
                // food). Everyone else goes through addRandomStatAmount, which receives both texts
                // and both images and decides the outcome itself.
                if(playerStatistics.hunger == 0)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                    encounterController.flavourTextHolder.text = "(Success)\n You ready your bow, take aim and land an arrow straight through the rabbit's chest! You roast the rabbit over a small fire. \n (+3 food)";
                    consequenceLibrary.addStat(6, EncounterConsequenceLibrary.Stat.Hunger);
                    encounterController.imageHolder.sprite = getImage("en_hunt_rabbit_forest_success_01");
                }
                else
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                        // The amount 6 matches the guaranteed branch above. The library picks
                        // between the success and failure texts and sprites, so this case writes
                        // nothing to the holders itself.
                        consequenceLibrary.addRandomStatAmount(3, EncounterConsequenceLibrary.Stat.Hunger, 6, 0,
                        "(Success)\n You ready your bow, take aim and land an arrow straight through the rabbit's chest! You roast the lean rabbit over a small fire. \n (+3 food)",
                        "(Failure)\n You draw out your bow and let loose an arrow, but the rabbit reacts quickly and sprints to safety. No roasted rabbit tonight.",
                        getImage("en_hunt_rabbit_forest_success_01"), getImage("en_hunt_rabbit_forest_fail_01")); 
                }
                break;
            case 92:                                                            // Hunt the rabbit, big rabbit
                AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                    // This is the same call as the small rabbit, with 8 instead of 6 to match the
                    // +4 food in its success text. The big rabbit is reached only when hunger is
                    // above 0, because 90 diverts hunger 0 to 91.
                    consequenceLibrary.addRandomStatAmount(3, EncounterConsequenceLibrary.Stat.Hunger, 8, 0,
                            "(Success)\n  You ready your bow, take aim and land an arrow straight through the prey's chest! You roast the grown rabbit over a small fire. \n (+4 food)",
                            "(Failure)\n You draw out your bow and let loose an arrow, but the prey reacts quickly and sprints to safety. No roasted rabbit tonight.",
                            getImage("en_hunt_rabbit_forest_success_01"), getImage("en_hunt_rabbit_forest_fail_01"));
                break;
            case 100:                                                           // BIRCH SWAMP, Battlement
                // A roll of 3 or less fails. Failure lowers bonusAttack and bonusDefense by one
                // each, directly on PlayerStatistics, and turns on the wet HUD indicator. A higher
                // roll only shows the success text and image.
                int diceRN3 = DiceRoller.rng.rollD6Int();
                if(diceRN3 <= 3){
                    encounterController.flavourTextHolder.text = "(Failure)\n Blinded by the beauty of the ethereal dance, you fall into a quagmire! You manage to lift yourself up, but now you're covered in wet and cold peat. \n (-1 attack & -1 defence to next battle)";
                    playerStatistics.bonusAttack -= 1;
                    playerStatistics.bonusDefense -= 1;
                    encounterController.imageHolder.sprite = getImage("en_wisp_birchswamp_04");
                    
                    hudStatsController.activateIndicator(HudStatsController.wet);

                }
                else {
                    encounterController.flavourTextHolder.text = "(Success) You watch your step while following the lights. Suddenly the flames disappear, as if they were startled. The spell is broken and you can focus on your quest again.";
                    encounterController.imageHolder.sprite = getImage("en_wisp_birchswamp_05");
                }
                break;
            case 101:                                                           // BIRCH SWAMP, Battlement
                // Encounter 101 is reached from button two on 100 when that roll was 3 or less. A
                // fresh roll is made here; the earlier roll only decided whether this encounter
                // appears.
                int diceRN4 = DiceRoller.rng.rollD6Int();
                if(diceRN4 <= 3){
                    encounterController.flavourTextHolder.text = "(Failure)\n Blinded by the beauty of the ethereal dance, you fall into a quagmire! You manage to lift yourself up, but now you're covered in wet and cold peat. \n (-1 attack & -1 defence to next battle)";
                    playerStatistics.bonusAttack -= 1;
                    playerStatistics.bonusDefense -= 1;
                    encounterController.imageHolder.sprite = getImage("en_wisp_birchswamp_04");
                    
                    hudStatsController.activateIndicator(HudStatsController.wet);
                }
                else {
                    encounterController.flavourTextHolder.text = "(Success)\n You watch your step while following the lights. Suddenly the flames disappear, as if they were startled. The spell is broken and you can focus on your quest again.";
                    encounterController.imageHolder.sprite = getImage("en_wisp_birchswamp_05");
                }
                break;
            case 110:                                                           // HIISI CAVE, Boy eating meat
                // continueToEncounter runs before the sound calls, so the eating sound starts
                // alongside the follow-up encounter 111.
                encounterController.continueToEncounter(111);
                AudioManager.instance.playAmbients = false;
                AudioManager.instance.PlaySingle(AudioManager.instance.hiisiEating);
                return;
            case 111:                                                           // HIISI CAVE, Boy scared
                encounterController.continueToEncounter(112);
                AudioManager.instance.playAmbients = false;
                AudioManager.instance.PlaySingle(AudioManager.instance.hiisiLaughter);
                // Combat music starts here. checkShouldWeLaunchCombat only changes the music when
                // nothing is playing, so the fight after 112 keeps this track.
                AudioManager.instance.PlayLoopMusic(AudioManager.instance.combatMusic);
                return;
            case 112:                                                           // HIISI CAVE
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 120:                                                           // ELVEN MEADOW, Elf encounter
                encounterController.continueToEncounter(121);
                return;
            case 121:                                                           // ELVEN MEADOW, Elf encounter
                encounterController.continueToEncounter(122);
                return;
            case 122:                                                           // ELVEN MEADOW, Elf encounter
                encounterController.continueToEncounter(123);
                return;
            case 123:                                                           // ELVEN MEADOW, Elf encounter
                encounterController.flavourTextHolder.text = "“Excellent! <b>Hiisi</b>, an enormous monster is killing the wildlife north of here. It’s only a matter of time until it hungers for folk like you or me, or even poor Lumi! I’ll follow you to the monster’s den and watch your back, to make sure nobody will ambush us.”";
                break;
            case 130:                                                           // DES BEFOR RUINS, Elf robber
                encounterController.flavourTextHolder.text = "You recover the stolen <b>amulet</b> and leave him to ramble about the love of his life.";
                // Sets endQuest and ends the encounter at once, so the quest finishes on the very
                // next Continue press.
                endQuest = true;
                break;
            case 140:                                                           // OMEN SWAMP, Fishing
                AudioManager.instance.PlaySingle(AudioManager.instance.fishingRod);
                encounterController.flavourTextHolder.text = "(Success)\n You catch a large salmon and roast it by the fire. \n (+4 food)";
                encounterController.imageHolder.sprite = getImage("en_fishing_02");
                consequenceLibrary.addStat(8, EncounterConsequenceLibrary.Stat.Hunger);
                break;
            case 150:                                                           // OMEN SWAMP, Vellamo
                encounterController.continueToEncounter(151);
                return;
            case 151:                                                           // OMEN SWAMP, Vellamo yes
                // Encounters 151 and 152 set the two Vellamo flags to opposite values.
                // checkShouldWeLaunchCombat reads this pair at every combat start to set the
                // static base bonuses on PlayerStatistics.
                playerStatistics.vellamoBlessing1 = true;
                playerStatistics.vellamoBlessing2 = false;
                // The bonus goes through addBonusAttack and addBonusDefence here, rather than
                // through direct field edits as in other cases. The indicator is switched on after
                // the jump to 153.
                playerStatistics.addBonusAttack(1);
                playerStatistics.addBonusDefence(1);
                encounterController.continueToEncounter(153);
                hudStatsController.activateIndicator(HudStatsController.vellamo);
                return;
            case 152:                                                           // OMEN SWAMP, Vellamo gone
                playerStatistics.vellamoBlessing1 = false;
                playerStatistics.vellamoBlessing2 = true;
                // Encounter 152 is reached from button two on 150. It gives +2 attack instead of
                // +1 and shows the enhanced Vellamo indicator.
                playerStatistics.addBonusAttack(2);
                playerStatistics.addBonusDefence(1);
                encounterController.continueToEncounter(153);
                hudStatsController.activateIndicator(HudStatsController.vellamoEnhc);
                return;
            case 160:                                                           // OMEN SWAMP, Cloudberries
                int diceRN5 = DiceRoller.rng.rollD6Int();
                // A roll of 1 or 2 is the quagmire penalty: -1 attack, -1 defence and the wet
                // indicator. A roll of 3 or 4 finds nothing, and 5 or 6 adds 4 hunger (+2 food).
                if(diceRN5 <= 2){
                    encounterController.flavourTextHolder.text = "(Failure)\n You don't watch your step and you fall into a quagmire! You manage to lift yourself up after some struggling, but now you're covered in wet and cold peat. \n (-1 attack & -1 defence to next battle)";
                    playerStatistics.bonusAttack--;
                    playerStatistics.bonusDefense--;
                    encounterController.imageHolder.sprite = getImage("en_cloudberries_fail");
                    
                    hudStatsController.activateIndicator(HudStatsController.wet);
                }else if(diceRN5 == 3 || diceRN5 == 4){
                    encounterController.flavourTextHolder.text = "(Failure)\n You search for berries for a while, but decide to give up before sinking into a quagmire.";
                    encounterController.imageHolder.sprite = getImage("en_cloudberries_01");
                }
                else{
                    encounterController.flavourTextHolder.text = "(Success)\n You found some tasty cloudberries \n (+2 food) ";
                    consequenceLibrary.addStat(4, EncounterConsequenceLibrary.Stat.Hunger);
                    encounterController.imageHolder.sprite = getImage("en_cloudberries_02");
                }
                break;
            case 170:                                                           // OMEN SWAMP, Hiisi
                encounterController.imageHolder.sprite = getImage("en_hiisi_swamp_03");
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 180:                                                           // OMEN SWAMP, Deer
                int diceRN7 = DiceRoller.rng.rollD6Int();
                // Same split as the rabbit hunt. Hunger 0 forces the small deer (181), 5 or more
                // gives the big deer (182), 2 to 4 gives the small deer, and 1 fails here with the
                // failure image.
                if(playerStatistics.hunger == 0){
                    encounterController.continueToEncounter(181);
                    return;
                }
                else if(diceRN7 >= 5){
                    encounterController.continueToEncounter(182);
                    return;
                }
                else if(diceRN7 <= 4 && diceRN7 > 1){
                    encounterController.continueToEncounter(181);
                    return;
                }
                else {
                    encounterController.flavourTextHolder.text = "(Failure)\n You step on a branch and startle the deer. You curse your clumsiness.";
                    encounterController.imageHolder.sprite = getImage("en_deer_hunt_fail_01");
                }
                break;
            case 181:                                                           // OMEN SWAMP, Deer small
                // The guaranteed catch at hunger 0 plays the bow sound here. The random branch
                // below plays no sound from this handler.
                if(playerStatistics.hunger == 0)
                {
                    AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                    encounterController.flavourTextHolder.text = "(Success)\n You ready your bow, take aim and land an arrow straight through the deer's chest! You roast the young, lean catch over a small fire. \n (+5 food)";
                    consequenceLibrary.addStat(10, EncounterConsequenceLibrary.Stat.Hunger);
                    encounterController.imageHolder.sprite = getImage("en_deer_hunt_success_01");
                }
                else
                {
                    // The amount 10 matches the +5 food in the success text. The outcome, text and
                    // sprite are decided inside addRandomStatAmount.
                    consequenceLibrary.addRandomStatAmount(3, EncounterConsequenceLibrary.Stat.Hunger, 10, 0,
                            "(Success)\n You ready your bow, take aim and land an arrow straight through the deer's chest! You roast the young, lean catch over a small fire. \n (+5 food)",
                            "(Failure)\n You draw out your bow and let loose an arrow, but the prey barely avoids it. Perhaps next time.",
                            getImage("en_deer_hunt_success_01"), getImage("en_deer_hunt_fail_01"));
                }
                break;
            case 182:                                                           // OMEN SWAMP, Deer big
                // The big deer passes 12 (+6 food). It is reached only with hunger above 0,
                // because 180 diverts hunger 0 to 181.
                consequenceLibrary.addRandomStatAmount(3, EncounterConsequenceLibrary.Stat.Hunger, 12, 0,
                            "(Success)\n You ready your bow, take aim and land an arrow straight through the deer's chest! You roast the grown deer over a small fire. \n (+6 food)",
                            "(Failure)\n You draw out your bow and let loose an arrow, but the prey barely avoids it. Perhaps next time.",
                            getImage("en_deer_hunt_success_01"), getImage("en_deer_hunt_fail_01"));
                break;
            case 190:                                                           // ELVEN MEADOW, Spider
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 200:                                                           // ELVEN MEADOW, Spider with elf
                encounterController.continueToEncounter(201);
                return;
            case 201:                                                           // ELVEN MEADOW, Spider
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 210:                                                           // ELVEN MEADOW, Elf
                // The bread adds 6 hunger (+3 food) with no roll and no hunger limit.
                consequenceLibrary.addStat(6, EncounterConsequenceLibrary.Stat.Hunger);
                encounterController.imageHolder.sprite = getImage("en_elf_meadow_02");
                encounterController.flavourTextHolder.text = "“Have some rye bread, baked with my grandmother's special enchanted recipe! Just a few bites will fill anyone's stomach.” \n (+3 food) ";
                break;
            case 220:                                                           // ELVEN MEADOW, Shaman
                // The Shaman chain runs 220 → 221 → 222. Moving on from 221 also plays distant
                // thunder.
                encounterController.continueToEncounter(221);
                return;
            case 221:                                                           // ELVEN MEADOW, Shaman
                encounterController.continueToEncounter(222);
                AudioManager.instance.PlaySingle(AudioManager.instance.thunderFar);
                return;
            case 222:                                                           // ELVEN MEADOW, Shaman
                encounterController.flavourTextHolder.text = "You are grateful to the Shaman for sharing her words of ancient power.";
                break;
            case 230:                                                           // SWAMP, Magic mushrooms
                int diceRN8 = DiceRoller.rng.rollD6Int();
                // A roll of 1 or 2 applies -1 attack, -1 defence and the poison indicator. A roll
                // of 3 or 4 adds 2 hunger (+1 food), and 5 or 6 adds 4 (+2 food).
                if(diceRN8 <= 2){
                    encounterController.flavourTextHolder.text = "(Failure)\n You pick some colorful mushrooms and take a bite. \n You realize you mistake as faintness and nausea overcomes you. \n (-1 attack, -1 defence for next battle)";
                    playerStatistics.bonusAttack--;
                    playerStatistics.bonusDefense--;
                    encounterController.imageHolder.sprite = getImage("en_mushrooms_fail");
                    
                    hudStatsController.activateIndicator(HudStatsController.poison);

                }
                else if(diceRN8 == 3 || diceRN8 == 4){
                    encounterController.flavourTextHolder.text = "(Success)\n You pick a few mushrooms and eat them raw. \n They stall the hunger for a while. \n (+1 food)";
                    consequenceLibrary.addStat(2, EncounterConsequenceLibrary.Stat.Hunger);
                    encounterController.imageHolder.sprite = getImage("en_mushrooms_success");

                }
                else{
                    encounterController.flavourTextHolder.text = "(Success)\n You find a generous patch of mushrooms and eat them raw. \n Delicious and fulfilling. \n (+2 food) ";
                    consequenceLibrary.addStat(4, EncounterConsequenceLibrary.Stat.Hunger);
                    encounterController.imageHolder.sprite = getImage("en_mushrooms_success");
                }
                break;
            case 240:                                                           // SWAMP, Combat
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 250:                                                           // ELFIN OUTPOST, Elf attack
                // setBasicAttackOptionsAttack only writes the common attack line. Unlike the
                // charge and defence helpers, it changes no stats.
                this.setBasicAttackOptionsAttack();
                break;
            case 260:                                                           // ELFIN OUTPOST, Shaman yes
                // This route runs 260 → 261. Encounter 261 adds +2 attack and +1 defence directly
                // on PlayerStatistics, without a HUD indicator.
                encounterController.continueToEncounter(261);
                return;
            case 261:                                                           // ELFIN OUTPOST, Shaman yes
                encounterController.flavourTextHolder.text = "You repeat the Shaman's words of power. Primal strength fills your heart as you prepare for battle. \n (+2 attack, +1 defence)";
                playerStatistics.bonusAttack += 2;
                playerStatistics.bonusDefense += 1;
                break;
            case 270:                                                           // ELFIN OUTPOST, Shaman no
                encounterController.continueToEncounter(271);
                return;
            case 271:                                                           // ELFIN OUTPOST, Shaman path
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 280:                                                           // ELFIN OUTPOST, Knights
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 290:                                                           // ELFIN OUTPOST, elk
                encounterController.continueToEncounter(291);
                return;
            case 291:                                                           // ELFIN OUTPOST, elk
                AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                encounterController.flavourTextHolder.text = "You let loose an arrow and hit the monstrous elk in the chest. The creature roars in pain and sprints away with unnatural speed. \n (1 damage to elk) ";
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_birchswamp_success");
                // The elk's damage is kept by the consequence library. In this handler the elk is
                // hit only here (291, button one) and on button two of 300.
                consequenceLibrary.dealDamageToElk();
                break;
            case 300:                                                           // ELFIN OUTPOST, elk
                encounterController.flavourTextHolder.text = "You sneak closer to get a better shooting angle, but the beast manages to rise from the swamp and rushes out of your bow’s reach.";
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_swamp_02");
                break;  
            case 310:                                                           // ELFIN OUTPOST, elk
                AudioManager.instance.PlaySingle(AudioManager.instance.elkCharge);
                encounterController.flavourTextHolder.text = "You draw your bow, but there’s no time as the rushing elk rams you with sharp horns. \n (-1 health)";
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_swamp_angry_03");
                // Buttons one and two on 310 both cost 1 health. Only button three turns the elk's
                // charge into +1 attack instead.
                consequenceLibrary.removeStat(1, EncounterConsequenceLibrary.Stat.Health);
                break;
            case 320:                                                           // ELFIN OUTPOST, Boy saved
                encounterController.flavourTextHolder.text = "You attack the enemy";
                break;
            case 330:                                                           // ELFIN OUTPOST, Hiisi child
                encounterController.flavourTextHolder.text = "The creature says something incomprehensible in coarse hiisi language before running to the mountains. You can only hope it was grateful for saving its life.";
                encounterController.imageHolder.sprite = getImage("en_hiisichild_04");
                break;
            case 340:                                                           // CROWNED TYRANT, Forge
                // Encounter 340 leads into 3411, which is matched by its exact value in every
                // switch that handles it.
                encounterController.continueToEncounter(3411);
                return;
            case 3411:                                                          // CROWNED TYRANT, surprise attack
                encounterController.flavourTextHolder.text = "You have no time to talk with the hideous brute, so you rush to combat and catch the Tyrant by surprise.";
                encounterController.imageHolder.sprite = getImage("en_hiisiking_02");
                // The surprise attack gives +1 attack and clears goldDefenseBonus. Button two on
                // 3411 applies the same changes with a different text. Button three branches on
                // hiisiBoySaved instead.
                playerStatistics.bonusAttack += 1;
                playerStatistics.goldDefenseBonus = false;
                break;  
            case 343:                                                           // CROWNED TYRANT, Forge
                // Encounter 343 is the forge route, reached from 3411 when hiisiBoySaved is true.
                // It leads on to 341, which ends with the player leaving for the lake.
                encounterController.continueToEncounter(341);
                return;
            case 341:                                                           // CROWNED TYRANT, Forge
                encounterController.flavourTextHolder.text = "You leave to find the lake.";
                break;  
            case 342:                                                           // CROWNED TYRANT, hiisi king combat
                encounterController.flavourTextHolder.text = "You attack the hideous brute";
                // The direct fight also clears goldDefenseBonus. Button two on 361 is the only
                // place in this file that turns it on.
                playerStatistics.goldDefenseBonus = false;
                encounterController.imageHolder.sprite = getImage("en_hiisiking_02");
                break;
            case 350:                                                           // CROWNED TYRANT, water maiden
                encounterController.continueToEncounter(351);
                return;
            case 351:                                                           // CROWNED TYRANT, water maiden
                encounterController.continueToEncounter(352);
                return;
            case 352:                                                           // CROWNED TYRANT, grateful water maiden
                encounterController.flavourTextHolder.text = "You thank the water maiden and head back to the throne of the Crowned Tyrant.\n (+1 defence)";
                // The water maiden's reward is +1 defence and the gold-piece indicator. Button one
                // on 361 later removes that indicator.
                playerStatistics.bonusDefense += 1;
                hudStatsController.activateIndicator(HudStatsController.goldPiece);
                break;
            case 360:                                                           // CROWNED TYRANT, Heart of Gold
                encounterController.continueToEncounter(361);
                return;
            case 361:                                                           // CROWNED TYRANT, loser path
                encounterController.flavourTextHolder.text = "“The Tyrant always liked this human! Hunting rocks are safe, with Heart of Gold we will make bear of stone and iron this time!” You quickly leave the Tyrant's domain before he changes his mind";
                encounterController.imageHolder.sprite = getImage("en_hiisiking_03");
                // Accepting the Tyrant's offer clears goldDefenseBonus, removes the gold-piece
                // indicator and restarts world music. It also sets endQuest and altEnd, so the
                // next Continue calls questFinishWithPanel(true).
                playerStatistics.goldDefenseBonus = false;
                hudStatsController.deactivateIndicator(HudStatsController.goldPiece);
                AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
                endQuest = true;
                altEnd = true;
                break;
            case 370:                                                           // BIRCH SWAMP, Earthfolk robber
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 371:                                                           // BIRCH SWAMP, Earthfolk robber
                encounterController.flavourTextHolder.text = "You attack the enemy.";
                break;
            case 380:                                                           // BIRCH SWAMP, Netherfolk encounter
                encounterController.flavourTextHolder.text = "Wilted, dead hands grab you as the Netherfolk rise from the cursed soil!";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                break;
            case 390:                                                           // BIRCH SWAMP, Netherfolk encounter
                encounterController.flavourTextHolder.text = "Wilted, dead hands grab you as the Netherfolk rise from the cursed soil!";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                break;
            case 400:                                                           // DEAD LAND, meeting Onni
                // This chain runs 400 → 4011 → 401. Only 401 writes text and ends the encounter.
                encounterController.continueToEncounter(4011);
                return;
            case 4011:                                                           // DEAD LAND, meeting Onni
                encounterController.continueToEncounter(401);
                return;
            case 401:                                                           // DEAD LAND, meeting Onni
                encounterController.flavourTextHolder.text = "“What a relief! He said he's going to obtain some marvelous gift near the menacing great tree for me. I just wish he'd stay safe instead of going on these foolhardy adventures”";
                break;
            case 410:                                                           // DEAD LAND, elf
                encounterController.continueToEncounter(411);
                // The sprite is set after continueToEncounter returns, so it replaces whatever
                // image that call showed for 411. Button two on 410 does the same on its way to
                // 412.
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_03");
                return;
            case 411:                                                           // DEAD LAND, elf
                // Two routes reach the same ending. Button one goes 410 → 411 → 414. Button two on
                // 410 leads to 412, and button one there leads to 413. Encounters 413 and 414 show
                // identical text and image.
                encounterController.continueToEncounter(414);
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_03");
                return;
            case 412:                                                           // DEAD LAND, elf
                encounterController.continueToEncounter(413);
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_03");
                return;
            case 413:                                                           // DEAD LAND, elf
                encounterController.flavourTextHolder.text = "“Magnificent! With your courage and my advice we’re sure to survive out this nightmarish place together.”";
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_02");
                break; 
            case 414:                                                           // DEAD LAND, elf
                encounterController.flavourTextHolder.text = "“Magnificent! With your courage and my advice we’re sure to survive out this nightmarish place together.”";
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_02");
                break;
            case 415:                                                           // DEAD LAND, elf
                encounterController.flavourTextHolder.text = "“They're called the Netherfolk, the restless dead rising from Tuonela, the Land of the Dead! The only reason I avoided these horrid creatures was keeping my eyes open for cracks in the ground and shifting soil.”";
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_02");
                break;
            case 420:                                                           // DEAD LAND, Onni
                encounterController.continueToEncounter(421);
                return;
            case 421:                                                           // DEAD LAND, Onni
                encounterController.flavourTextHolder.text = "“I guess so. To be honest, all my adventures weren't such a success in the first place.”, Onni agrees. “Oh, I'm so glad you're safe and sound!”, Lumi replies in joy and the tonttus embrace each other in harmony.";
                encounterController.imageHolder.sprite = getImage("en_elf_forest_03");
                // Ends the quest at the next Continue press.
                endQuest = true;
                break;
            case 430:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground. Your little friend lets a sigh of relief once the threat is behind you. ";
                break;
            case 440:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength!  You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                // This flag on CombatController is set true for ambushes here and in the matching
                // cases of the other buttons. It is set false by 530, 551 and 690.
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 450:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 460:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground. Your little friend lets a sigh of relief once the threat is behind you. ";
                break;
            case 470:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 480:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 490:                                                           // DEAD LAND, Netherfolk imprisoned
                // Encounter 490 only opens 491 and keeps the encounter running.
                encounterController.continueToEncounter(491);
                return;
            case 500:                                                           // DEAD LAND, camp
                AudioManager.instance.PlayLoop(AudioManager.instance.campFireLoop);
                // Gives +1 health with no cost or roll, the same as the camp on button two of
                // encounter 10, and starts the campfire loop.
                consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                encounterController.flavourTextHolder.text = "It's nice and cozy by the fire. The bruises don't hurt as much after getting some rest. \n (+1 health)";
                encounterController.imageHolder.sprite = getImage("en_camp_deadland_02");
                break;
            case 510:                                                           // DEAD LAND, deer hunt
                encounterController.continueToEncounter(511);
                return;
            case 511:                                                           // DEAD LAND, deer hunt
                AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                encounterController.flavourTextHolder.text = "(Success)\n You ready your bow, take aim and land an arrow straight through the prey's chest! You roast the deer over a small fire. \n (+6 food)";
                consequenceLibrary.addStat(12, EncounterConsequenceLibrary.Stat.Hunger);
                encounterController.imageHolder.sprite = getImage("en_deer_hunt_success_01");
                break;
            case 520:                                                           // DEAD LAND, save Netherfolk
                // The Netherfolk rescue has two chains. Button one follows 520 → 521 → 525 → 526 →
                // 5261 → 5262 → 524 → 5241. Button two on 520 follows 522 → 5221 → 523 → 527 → 528
                // → 5281 → 5282. Only the last step of each chain ends the encounter, and both end
                // with the same text.
                encounterController.continueToEncounter(521);
                return;
            case 521:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(525);
                return;
            case 525:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(526);
                return;
            case 526:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(5261);
                return;
            case 5261:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(5262);
                return;
            case 5262:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(524);
                return;
            case 522:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(5221);
                return;
            case 5221:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(523);
                return;
            case 523:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(527);
                return;
            case 527:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(528);
                return;
            case 528:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(5281);
                return;
            case 5281:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(5282);
                return;
            case 5282:                                                          // DEAD LAND, save Netherfolk
                encounterController.flavourTextHolder.text = "You begin your journey to gather the ingredients for the cure.";
                break;
            case 524:                                                           // DEAD LAND, save Netherfolk
                encounterController.continueToEncounter(5241);
                return;
            case 5241:                                                           // DEAD LAND, save Netherfolk
                encounterController.flavourTextHolder.text = "You begin your journey to gather the ingredients for the cure.";
                break;
            case 530:                                                           // DEAD LAND, Netherfolk combat
                encounterController.flavourTextHolder.text = "Wilted, dead hands grab you as the Netherfolk rise from the cursed soil!";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = false;
                // Encounter 530 clears the hint flag and sets launchCollectNetherGround on
                // CombatController. Both flags are read outside this file.
                combatController.launchCollectNetherGround = true;
                break;
            case 550:                                                           // DEAD LAND, Mists of Tuonela
                // A roll of 3 or less sends the player to the ambush at 551. Any higher roll shows
                // the success text and ends the encounter. The else-if test is true for every roll
                // not caught above, so one of the two branches always runs.
                int diceRN9 = DiceRoller.rng.rollD6Int();
                if(diceRN9 <= 3){
                    encounterController.continueToEncounter(551);
                    return;
                }
                else if(diceRN9 > 3){
                    encounterController.flavourTextHolder.text = "(Success)\n You stumble blindly through the dense mist. Luckily your companion’s keen nose detects the Netherfolk threat around you, and you barely avoid disturbing the restless dead.";
                    encounterController.imageHolder.sprite = getImage("en_mist_03");
                }
                break;
            case 551:                                                           // DEAD LAND, Mists of Tuonela
                encounterController.flavourTextHolder.text = "You stumble blindly through the dense mist. Your companion starts growling to warn you about the unseen threat, but it is too late. Netherfolk emerge from beneath and grasp you!";
                encounterController.imageHolder.sprite = getImage("en_mist_04");
                // Unlike the ambushes of 440 to 480, the mist ambush leaves the hint flag off.
                combatController.tonttuGivesHintAfterCombat = false;
                break;
            case 552:                                                           // DEAD LAND, Mists of Tuonela
                encounterController.flavourTextHolder.text = "Now that the weather has cleared, you can pass through safely and avoid the Netherfolk.";
                encounterController.imageHolder.sprite = getImage("en_mist_05");
                break;
            case 560:                                                           // DEAD LAND,  charcoal
                int diceRN10 = DiceRoller.rng.rollD6Int();
                if(diceRN10 <= 4){
                    encounterController.flavourTextHolder.text = "(Failure)\n You take a bite of the curious mushroom and a sickly feeling rushes through your body immediately. Your insides are in flames! \n (-1 attack, -1 defence for next battle)";
                    playerStatistics.bonusAttack--;
                    playerStatistics.bonusDefense--;
                    encounterController.imageHolder.sprite = getImage("en_ashmushrooms_fail");
                    
                    hudStatsController.activateIndicator(HudStatsController.poison);

                }
                else{
                    encounterController.flavourTextHolder.text = "(Success)\n You carefully forage a few health mushrooms, left untouched by the spreading corruption. They taste bland, but at least they're harmless. \n (+2 food) ";
                    consequenceLibrary.addStat(4, EncounterConsequenceLibrary.Stat.Hunger);
                    encounterController.imageHolder.sprite = getImage("en_ashmushrooms_success");
                }
                break;
            case 570:                                                           // DEAD LAND, Charcoal
                encounterController.flavourTextHolder.text = "You scrape some decaying bark from the Great Oak. Hopefully the Shaman's ritual will purify this magnicient tree to its former glory.";
                encounterController.imageHolder.sprite = getImage("en_treebark_02");
                break;
            case 580:                                                           // FOREST, Treebunny chase
                this.setBasicAttackOptionsAttack();
                break;
            case 590:                                                           // FOREST, Xu, reward
                encounterController.flavourTextHolder.text = "The final ingredient has been collected and the Ritual of Purification may begin soon.";
                endQuest = true;
                break;
            case 600:                                                           // Shaman Lake, Louhi Dilemma
                // Music is paused rather than stopped, so 601 can resume the same track with
                // UnPause. Ambient sounds stay off while the whispers loop.
                AudioManager.instance.musicSource.Pause();
                AudioManager.instance.playAmbients = false;
                AudioManager.instance.PlayLoop(AudioManager.instance.louhiWhispers);
                encounterController.continueToEncounter(601);
                return;
            case 601:                                                           // Shaman Lake, Louhi Dilemma
                // Restores the audio settings changed by 600 before moving to 602, and also stops
                // efxSource.
                AudioManager.instance.playAmbients = true;
                AudioManager.instance.musicSource.UnPause();
                AudioManager.instance.efxSource.Stop();
                encounterController.continueToEncounter(602);
                return;
            case 602:                                                           // Shaman Lake, Louhi Ritual yes
                encounterController.flavourTextHolder.text = "The shaman teaches you how to call upon the Gods, acquiring their protection in the darkest hour.";
                AudioManager.instance.PlaySingle(AudioManager.instance.shamanSpell);
                encounterController.imageHolder.sprite = getImage("en_shaman_lake_02");
                break;
            case 610:                                                           // Shaman Lake, Louhi Spring
                // Button one on the spring gives +1 health with no food check, then opens 611.
                // Buttons two and three lead to the paid route and to 613.
                consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                encounterController.continueToEncounter(611);
                return;
            case 611:                                                           // Shaman Lake, Louhi Spring outcasted
                encounterController.continueToEncounter(614);
                return;
            case 612:                                                           // Shaman Lake, Louhi Spring blessed
                encounterController.continueToEncounter(614);
                return;
            case 6121:                                                          // else
                encounterController.continueToEncounter(614);
                return;
            case 613:                                                      
                // Raising hardResetSkillsBoolean makes the Continue path open the skill tree.
                // Button one on 613 and on 614 are the only places in this file that set it.
                GameObject.Find("SkillsController").GetComponent<SkillController>().hardResetSkillsBoolean = true;
                encounterController.continueToEncounter(616);
                return;
            case 614:                                                           // Shaman Lake, Louhi Spring outcasted
                GameObject.Find("SkillsController").GetComponent<SkillController>().hardResetSkillsBoolean = true;
                encounterController.continueToEncounter(615);
                return;
            case 615:                                                           // Shaman Lake, Louhi Spring outcasted
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 6112:                                                          // Shaman Lake, Louhi Spring no-food-_01
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 616:                                                           // Shaman Lake, Louhi Spring outcasted
                // Button one on 616 and on 6111 both give 1 health before moving to 617.
                consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                encounterController.continueToEncounter(617);
                return;
            case 6111:                                                          // Shaman Lake, Louhi Spring no-food-0
                consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                encounterController.continueToEncounter(617);
                return;
            case 617:                                                           // Shaman Lake, Louhi Spring outcasted
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 618:                                                          // Shaman Lake, Louhi Spring no-food-1
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 6181:                                                          // Shaman Lake, Louhi Spring else
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 620:                                                           // Shaman Lake, Louhi Combat
                encounterController.flavourTextHolder.text = "“Servants, feast on his carcass”, Louhi commands her army of the dead to onslaught!";
                encounterController.imageHolder.sprite = getImage("en_louhi_zombies_02");
                // The fight is flagged on CombatController; the text only sets the scene.
                combatController.launchLouhiFightEncounter = true;
                break;
            case 630:                                                           // Shaman Lake, Louhi Support
                AudioManager.instance.musicSource.Stop();
                AudioManager.instance.PlaySingle(AudioManager.instance.nakkiTransformation);
                AudioManager.instance.playAmbients = false;
                // Reuses the Näkki transformation sound and animator with Louhi frames, then opens
                // 631, where each of the three choices stops the animation.
                nakkiController.setUpImages(getImage("en_louhi_transform_01"),getImage("en_louhi_transform_02"),getImage("en_louhi_transform_03"));
                nakkiController.StartAnimating();
                encounterController.continueToEncounter(631);
                return;
            case 631:                                                           // Shaman Lake
                nakkiController.StopAnimating();
                // The Nyyrikki choice gives +3 attack, +3 health, launchLouhiIsDeadEncounter and
                // nyyrikkiBlessing. Buttons two and three on 631 give the same +3 health and
                // follow-up flag, but choose Ahti or Tapio instead.
                encounterController.flavourTextHolder.text = "You recite the shaman's ritual and call upon Nyyrikki. “Queen of the hunt, guide my spear” Fury fills your heart as you prepare to slay Louhi. \n (+3 attack) ";
                playerStatistics.bonusAttack += 3;
                combatController.launchLouhiIsDeadEncounter = true;
                encounterController.imageHolder.sprite = getImage("en_eyes_red");
                consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                combatController.nyyrikkiBlessing = true;
                break;
            case 640:                                                           // Shaman Lake, Louhi Dead
                // This chain runs 640 → 6411 → 641 → 642, and 642 sets endQuest.
                encounterController.continueToEncounter(6411);
                return;
            case 6411:                                                           // Shaman Lake, Louhi
                encounterController.continueToEncounter(641);
                return;
            case 641:                                                           // Shaman Lake, Louhi dead
                encounterController.continueToEncounter(642);
                return;
            case 642:                                                           // Shaman Lake, Louhi dead
                encounterController.flavourTextHolder.text = "You hear the booming voice of Tapio, the God of Forest within your mind.";
                endQuest = true;
                break;
            case 643:                                                           // Shaman Lake, Louhi dead
                // Encounter 643 ends the quest on Continue. Encounter 644 shows a similar text but
                // leaves endQuest untouched.
                encounterController.flavourTextHolder.text = "end game";
                endQuest = true;
                break;
            case 644:                                                           // Shaman Lake, Louhi dead
                encounterController.flavourTextHolder.text = "End game";
                break;
            case 660:                                                           // Shaman Lake, Fishing
                AudioManager.instance.PlaySingle(AudioManager.instance.fishingRod);
                encounterController.flavourTextHolder.text = "(Success)\n You catch a large salmon and roast it by the fire. \n (+4 food)";
                encounterController.imageHolder.sprite = getImage("en_fishing_02");
                consequenceLibrary.addStat(8, EncounterConsequenceLibrary.Stat.Hunger);
                break;
            case 670:                                                            // Shaman Lake, deer
                encounterController.continueToEncounter(671);
                return;
            case 671:                                                            // Shaman Lake, deer
                AudioManager.instance.PlaySingle(AudioManager.instance.bowSound);
                encounterController.flavourTextHolder.text = "(Success)\n You ready your bow, take aim and land an arrow straight through the prey's chest! You roast the rabbit over a small fire. \n (+4 food)";
                // Adds 8 hunger (+4 food) with no roll.
                consequenceLibrary.addStat(8, EncounterConsequenceLibrary.Stat.Hunger);
                encounterController.imageHolder.sprite = getImage("en_hunt_rabbit_forest_success_01");
                break;
            case 680:                                                           // Shaman Lake, hiisi king combat
                encounterController.flavourTextHolder.text = "You leave the throne quickly before the other Hiisi find out their ruler is slain.";
                endQuest = true;
                break;
            case 690:                                                           // Shaman Lake, Netherfolk combat
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = false;
                break;
            case 700:
                encounterController.flavourTextHolder.text = "Buried sorcerers awaken from their slumber, vile magic still coursing through their withered bodies. ";
                encounterController.imageHolder.sprite = getImage("en_netherfolkwitch_01");
                break;
            default:
                Debug.Log("EncounterButtonHandler: button1Click() defaulted.");
                break;
        }
        // Reached by every case that breaks, including default. Jump cases return before this line
        // so their follow-up encounter stays open.
        encounterController.endEncounter();
    }

    // Second button of the encounter
    public void button2Click(){
        // Option two clears the old text first and records button 2 for the later Continue press.
        // It then applies the second option of the current encounter id.
        if(AudioManager.instance != null)
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
        refreshEncounter();
        clearFlavourText();
        encounterController.buttonThatWasPressed = 2;
        switch(launchedEncounter.id){
            case 10:                                                            // LAKE, lake
                AudioManager.instance.PlayLoop(AudioManager.instance.campFireLoop);
                // The camp choice gives +1 health at no cost and starts the campfire loop.
                consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                encounterController.flavourTextHolder.text = "It's nice and cozy by the fire. The bruises don't hurt as much after getting some rest. \n (+1 health)";
                encounterController.imageHolder.sprite = getImage("en_camp_forest_04");
                break;
            case 20:                                                            // LAKE, Earthfolk
                // The smaller offering needs hunger of 2 or more, costs 2 and heals 1. For
                // example, hunger 1 leads to the refusal text, while hunger 2 drops to 0 and
                // heals.
                if(playerStatistics.hunger < earthfolkHungryGiveFoodAmountSmall){
                    encounterController.flavourTextHolder.text = "You realize you don't have anything to share, so you must leave the Earthfolk empty-handed. He looks at you somberly and limps into the distance.";
                }
                else{
                    consequenceLibrary.removeStat(earthfolkHungryGiveFoodAmountSmall, EncounterConsequenceLibrary.Stat.Hunger);
                    consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                    encounterController.flavourTextHolder.text = "The Earthfolk accepts your offering and devours it quickly. He chants a spell that mends your wounds before leaving. \n (-1 food, +1 health)";

                }
                break;
            case 30:                                                            // LAKE, hiisi
                // setBasicAttackOptionsCharge trades one point of defence for one of attack right
                // away. The fight itself starts on Continue if this button is flagged as a combat
                // button.
                this.setBasicAttackOptionsCharge();
                break;
            case 40:                                                            // LAKE, Fishing
                encounterController.flavourTextHolder.text = "This is no time to stop. You keep on walking.";
                break;
            case 80:                                                            // Birch Swamp, Earthfolk
                this.setBasicAttackOptionsCharge();
                break;
            case 100:                                                           // BIRCH SWAMP, Battlement
                // A roll of 4 or more resists the lights and ends here with the success image. A
                // roll of 3 or less opens 101, where button one rolls again for the quagmire.
                int diceRN1 = DiceRoller.rng.rollD6Int();
                if(diceRN1 <= 3){
                    encounterController.continueToEncounter(101);
                    return;
                }
                else{
                    encounterController.flavourTextHolder.text = "(Success)\n As charming as the will of the wisp seems, you focus on the quest at hand and march on.";
                    encounterController.imageHolder.sprite = getImage("en_wisp_birchswamp_01");
                }
                break;
            case 112:                                                           // HIISI CAVE
                this.setBasicAttackOptionsCharge();
                break;
            case 160:                                                           // OMEN SWAMP, Cloudberries
                encounterController.flavourTextHolder.text = "The swamp looks so hazardous that you decide to leave the place while you're still dry.";
                break;
            case 210:                                                           // ELVEN MEADOW, Elf
                consequenceLibrary.addStat(2, EncounterConsequenceLibrary.Stat.Health);
                encounterController.imageHolder.sprite = getImage("en_elf_meadow_03");
                encounterController.flavourTextHolder.text = "“Those wounds look nasty, but there's nothing my grandfather's birch bark salve won't fix!” You're suspicious, but the salve indeed makes the pain disappear.";
                break;
            case 170:                                                           // OMEN SWAMP, Hiisi
                encounterController.imageHolder.sprite = getImage("en_hiisi_swamp_03");
                this.setBasicAttackOptionsCharge();
                break;
            case 150:                                                           // OMEN SWAMP, Vellamo
                // Button two on Vellamo leads to 152, the stronger blessing, instead of 151.
                encounterController.continueToEncounter(152);
                return;
            case 201:                                                           // ELVEN MEADOW, Spider
                this.setBasicAttackOptionsCharge();
                break;
            case 190:                                                           // ELVEN MEADOW, Spider
                this.setBasicAttackOptionsCharge();
                break;
            case 230:                                                           // SWAMP, Magic mushrooms
                encounterController.flavourTextHolder.text = "You're unsure which of these mushrooms are edible, so you continue walking without taking a risk.";
                encounterController.imageHolder.sprite = getImage("en_mushrooms_02");
                break;
            case 240:                                                           // SWAMP, Combat
                this.setBasicAttackOptionsCharge();
                break;
            case 250:                                                           // ELFIN OUTPOST, Elf attack
                this.setBasicAttackOptionsCharge();
                break;
            case 280:                                                           // ELFIN OUTPOST, Knights
                this.setBasicAttackOptionsCharge();
                break;
            case 290:                                                           // ELFIN OUTPOST, elk
                // The missed shot changes no stat and deals no damage to the elk.
                encounterController.flavourTextHolder.text = "You let loose an arrow, but your aim falters and you miss. The elk is alerted and sprints to safety.";
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_birchswamp_fail");
                break;
            case 300:                                                           // ELFIN OUTPOST, elk
                encounterController.flavourTextHolder.text = "You let loose an arrow and it hits the monstrous elk in the chest. The creature roars in pain as it rises from the swamp and sprints away with unnatural speed. \n (1 damage to elk) ";
                // The second place in this handler where the elk takes a hit, this time with the
                // success image for the swamp version.
                consequenceLibrary.dealDamageToElk();
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_swamp_success");
                break;  
            case 310:                                                           // ELFIN OUTPOST, elk
                AudioManager.instance.PlaySingle(AudioManager.instance.elkCharge);
                encounterController.flavourTextHolder.text = "You draw your bow, but there’s no time as the elk rushes and gores you with sharp horns. \n (-1 health)";
                consequenceLibrary.removeStat(1, EncounterConsequenceLibrary.Stat.Health);
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_swamp_angry_03");
                break;
            case 320:                                                           // ELFIN OUTPOST, Let boy live
                encounterController.flavourTextHolder.text = "You have no desire to risk your health for some strange creature, so you leave the situation unscathed. The poor creature inside the cave will certainly have a miserable fate, but it's not your concern.";
                // Clears hiisiBoySaved, so a later button three on 3411 takes the 342 fight route.
                // World music starts from here.
                hiisiBoySaved = false;
                AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
                break;        
            case 3411:                                                           // CROWNED TYRANT, Demand area yes
                encounterController.flavourTextHolder.text = "“Human comes to my house and threatens the Tyrant. Human not smart at all, let's see if human tasty.” He rises from his throne with unexpected speed and attacks you.";
                encounterController.imageHolder.sprite = getImage("en_hiisiking_02");
                // Same stat changes as button one on 3411: +1 attack and goldDefenseBonus cleared.
                playerStatistics.bonusAttack += 1;
                playerStatistics.goldDefenseBonus = false;
                break;         
            case 361:                                                           // CROWNED TYRANT, loser path
                encounterController.flavourTextHolder.text = "The Tyrant's grin turns to puzzlement and wrath. “Human wants to die instead? As human wishes.”";
                encounterController.imageHolder.sprite = getImage("en_hiisiking_02");
                // The only place in this file that turns goldDefenseBonus on. It is set when the
                // player refuses the Tyrant's offer, and every other Tyrant route clears it.
                playerStatistics.goldDefenseBonus = true;
                break;
            case 370:                                                           // BIRCH SWAMP, Earthfolk robber
                this.setBasicAttackOptionsCharge();
                break;
            case 381:                                                           // BIRCH SWAMP, Netherfolk encounter
                this.setBasicAttackOptionsCharge();
                break;
            case 391:                                                           // BIRCH SWAMP, Netherfolk encounter
                this.setBasicAttackOptionsCharge();
                break;
            case 410:                                                           // DEAD LAND, elf
                // The second route through the elf encounter, 410 → 412. The sprite is again set
                // after the jump.
                encounterController.continueToEncounter(412);
                encounterController.imageHolder.sprite = getImage("en_elf_deadland_03");
                return;
            case 430:                                                           // DEAD LAND, Netherfolk encounter
                // Each Netherfolk encounter from 430 to 480 gives one button a safe escape and
                // ambushes on the other two. For example, 430 escapes on button one, 440 on button
                // two and 450 on button three. Each ambush raises tonttuGivesHintAfterCombat.
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 440:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground. Your little friend lets a sigh of relief once the threat is behind you. ";
                break;
            case 450:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 460:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 470:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground. Your little friend lets a sigh of relief once the threat is behind you. ";
                break;
            case 480:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 520:                                                           // DEAD LAND,
                encounterController.continueToEncounter(522);
                return;
            case 550:                                                           // DEAD LAND, Mists of Tuonela
                // For example, hunger 1 is under the requirement of 2, so 1 health is lost and
                // hunger stays at 1. Hunger 5 pays 2 and ends at 3. Both go on to 552.
                if(playerStatistics.hunger < mistFoodRequirement){
                    consequenceLibrary.removeStat(1, EncounterConsequenceLibrary.Stat.Health);
                }else{
                    consequenceLibrary.removeStat(mistFoodRequirement, EncounterConsequenceLibrary.Stat.Hunger);
                }
                encounterController.continueToEncounter(552);
                return;
            case 560:                                                           // DEAD LAND, charcoal
                encounterController.flavourTextHolder.text = "These mushrooms look and smell unsettling, so you won't risk your health for a few bites. You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_ashmushrooms_01");
                break;
            case 580:                                                           // FOREST, Treebunny chase
                this.setBasicAttackOptionsCharge();
                break;
            case 610:                                                           // Shaman Lake, Louhi Spring
                // With hunger 2 or more, the spring offering costs 2 hunger, heals 3 and opens
                // 612. Otherwise it heals 1 and opens 6121. The stat changes happen inside the
                // case because returning skips endEncounter.
                if(playerStatistics.hunger < springGiveFoodAmount){
                    encounterController.continueToEncounter(6121);
                    // Here the jump comes before the health gain, the reverse of the else branch.
                    // Both changes still apply before the method returns.
                    consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                }
                else{
                    consequenceLibrary.removeStat(springGiveFoodAmount, EncounterConsequenceLibrary.Stat.Hunger );
                    consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                    encounterController.continueToEncounter(612);
                }
                return;
            case 611:                                                           // Shaman Lake, Louhi encounter no-food-0
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 612:                                                           // Shaman Lake, Louhi Spring
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 6121:                                                          // Shaman Lake, Louhi Spring
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break; 
            case 613:                                                          // Shaman Lake, Louhi Spring no-food-0.5
                encounterController.continueToEncounter(6111);
                // Costs 4 hunger and heals 3, then 6111 offers the 2-hunger spring choice again.
                consequenceLibrary.removeStat(4, EncounterConsequenceLibrary.Stat.Hunger );
                consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                return;
            case 614:                                                           // Shaman Lake, Louhi Spring no-food-1
                // Button two on 614 leads to 6112, which only shows the travel text when left with
                // button one.
                encounterController.continueToEncounter(6112);
                return;
            case 616:                                                          // Shaman Lake, Louhi Spring no-food-1.5
                // Same rule as button two on 610, with 6181 for too little hunger and 618 for the
                // paid route.
                if(playerStatistics.hunger < springGiveFoodAmount){
                    encounterController.continueToEncounter(6181);
                    consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                }
                else{
                    consequenceLibrary.removeStat(springGiveFoodAmount, EncounterConsequenceLibrary.Stat.Hunger );
                    consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                    encounterController.continueToEncounter(618);
                }
                return;
            case 6111:                                                          // Shaman Lake, Louhi Support
                // Same rule again, so 616 and 6111 behave identically on button two.
                if(playerStatistics.hunger < springGiveFoodAmount){
                    encounterController.continueToEncounter(6181);
                    consequenceLibrary.addStat(1, EncounterConsequenceLibrary.Stat.Health);
                }
                else{
                    consequenceLibrary.removeStat(springGiveFoodAmount, EncounterConsequenceLibrary.Stat.Hunger );
                    consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                    encounterController.continueToEncounter(618);
                }
                return;
            case 631:                                                           // Shaman Lake, Louhi
                nakkiController.StopAnimating();
                encounterController.flavourTextHolder.text = "You recite the shaman's ritual and call upon Ahti. “Lord of the depths, may your healing waters course through my veins”. You feel invigorated as you prepare to slay Louhi. \n (+2 health when your health is 2 for the first time)";
                combatController.launchLouhiIsDeadEncounter = true;
                // The Ahti choice gives +3 health, launchLouhiIsDeadEncounter and ahtiBlessing. It
                // adds no attack or defence bonus here.
                combatController.ahtiBlessing = true;
                encounterController.imageHolder.sprite = getImage("en_eyes_blue");
                consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                break;
            case 690:                                                           // Shaman Lake, Netherfolk combat
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = false;
                break;
            default:
                Debug.Log("EncounterButtonHandler: button2Click() defaulted.");
                break;
        }
        // Reached by every case that breaks, including default. Jump cases return before this
        // line.
        encounterController.endEncounter();
    }

    // Third button of the encounter
    public void button3Click(){
        // Option three follows the same steps as option two: tick, refresh, clear the text, record
        // button 3, then run the switch on the encounter id.
        if(AudioManager.instance != null)
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
        refreshEncounter();
        clearFlavourText();
        encounterController.buttonThatWasPressed = 3;
        switch(launchedEncounter.id){
            case 10:                                                            // LAKE, lake
                // Praising Tapio adds 1 defence and lights the tapioBless indicator. The text
                // frames the bonus as lasting for the next combat.
                playerStatistics.bonusDefense++;
                encounterController.imageHolder.sprite = getImage("en_sisu_forest_02");
                encounterController.flavourTextHolder.text = "You praise <b> Tapio, the God of Forest </b> \n for this safe haven. \n (+1 defence in next combat)";
                hudStatsController.activateIndicator(HudStatsController.tapioBless);
                break;
            case 20:                                                            // LAKE, Earthfolk
                // Refusing costs nothing and changes no stat.
                encounterController.flavourTextHolder.text = "You refuse to share your hard-earned food and you leave the Earthfolk empty-handed. He looks at you somberly and limps into the distance.";
                break;
            case 30:                                                            // LAKE, hiisi
                // setBasicAttackOptionsDefense trades one point of attack for one of defence right
                // away, the mirror of the charge helper.
                this.setBasicAttackOptionsDefense();
                break;
            case 80:                                                            // Birch Swamp, Earthfolk
                this.setBasicAttackOptionsDefense();
                break;
            case 112:                                                           // HIISI CAVE
                this.setBasicAttackOptionsDefense();
                break;
            case 170:                                                           // OMEN SWAMP, Hiisi
                encounterController.imageHolder.sprite = getImage("en_hiisi_swamp_03");
                this.setBasicAttackOptionsDefense();
                break;
            case 201:                                                           // ELVEN MEADOW, Spider
                this.setBasicAttackOptionsDefense();
                break;
            case 190:                                                           // ELVEN MEADOW, Spider
                this.setBasicAttackOptionsDefense();
                break;
            case 240:                                                           // SWAMP, Combat
                this.setBasicAttackOptionsDefense();
                break;
            case 250:                                                           // ELFIN OUTPOST, Elf attack
                this.setBasicAttackOptionsDefense();
                break;
            case 280:                                                           // ELFIN OUTPOST, Knights
                this.setBasicAttackOptionsDefense();
                break;
            case 290:                                                           // ELFIN OUTPOST, elk
                encounterController.flavourTextHolder.text = "You start charging into battle, but the elk is alerted and sprints to safety.";
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_birchswamp_03");
                break;
            case 300:                                                           // ELFIN OUTPOST, elk
                // The only option on 300 with a stat penalty: -1 attack, -1 defence and the wet
                // indicator.
                encounterController.flavourTextHolder.text = "You charge in to strike the elk, but your balance fails and you sink into the cold and murky waters of the mire. The beast rises from the swamp and escapes out of your reach. \n (-1 attack, -1 defence to next battle)";
                playerStatistics.bonusAttack--;
                playerStatistics.bonusDefense--;
                hudStatsController.activateIndicator(HudStatsController.wet);
                encounterController.imageHolder.sprite = getImage("en_elkofhiisi_swamp_03");
                break;
            case 310:                                                           // ELFIN OUTPOST, elk
                AudioManager.instance.PlaySingle(AudioManager.instance.elkCharge);
                encounterController.flavourTextHolder.text = "You raise your spear and charge to combat! \n (+1 attack)";
                // +1 attack is applied directly, and the elk-charge sound plays as the fight
                // begins.
                playerStatistics.bonusAttack += 1;
                encounterController.imageHolder.sprite = getImage ("en_elkofhiisi_swamp_angry_02");
                break;
            case 3411:
                // If hiisiBoySaved is true, play goes to 343 (the forge, then 341 leaving for the
                // lake). If false, it goes to the 342 fight with the Tyrant. Returning keeps the
                // encounter open for the chosen follow-up.
                if(hiisiBoySaved){
                    encounterController.continueToEncounter(343);
                }
                else{
                    encounterController.continueToEncounter(342);
                }
                return; 
            case 370:                                                           // BIRCH SWAMP, Earthfolk robber
                this.setBasicAttackOptionsDefense();
                break;
            case 381:                                                           // BIRCH SWAMP, Netherfolk encounter
                this.setBasicAttackOptionsDefense();
                break;
            case 391:                                                           // BIRCH SWAMP, Netherfolk encounter
                this.setBasicAttackOptionsDefense();
                break;
            case 430:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 440:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 450:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground. Your little friend lets a sigh of relief once the threat is behind you. ";
                break;
            case 460:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 470:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "The ground shakes and a horrific decaying hand grips you with unnatural strength! You stepped too close to the resting place of the Netherfolk and you're ambushed by the restless dead.";
                encounterController.imageHolder.sprite = getImage("en_netherfolk_01");
                combatController.tonttuGivesHintAfterCombat = true;
                break;
            case 480:                                                           // DEAD LAND, Netherfolk encounter
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground.";
                break;
            case 580:                                                           // FOREST, Treebunny chase
                this.setBasicAttackOptionsDefense();
                break;
            case 610:                                                           // Shaman Lake, Louhi Spring
                // Button three on the spring leads to 613, whose button one raises the skill reset
                // flag.
                encounterController.continueToEncounter(613);
                return;
            case 616:                                                          // Shaman Lake, Louhi encounter no-food-1.5
                // The third option on 616 just moves on with no stat change.
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 6111:                                                          // Shaman Lake, Louhi encounter no-food-0
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break;
            case 631:                                                           // Shaman Lake, Louhi
                nakkiController.StopAnimating();
                encounterController.flavourTextHolder.text = "You recite the shaman's ritual and call upon Tapio. “Father of the Forest, may your guidance protect me from foe”. You feel safeguarded as you prepare to slay Louhi. \n (+3 defence)";
                combatController.launchLouhiIsDeadEncounter = true;
                // The Tapio choice gives +3 defence, +3 health, launchLouhiIsDeadEncounter and
                // tapioBlessing.
                playerStatistics.bonusDefense += 3;
                encounterController.imageHolder.sprite = getImage("en_eyes_green");
                consequenceLibrary.addStat(3, EncounterConsequenceLibrary.Stat.Health);
                combatController.tapioBlessing = true;
                break;
            case 690:                                                           // Shaman Lake, Netherfolk combat
                encounterController.flavourTextHolder.text = "You hear the ground grumbling and cracking nearby and run to safety, barely avoiding the dead rising from the ground. Your little friend lets a sigh of relief once the threat is behind you. ";
                break;
            default:
                Debug.Log("EncounterButtonHandler: button3Click() defaulted.");
                break;
        }
        encounterController.endEncounter();
    }

    // Fourth button of the encounter
    public void button4Click(){
        // Option four follows the same steps as the other options and records button 4. Only a few
        // encounters handle it; any other id logs the default message and ends the encounter.
        if(AudioManager.instance != null)
            AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
        refreshEncounter();
        clearFlavourText();
        encounterController.buttonThatWasPressed = 4;
        switch(launchedEncounter.id){
            case 10:                                                            // LAKE, lake
                encounterController.flavourTextHolder.text = "This is no time to stop. You keep on walking.";
                break;
            case 20:                                                            // LAKE, Earthfolk
                // Encounter 20 is not expected to show a fourth button. If it does, only a log
                // line is written and the encounter ends.
                Debug.Log("No button should be present!");
                break;
            case 80:                                                            // Birch Swamp, Earthfolk robber
                // A player with hunger under 4 cannot pay the robber, so the fight variant 81
                // opens. With hunger 4 or more, the player pays 4 (-2 food), and the current music
                // is stopped and replaced by world music. For example, hunger 4 drops to 0 and the
                // encounter ends.
                if(playerStatistics.hunger < earthfolkRobberGiveFoodAmount){
                    encounterController.continueToEncounter(81);
                    return;
                }
                else{
                    encounterController.flavourTextHolder.text = "You have no desire to spill blood, so you hand over a morsel of meat for the greedy Earthfolk. You continue your trail onwards and leave the robber to feast on the stolen goods. \n (-2 food)";
                    consequenceLibrary.removeStat(earthfolkRobberGiveFoodAmount, EncounterConsequenceLibrary.Stat.Hunger);
                    AudioManager.instance.musicSource.Stop();
                    AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
                }
                break;
            case 370:                                                           // BIRCH SWAMP, Earthfolk robber
                if(playerStatistics.hunger < earthfolkRobberGiveFoodAmount){
                    // Encounter 370 follows the same rule as 80, with 371 as its fight variant.
                    encounterController.continueToEncounter(371);
                    return;
                }
                else{
                    encounterController.flavourTextHolder.text = "You have no desire to spill blood, so you hand over a morsel of meat for the greedy Earthfolk. You continue your trail onwards and leave the robber to feast on the stolen goods. \n (-2 food)";
                    consequenceLibrary.removeStat(earthfolkRobberGiveFoodAmount, EncounterConsequenceLibrary.Stat.Hunger);
                    AudioManager.instance.musicSource.Stop();
                    AudioManager.instance.PlayLoopMusic(AudioManager.instance.worldMusic);
                }
                break;
               case 610:                                                          // Shaman Lake, Louhi encounter no-food-1
                // The fourth option on the spring leaves without any cost or gain.
                encounterController.flavourTextHolder.text = "You travel onwards.";
                encounterController.imageHolder.sprite = getImage("en_spring_01");
                break; 
            default:
                Debug.Log("EncounterButtonHandler: button4Click() defaulted.");
                break;
        }
        encounterController.endEncounter();
    }

    // Check whether we should launch combat or not. Called when continuing after an encounter
    private void checkShouldWeLaunchCombat(int buttonSent){
        // Maps the recorded button number to the matching btnNIsCombat flag on
        // EncounterController. Any number outside 1 to 4 logs a warning and never launches combat.
        bool shouldWeLaunch = false;
        if(buttonSent == 1){
            if(encounterController.btn1IsCombat)
                shouldWeLaunch = true;
        }else if(buttonSent == 2){
            if(encounterController.btn2IsCombat)
                shouldWeLaunch = true;
        }else if(buttonSent == 3){
            if(encounterController.btn3IsCombat)
                shouldWeLaunch = true;
        }else if(buttonSent == 4){
            if(encounterController.btn4IsCombat)
                shouldWeLaunch = true;
        }else{
            Debug.LogWarning("checkShouldWeLaunchCombat | IF-ElSE defaulted because buttonSent doesn't match");
        }
        // Combat needs both a combat-flagged button and an enemy on the encounter. If either is
        // missing, only the reset of encounter combat info at the end runs, and that reset runs in
        // both cases.
        if(launchedEncounter.enemy != null && shouldWeLaunch){

            // Ambient sounds are switched off for combat. The music is replaced by the combat loop
            // only when nothing is playing, so a track already started by an encounter (such as
            // 111) carries on into the fight.
            AudioManager.instance.playAmbients = false;

            if(!AudioManager.instance.musicSource.isPlaying){
                AudioManager.instance.musicSource.Stop();
                AudioManager.instance.PlayLoopMusic(AudioManager.instance.combatMusic);
            }
            
            // Do fade out
            StartCoroutine(fadeTransitionController.fadeInAndOut(FadeTransitionController.FADE_FAST, FadeTransitionController.FADE_FAST, combatTransitionTime));

            // Launch combat
            combatController.setupCombat(launchedEncounter.enemy);
            // setupCombat receives the enemy before startCombat's coroutine starts. The fade
            // coroutine, given combatTransitionTime, runs alongside it on this MonoBehaviour.
            StartCoroutine(combatController.startCombat());


            // Vellamo's blessing handling
            if(playerStatistics.vellamoBlessing1 && !playerStatistics.vellamoBlessing2){
                // The Vellamo base bonuses are static fields on PlayerStatistics, so they stay in
                // effect for later combats until changed elsewhere. Blessing1 alone gives 4 and 4,
                // and blessing2 alone gives 5 and 4. With both flags or neither, the values are
                // left as they are.
                PlayerStatistics.BASE_BONUS_ATT = 4;
                PlayerStatistics.BASE_BONUS_DEF = 4;
            } else if(!playerStatistics.vellamoBlessing1 && playerStatistics.vellamoBlessing2){
                PlayerStatistics.BASE_BONUS_ATT = 5;
                PlayerStatistics.BASE_BONUS_DEF = 4;
            }
            
        }
        // Reset encounter information
        encounterController.resetEncounterCombatInfo();
    }

    // Get sprite from resources folder
    public Sprite getImage(string imageName){
        // Sprites are looked up under Resources/Sprites/Encounters by bare name, without
        // extension. Resources.Load returns null for a missing asset instead of throwing, so
        // callers can receive null either way.
        string path = "Sprites/Encounters/" + imageName;
        try{
            Sprite sprite = Resources.Load<Sprite>(path);
            return sprite;
        }catch(Exception e){
            // Any exception from loading is logged and turned into a null return.
            Debug.Log(e);
        }
        return null;
    }

    // Helper method to set the same flavour text as the majority of combat encounters
    private void setBasicAttackOptionsAttack(){
        // Writes text only and changes no stat.
        encounterController.flavourTextHolder.text = "You attack the enemy.";
    }

    // Helper method to set the same flavour text as the most common Sisu encounter
    private void setBasicAttackOptionsCharge(){
        // The change applies immediately on PlayerStatistics, before any combat starts. For
        // example, bonusAttack 0 and bonusDefense 1 become 1 and 0.
        encounterController.flavourTextHolder.text = "You let out a mighty battle cry and charge into combat. \n (+1 attack, -1 defence)";
        playerStatistics.bonusAttack += 1;
        playerStatistics.bonusDefense -= 1;
    }

    // Helper method to set the same flavour text as the most common Sisu encounter
    private void setBasicAttackOptionsDefense(){
        // The mirror of the charge helper. For example, bonusAttack 1 and bonusDefense 0 become 0
        // and 1.
        encounterController.flavourTextHolder.text = "You are prepared for anything. \n (+1 defence, -1 attack)";
        playerStatistics.bonusAttack -= 1;
        playerStatistics.bonusDefense += 1;
    }

}
