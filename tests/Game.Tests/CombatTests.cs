using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Fights from an encounter to victory or defeat, played through the host's Map scene, and the rules they rest on.
// Where a rule needs a sure outcome, the game's own debug keys (GameController.isDebug) tilt the dice sums:
// Alpha1/Alpha2 raise the player's attack/defence, Alpha3/Alpha4 the enemy's, K kills the enemy, D and F take and give
// a heart.
public class CombatTests
{
    // The first fight of a new game: quest 0's old lady leads to the easy wolf; the combat tutorial steps through its
    // three turns with fixed dice, each step on its paused panel.
    [Fact]
    public void theFirstFightRunsTheCombatTutorialToVictory()
    {
        Play play = startQuest();
        play.run("click MapEncounter-1");
        waitFor(play, () => play.shown("EncounterButton1"));
        // Five choices of the first option lead into the fight.
        play.run("click EncounterButton1", "click EncounterButton1", "click EncounterButton1", "click EncounterButton1", "click EncounterButton1");
        waitFor(play, () => play.shown("CombatTutorialText"));
        string screen = play.run("show");
        Assert.Contains("image CombatBackground: combat_lake_", screen);
        Assert.Contains("image playerCombatHP6", screen);
        Assert.Contains("image enemyHP2", screen);
        Assert.Contains("text PlayerModifierText: \"+3\"", screen);
        Assert.Contains("text EnemySkillName: \"Dodge\"", screen);
        Assert.Contains("text CombatTutorialText: \"Your turn to attack.", screen);
        // The panel pauses the game until it is continued.
        float paused = Time.time;
        play.run("wait 2");
        Assert.Equal(paused, Time.time);

        play.run("click CombatTutorialContinue", "click ThrowButton", "wait 3", "click CombatTutorialContinue", "wait 3");
        screen = play.run("click CombatTutorialContinue", "wait 2", "click CombatTutorialContinue", "wait 1", "show");
        Assert.Contains("image playerDie1: dice_red_atlas_4", screen);
        Assert.Contains("image playerDie2: dice_red_atlas_5", screen);
        Assert.Contains("text PlayerSumText: \"12\"", screen);
        Assert.Contains("text EnemySumText: \"8\"", screen);
        // Only the skill the tutorial names can be chosen.
        Assert.False(interactable(play, "skill1"));
        Assert.True(interactable(play, "skill2"));
        Assert.False(interactable(play, "skill3"));

        play.run("click CombatTutorialContinue", "click skill2", "wait 3", "click CombatTutorialContinue", "wait 3");
        Assert.Contains("text CombatTutorialText: \"Your attack is higher, so it hits.", play.run("show"));
        play.run("click CombatTutorialContinue", "wait 3");
        // Hearts empty from number 1 upward: the hit takes enemyHP1 and leaves enemyHP2 full.
        Assert.False(heartFull(play, "enemyHP1"));
        Assert.True(heartFull(play, "enemyHP2"));
        play.run("click CombatTutorialContinue", "wait 3");

        play.run("click CombatTutorialContinue", "click ThrowButton", "wait 3", "click CombatTutorialContinue", "wait 3");
        play.run("click CombatTutorialContinue", "wait 3", "click CombatTutorialContinue", "click skill1", "wait 3");
        play.run("click CombatTutorialContinue", "wait 3", "click CombatTutorialContinue", "wait 3", "click CombatTutorialContinue", "wait 3");

        play.run("click CombatTutorialContinue", "click ThrowButton", "wait 3", "click CombatTutorialContinue", "wait 3");
        play.run("click CombatTutorialContinue", "wait 2", "click CombatTutorialContinue", "click skill3", "wait 3");
        screen = play.run("click CombatTutorialContinue", "wait 3", "click CombatTutorialContinue", "wait 1", "show");
        Assert.Contains("text VictoryText: \"Victory!\"", screen);

        screen = play.run("wait 6", "show");
        Assert.DoesNotContain("CombatBackground", screen);
        Assert.Contains("text HungerTutorial: \"Every move on the map costs food.", screen);
        Assert.Contains("sound MusicSource: world playing", screen);
        // The tutorial fight ends with all six hearts.
        Assert.Equal(1, PlayerPrefs.GetInt("combatTutorialFinished"));
        Assert.Equal(6, play.get<PlayerStatistics>("PlayerStatistics").health);
        Assert.Empty(Engine.errors);
    }

