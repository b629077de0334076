using System.Linq;
using UnityEngine;
using Xunit;

// Playing a quest on the map: travel, encounters and their consequences, hunger.
public class MapTests
{
    // Quest 0's first node: the move, the shaman's story (70 -> 71 -> 72 -> 73) and its wolf, which the debug key K wins.
    private static readonly string[] travel = { "wait 4", "click QuestStartButton", "click MapEncounter-1", "wait 5", "show" };
    private static readonly string[] story = { "click EncounterButton1", "click EncounterButton1", "click EncounterButton1", "show" };
    private static readonly string[] fight = { "click EncounterButton1", "click EncounterButton1", "wait 4", "show",
        "click CombatTutorialContinue", "key K", "wait 6", "show" };

    [Fact]
    public void questZerosFirstNodeOpensTheShamansStoryAndItsFightThenOffersTheNextNode()
    {
        // One Play carries state from run to run, so the three runs below continue a single game.
        Play play = new Play();
        string arrival = play.run(travel);
        string chain = play.run(story);
        // Each "show" opens a block with this header. So screens[0] is the text before the first
        // block, and screens[n] is the n-th "show": one from travel, one from the story, two from
        // the fight.
        string[] screens = (arrival + chain + play.run(fight)).Split("== Map at ");

        // Travel: one food, the player at the node, the encounter open and the skill button locked.
        Assert.Contains("text EncounterTitle: \"A mysterious old lady\"", screens[1]);
        Assert.Contains("image EncounterImage: en_shaman_forest_01", screens[1]);
        Assert.Contains("button EncounterButton1 \"“Who are you? How do you know that?”\"", screens[1]);
        Assert.DoesNotContain("EncounterButton2", screens[1]);
        // The food icons pin the hunger after one move (10 → 9), the same frames the offered-node
        // test checks for foodIcon6.
        Assert.Contains("image foodIcon6: food_icons_atlas_2", screens[1]);
        // The player stands at the node's position, not at the start of (6.00, 0.00, 0.50) seen in
        // the death test.
        Assert.Contains("sprite Player: player at (4.18, 0.00, 0.36)", screens[1]);
        Assert.Contains("button SkillButton \"Skills\" (not interactable)", screens[1]);

        // The chain ends at 73, whose button leads to combat.
        Assert.Contains("We have no choice but to defend ourselves.", screens[2]);
        Assert.Contains("button EncounterButton1 \" Continue \" [consequence_indicators_5]", screens[2]);

        // Continue: the encounter closes and the fight with the wolf begins.
        Assert.DoesNotContain("EncounterTitle", screens[3]);
        Assert.Contains("image CombatBackground: combat_lake_2", screens[3]);
        Assert.Contains("text EnemyHealthText: \"2\"", screens[3]);

        // After the fight the next node is offered, with the path to it, and the skill button is usable again.
        Assert.DoesNotContain("CombatBackground", screens[4]);
        Assert.Contains("sprite MapEncounter-2: icon_atlas_11 at (2.00, 0.00, 0.00)", screens[4]);
        Assert.Contains("sprite Path(2.00, 0.00, 0.00): path_current", screens[4]);
        // Carriage returns are stripped so the "\n" anchor matches on any line ending. The newline
        // right after "Skills" proves that no "(not interactable)" suffix follows.
        Assert.Contains("button SkillButton \"Skills\"\n", screens[4].Replace("\r", ""));
        // The component is read directly, because the screen text shows a node's sprite whether or
        // not it is offered.
        Assert.True(play.get<MapEncounterScript>("MapEncounter-2").isClickable);
        // Errors logged by the game fail the test even when every assertion holds.
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void questZeroEndsAtTheSacredStonesAndOpensAhtisQuest()
    {
        Play play = new Play();
        // Replays quest 0's first node in one run, so the clicks below start at node 1 after the
        // wolf.
        play.run(travel.Concat(story).Concat(fight).ToArray());
        string end = play.run("click MapEncounter-2", "wait 5", "show", "click EncounterButton1", "click EncounterButton1", "wait 1",
            "click MapEncounter-3", "wait 5", "show", "click EncounterButton1", "click EncounterButton1", "show",
            "click EncounterButton1", "wait 6", "click SkillButton", "wait 1", "show");
        // Four "show"s give screens[1] node 2, screens[2] node 3, screens[3] its last page and
        // screens[4] the screen after the skill button.
        string[] screens = end.Split("== Map at ");

        Assert.Contains("button EncounterButton1 \"Fish\" [+4 consequence_indicators_0]", screens[1]);
        Assert.Contains("text EncounterFlavourText: \"“The Sacred Stones, a most promising site", screens[2]);
        Assert.Contains("image EncounterImage: en_shaman_bottle_01", screens[3]);
        Assert.Contains("button EncounterButton1 \"Continue\"", screens[3]);

        // Quest 1 begins with Ahti's story: three pages, his picture.
        Assert.Equal(1, play.get<PlayerStatistics>("PlayerStatistics").questId);
        Assert.Contains("text QuestStartPanel: \"“Greetings, ground dweller!", screens[4]);
        Assert.Contains("image QuestGodImage: boxahti", screens[4]);
        Assert.Contains("button QuestStartButton \"Continue\"", screens[4]);
        // Two clicks page through the story; the third page carries the accept button.
        string accept = play.run("click QuestStartButton", "click QuestStartButton", "show");
        Assert.Contains("“The water maidens have gone missing at <b>Black Lake</b>.", accept);
        Assert.Contains("button QuestStartButton \"Accept Quest\"", accept);
        Assert.DoesNotContain("QuestStartPanel", play.run("click QuestStartButton", "show"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void onlyAnOfferedNodeWhileTheMapIsOpenMovesThePlayerForOneFood()
    {
        Play play = new Play();
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        // Taken before any click, so the first checks prove that the player never moved.
        Vector3 start = GameObject.FindGameObjectWithTag("Player").transform.position;

        // The quest panel is up: the map takes no clicks.
        play.run("wait 4", "click MapEncounter-1", "wait 3");
        Assert.Equal(10, stats.hunger);
        Assert.Equal(start, GameObject.FindGameObjectWithTag("Player").transform.position);

        // Node 2 comes after node 1: shown, not offered.
        play.run("click QuestStartButton", "click MapEncounter-2", "wait 3");
        Assert.Equal(10, stats.hunger);
        Assert.False(play.shown("EncounterTitle"));

        // An offered node: one food (half a food icon); clicking it again on the way costs nothing.
        string screen = play.run("click MapEncounter-1", "click MapEncounter-1", "show");
        Assert.Equal(9, stats.hunger);
        Assert.Contains("image foodIcon7: food_icons_atlas_0", screen);
        Assert.Contains("image foodIcon6: food_icons_atlas_2", screen);
        Assert.Contains("image foodIcon5: food_icons_atlas_3", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void consequencesChangeTheStatsByTheAmountsOnTheButtons()
    {
        Play play = new Play();
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        EncounterController encounters = play.get<EncounterController>("EncounterController");
        play.run("wait 4", "click QuestStartButton");

        // A starving earthfolk: a fair meal costs 2 food (4 halves) and mends 2 health.
        stats.removeHealth(2);
        encounters.startEncounter(20);
        string screen = play.run("show");
        Assert.Contains("[-2 consequence_indicators_0, +2 consequence_indicators_1]", screen);
        Assert.Contains("[-1 consequence_indicators_0, +1 consequence_indicators_1]", screen);
        screen = play.run("click EncounterButton1", "wait 2", "show");
        Assert.Contains("(-2 food, +2 health)", screen);
        // The button's "-2 food" takes 4 from stats.hunger: 10 → 6.
        Assert.Equal(6, stats.hunger);
        Assert.Equal(6, stats.health);
        Assert.Contains("image foodIcon8: food_icons_atlas_0", screen);
        Assert.Contains("image foodIcon7: food_icons_atlas_3", screen);

        // With less food than the meal, nothing is given.
        stats.removeHunger(3);
        // Closes the previous result before the encounter is opened again.
        play.run("click EncounterButton1", "wait 1");
        encounters.startEncounter(20);
        Assert.Contains("you don't have anything to share", play.run("click EncounterButton1", "show"));
        Assert.Equal(3, stats.hunger);

        // Vellamo's blessing: +1 attack, +1 defence and its status icon on the HUD.
        play.run("click EncounterButton1", "wait 1");
        encounters.startEncounter(150);
        screen = play.run("click EncounterButton1", "click EncounterButton1", "show");
        // Bonus attack and defence start at 3, so the blessing's +1 gives 4.
        Assert.Equal(4, stats.bonusAttack);
        Assert.Equal(4, stats.bonusDefense);
        Assert.Contains("image VellamoIcon: status_Vellamo", screen);
        Assert.Contains("May the waves favor you", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void starvingCostsHealthAndOneAttackAndDefenceAfterTheFirstHungryMoveUntilDeath()
    {
        Play play = new Play();
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        play.run("wait 4", "click QuestStartButton");

        // Food never goes below 0; at 0 the starving icon shows.
        stats.removeHunger(12);
        Assert.Equal(0, stats.hunger);
        Assert.True(play.shown("StarvingIcon"));

        // The moves' rule: the first hungry move is free, the next costs 1 health and (once) 1 attack and defence.
        stats.checkModifiers();
        Assert.Equal((6, 3, 3), (stats.health, stats.bonusAttack, stats.bonusDefense));
        stats.checkModifiers();
        Assert.Equal((5, 2, 2), (stats.health, stats.bonusAttack, stats.bonusDefense));
        // The third move costs health only; attack and defence stay at 2.
        stats.checkModifiers();
        Assert.Equal((4, 2, 2), (stats.health, stats.bonusAttack, stats.bonusDefense));

        // Food again: the icon goes, and the next move gives back attack and defence.
        stats.addHunger(2);
        Assert.False(play.shown("StarvingIcon"));
        // Any food restores attack and defence to 3, but health stays at 4.
        stats.checkModifiers();
        Assert.Equal((4, 3, 3), (stats.health, stats.bonusAttack, stats.bonusDefense));

        // Starving with one health left, a move kills: the death panel, and the player stays.
        stats.removeHunger(2);
        // Starving again: this move counts as the free first one, so health stays 4 and
        // removeHealth(3) leaves 1.
        stats.checkModifiers();
        stats.removeHealth(3);
        string screen = play.run("click MapEncounter-1", "wait 2", "show");
        Assert.True(stats.dead);
        Assert.Contains("text DeathText: \"You have died.\"", screen);
        // The player is still at the start position, because the killing move does not carry the
        // player to the node.
        Assert.Contains("sprite Player: player at (6.00, 0.00, 0.50)", screen);
        Assert.DoesNotContain("EncounterTitle", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theNodesAfterTheCurrentOneAreOfferedAndThoseAfterThemShown()
    {
        Play play = new Play();
        // Quest 1 (debug key: next quest) branches: it starts at nodes 1 and 2.
        play.run("wait 4", "key RightArrow", "wait 6", "click SkillButton", "wait 1");
        string[] clickable = { "MapEncounter-1", "MapEncounter-2" };
        string[] shown = { "MapEncounter-3", "MapEncounter-4", "MapEncounter-5" };
        Assert.All(clickable, n => Assert.True(play.get<MapEncounterScript>(n).isClickable));
        Assert.All(shown, n => Assert.False(play.get<MapEncounterScript>(n).isClickable));
        // Node 4 follows both 1 and 2: shown once.
        Assert.Single(Engine.allObjects(), o => o.name == "MapEncounter-4" && o.activeInHierarchy);

        // From node 2 (next: 4 and 5) the way goes on to 6 and 9; 1 and 3 are gone.
        play.run("click QuestStartButton", "click QuestStartButton", "click QuestStartButton", "wait 1",
            "click MapEncounter-2", "wait 5");
        Assert.True(play.get<MapEncounterScript>("MapEncounter-4").isClickable);
        Assert.True(play.get<MapEncounterScript>("MapEncounter-5").isClickable);
        Assert.False(play.get<MapEncounterScript>("MapEncounter-6").isClickable);
        Assert.False(play.get<MapEncounterScript>("MapEncounter-9").isClickable);
        // Nodes on the branch not taken are hidden, not only made unclickable.
        Assert.False(play.shown("MapEncounter-1"));
        Assert.False(play.shown("MapEncounter-3"));
        Assert.Empty(Engine.errors);
    }
}