    // Quest 1's first wolf, met on the map with one heart left: the enemy-skill tutorial of the first turn closes
    // when a skill is chosen, and the lost defence ends the fight on the death panel; "Try again" restarts the quest.
    [Fact]
    public void aFightLostEndsOnTheDeathPanel()
    {
        Play play = new Play();
        play.run("wait 4", "click QuestStartButton", "key RightArrow", "wait 4", "click SkillButton", "wait 3");
        play.run("click QuestStartButton", "click QuestStartButton", "click QuestStartButton", "wait 1");
        // Five presses of D take six hearts down to one.
        play.run("key D", "key D", "key D", "key D", "key D", "wait 3", "click MapEncounter-1");
        waitFor(play, () => play.shown("EncounterButton1"));
        string screen = play.run("show");
        Assert.Contains("button EncounterButton1 \"Attack\"", screen);
        Assert.Contains("button EncounterButton2 \"Battle cry\"", screen);
        Assert.Contains("button EncounterButton3 \"Prepare your defences\"", screen);

        play.run("click EncounterButton1", "click EncounterButton1");
        waitFor(play, () => play.shown("ThrowButton"));
        Assert.True(play.shown("EnemySkillTutorialText"));
        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill2"));
        play.run("click skill2");
        Assert.False(play.shown("EnemySkillTutorialText"));

        waitFor(play, () => play.shown("ThrowButton"));
        Assert.Contains("Start defending", play.run("show"));
        // Thirty presses of Alpha3 raise the enemy's attack far enough that the defence surely
        // fails.
        press(play, "Alpha3", 30);
        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill2"));
        play.run("click skill2");
        waitFor(play, () => play.shown("DeathPanel"));
        screen = play.run("show");
        Assert.Contains("text DeathText: \"You have died.\"", screen);
        Assert.Contains("button RestartButton \"Try again\"", screen);
        Assert.True(play.get<PlayerStatistics>("PlayerStatistics").dead);
        // The one heart left was the sixth, since hearts empty from number 1 upward.
        Assert.False(heartFull(play, "playerHP6"));
        // The heart animation still running when the hearts are cleared (CombatController.cs:4414) is the only error.
        Assert.All(Engine.errors, e => Assert.Contains("removeHealthCoroutine", e));

        // Restarting the quest refills every heart.
        screen = play.run("click RestartButton", "wait 6", "show");
        Assert.Contains("<b>Ahti, the God of Waters</b>", screen);
        Assert.True(heartFull(play, "playerHP6"));
    }

    // Quick combat, turned on in the options once the tutorial fight is over: the dice are thrown without the button.
    [Fact]
    public void quickCombatThrowsTheDiceWithoutTheThrowButton()
    {
        Play play = startQuest();
        // As the tutorial fight leaves it (see the first test): the options' quick-combat toggle opens only then.
        PlayerPrefs.SetInt("combatTutorialFinished", 1);
        play.run("click EscButton", "click OptionsButton", "click QuickCombatToggle", "click ResumeButton");
        Assert.Equal(1, PlayerPrefs.GetInt("setting_quickcombat"));

        fight(play, 30);
        Assert.False(play.shown("ThrowButton"));
        waitFor(play, () => interactable(play, "skill1"));
        Assert.True(play.shown("playerDie2"));
        Assert.True(play.shown("enemyDie2"));
    }

    // The first status icon (the hiisi's regeneration) opens the status tutorial; hovering the icon shows its text
    // and closes the tutorial for good.
    [Fact]
    public void theFirstStatusIconOpensTheStatusTutorial()
    {
        Play play = startQuest();
        fight(play, 170);
        string screen = play.run("show");
        Assert.Contains("image regeneration_Enemy: regeneration", screen);
        Assert.Contains("text CombatStatusTutorial: \"The enemy has a new status.", screen);

        screen = play.run("hover regeneration_Enemy", "show");
        Assert.Contains("text StatusText: \"Regeneration:  /  Successful defence heals for 1 at 1 health (once per combat)\"", screen);
        Assert.DoesNotContain("CombatStatusTutorial", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("CombatStatusTutorialFinished"));
        Assert.DoesNotContain("StatusText", play.run("leave regeneration_Enemy", "show"));
    }

    // Status icons stand in a row beside each side's portrait: when one goes, the later icons of its own side close the
    // gap, and the other side's icons stay where they are.
    [Fact]
    public void aStatusIconLeavingClosesTheGapOnItsOwnSideOnly()
    {
        Play play = startQuest();
        fight(play, 170);
        CombatIndicatorController indicators = play.get<CombatIndicatorController>("HudController");
        // false is the enemy side (names ending in _Enemy) and true the player's. Enemy row:
        // regeneration 0, bleed 1. Player row: vulnerable 0, horrified 1.
        indicators.activateIndicator(CombatIndicatorController.bleed, false);
        indicators.activateIndicator(CombatIndicatorController.vulnerable, true);
        indicators.activateIndicator(CombatIndicatorController.horrified, true);
        Vector3 regeneration = play.get<Transform>("regeneration_Enemy").position;
        Vector3 horrified = play.get<Transform>("horrified").position;

        // Removing regeneration at 0 moves bleed from 1 to 0 and onto regeneration's x. Horrified
        // stays at 1 on the player's row and does not move.
        indicators.deactivateIndicator(CombatIndicatorController.regeneration, false);
        Assert.Equal(0, play.get<CombatIndicatorScript>("bleed_Enemy").positionInMap);
        Assert.Equal(regeneration.x, play.get<Transform>("bleed_Enemy").position.x, 3);
        Assert.Equal(1, play.get<CombatIndicatorScript>("horrified").positionInMap);
        Assert.Equal(horrified, play.get<Transform>("horrified").position);
    }

    // A beaten enemy's consequences: Näkki, the boss of quest 1, finishes the quest; the hiisi boss leads on to its
    // next encounter.
    [Fact]
    public void beatenBossesLeadToTheQuestEndOrTheirNextEncounter()
    {
        Play play = startQuest();
        EncounterController encounters = play.get<EncounterController>("EncounterController");
        // startEncounter opens an encounter by id without a map click.
        encounters.startEncounter(50);
        play.run("click EncounterButton1", "click EncounterButton1", "click EncounterButton1");
        waitFor(play, () => play.shown("ThrowButton"));
        play.run("key K", "wait 7");
        Assert.True(play.shown("QuestFinishPanel"));
        Assert.False(play.shown("CombatBackground"));

        encounters.startEncounter(112);
        play.run("click EncounterButton1", "click EncounterButton1");
        waitFor(play, () => play.shown("ThrowButton"));
        string screen = play.run("key K", "wait 7", "show");
        Assert.Contains("text EncounterTitle: \"The amulet\"", screen);
        Assert.Empty(Engine.errors);
    }

    // Damage and healing: the hiisi's Sharp Claws hit costs a heart on the combat view and on the map HUD and makes the
    // player bleed; two turns later the bleed costs one more heart and its icon goes; a heal gives a heart back.
    [Fact]
    public void hitsBleedAndHealsChangeTheHeartsOnBothViews()
    {
        Play play = startQuest();
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        fight(play, 170);
        turn(play, "skill2");

        // The enemy's attack is raised so the hiisi's hit lands.
        press(play, "Alpha3", 30);
        turn(play, "skill2");
        Assert.Equal(5, stats.health);
        Assert.False(heartFull(play, "playerCombatHP1"));
        Assert.True(heartFull(play, "playerCombatHP2"));
        Assert.False(heartFull(play, "playerHP1"));
        Assert.True(play.shown("bleed"));

        // No heart is lost on the turn right after the hit, because the bleed has not ticked yet.
        turn(play, "skill2");
        Assert.Equal(5, stats.health);
        // Raising the player's defence makes the hiisi's attack fail, so the drop to 4 comes from
        // the bleed alone.
        press(play, "Alpha2", 30);
        turn(play, "skill2");
        Assert.Equal(4, stats.health);
        Assert.False(heartFull(play, "playerCombatHP2"));
        Assert.False(heartFull(play, "playerHP2"));
        Assert.False(play.shown("bleed"));

        // F gives a heart back: health goes from 4 to 5, refilling heart 2, the last one emptied.
        play.run("key F", "wait 1");
        Assert.Equal(5, stats.health);
        Assert.True(heartFull(play, "playerCombatHP2"));
        Assert.True(heartFull(play, "playerHP2"));
    }

    // A skill's preview and choice: Reckless charge previews and throws two more attack dice; Warding spell previews
    // +2 defence and the -2 it costs the next attack, which the next attack's modifier then shows.
    [Fact]
    public void aSkillAddsItsDiceAndModifiers()
    {
        Play play = startQuest();
        fight(play, 30);
        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill3"));
        play.run("hover skill3");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("hoverDie").Length);
        play.run("leave skill3");
        Assert.Empty(GameObject.FindGameObjectsWithTag("hoverDie"));
        play.run("click skill3", "wait 3");
        // Two base dice plus Reckless charge's two: playerDie4 is shown, with no fifth die.
        Assert.True(play.shown("playerDie4"));
        Assert.False(play.shown("playerDie5"));

        waitFor(play, () => play.shown("ThrowButton"));
        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill1"));
        string screen = play.run("hover skill1", "show");
        Assert.Contains("text PlayerModifierText: \"+2\"", screen);
        Assert.Contains("text PlayerGhostHoverOverText: \"-2\"", screen);
        play.run("click skill1", "leave skill1");

        waitFor(play, () => play.shown("ThrowButton"));
        Assert.Contains("text PlayerModifierText: \"+1\"", play.run("show"));
    }

    // Cooldowns: Feral bite (cooldown 2), chosen in round 1, is closed in rounds 2 and 3 with the turns left on its
    // overlay, and open again in round 4.
    [Fact]
    public void aSkillOnCooldownWaitsItsRounds()
    {
        Play play = startQuest();
        // Skill 312 is Feral bite and appears as skill4.
        play.get<PlayerStatistics>("PlayerStatistics").addAttSkill(312);
        fight(play, 30);
        // Raising the enemy's defence keeps the player's attacks from ending the fight before
        // round 4.
        press(play, "Alpha4", 30);
        // A round is an attack turn followed by a defence turn.
        turn(play, "skill4");
        turn(play, "skill2");

        foreach (int turnsLeft in new[] { 2, 1 })
        {
            press(play, "Alpha4", 30);
            play.run("click ThrowButton");
            waitFor(play, () => interactable(play, "skill1"));
            Transform skill = play.get<Transform>("skill4");
            Assert.False(interactable(play, "skill4"));
            // Child 5 is the cooldown overlay. Its number sprite shows the turns left: 2 in round
            // 2, 1 in round 3.
            Assert.True(skill.GetChild(5).gameObject.activeSelf);
            Assert.Equal("numbers_" + turnsLeft, skill.GetChild(5).GetChild(0).GetComponent<Image>().sprite.name);
            play.run("click skill1");
            waitFor(play, () => play.shown("ThrowButton"));
            turn(play, "skill2");
        }

        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill1"));
        Assert.True(interactable(play, "skill4"));
        Assert.False(play.get<Transform>("skill4").GetChild(5).gameObject.activeSelf);
    }

    // The enemy's skill by round in a fight: the boxes show the wolf's next skills, the skill of the turn adds its
    // dice (Dodge one defence die, Wild strike one attack die), and each turn the spent box leaves.
    [Fact]
    public void theEnemyUsesAndShowsItsSkillOfTheRound()
    {
        Play play = startQuest();
        fight(play, 30);
        // Sorted by name, the boxes follow their position: two per round for the next two rounds.
        Assert.Equal(new[] { "Dodge", "Wild strike", "Dodge", "Ferocious attack" }, enemySkillBoxes());

        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill2"));
        // Dodge adds one enemy defence die, previewed as a single hoverDie2, and the enemy's third
        // die appears.
        Assert.Single(GameObject.FindGameObjectsWithTag("hoverDie2"));
        play.run("click skill2", "wait 3");
        Assert.True(play.shown("enemyDie3"));

        waitFor(play, () => play.shown("ThrowButton"));
        Assert.Equal(new[] { "Wild strike", "Dodge", "Ferocious attack" }, enemySkillBoxes());
        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, "skill2"));
        Assert.Equal("dice_red_atlas_0", GameObject.FindGameObjectsWithTag("hoverDie2").Single().GetComponent<Image>().sprite.name);
        play.run("click skill2", "wait 3");
        Assert.True(play.shown("enemyDie3"));
        waitFor(play, () => play.shown("ThrowButton"));
        // After the second turn one more box has left and the pair for two rounds ahead has
        // arrived: 3 - 1 + 2 = 4.
        Assert.Equal(new[] { "Dodge", "Ferocious attack", "Dodge", "Wild strike" }, enemySkillBoxes());
    }

    // A new game with quest 0 accepted, on the map.
    private static Play startQuest()
    {
        Play play = new Play();
        play.run("wait 4", "click QuestStartButton", "wait 2");
        return play;
    }

    // Opens an encounter and takes its first option into the fight, until the first throw can be made.
    private static void fight(Play play, int encounter)
    {
        play.get<EncounterController>("EncounterController").startEncounter(encounter);
        play.run("click EncounterButton1", "click EncounterButton1");
        // Quick combat throws at once, so playerDie1 also ends the wait.
        waitFor(play, () => play.shown("ThrowButton") || play.shown("playerDie1"));
    }

    // One turn: throw, choose the skill, and wait for the next turn's throw.
    private static void turn(Play play, string skill)
    {
        play.run("click ThrowButton");
        waitFor(play, () => interactable(play, skill));
        play.run("click " + skill);
        waitFor(play, () => play.shown("ThrowButton"));
    }

    private static void press(Play play, string key, int times)
    {
        for (int i = 0; i < times; i++)
        {
            play.run("key " + key);
        }
    }

    private static void waitFor(Play play, Func<bool> condition)
    {
        // At most 120 waits of 0.25 s, which is 30 seconds of game time, before the final assert
        // fails.
        for (int i = 0; i < 120 && !condition(); i++)
        {
            play.run("wait 0.25");
        }
        Assert.True(condition());
    }

    private static bool interactable(Play play, string name)
    {
        // A hidden button counts as not interactable.
        return play.shown(name) && play.get<Button>(name).IsInteractable();
    }

    // A heart is full while its fill (child 0) is shown.
    private static bool heartFull(Play play, string name)
    {
        return play.get<Transform>(name).GetChild(0).gameObject.activeSelf;
    }

    private static string[] enemySkillBoxes()
    {
        // Names end in the box's position, so sorting by name gives the row from left to right.
        return GameObject.FindGameObjectsWithTag("EnemySpecialHover").OrderBy(b => b.name)
            .Select(b => b.GetComponent<EnemySpecialHover>().skillNameText.text).ToArray();
    }
}
