using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The skill tree of the "Map" scene: SingleSkill buttons in the SkillCategoryController panels, played as a player
// clicks them, and the rules they rest on (limits, point cost, prerequisites, reset).
public class SkillTreeTests
{
    // A new game moved on to quest 1 (debug RightArrow, the same nextQuest as the end of quest 0): the tree is up.
    private static Play questOne()
    {
        Play play = new Play();
        // Unlike QuestTests.atQuest, the tree is left open here.
        play.run("wait 4", "click QuestStartButton", "key RightArrow", "wait 4");
        return play;
    }

    private static PlayerStatistics player(Play play)
    {
        return play.get<PlayerStatistics>("PlayerStatistics");
    }

    private static int[] ids(List<Skill> skills)
    {
        // Sorted so comparisons ignore the order in which skills were chosen.
        return skills.Select(s => s.id).OrderBy(id => id).ToArray();
    }

    [Fact]
    public void questOneOpensTheTreeWithItsTutorialAndTheSkillButtonTogglesItOutsideEncounters()
    {
        Play play = questOne();
        string screen = play.run("show");
        Assert.Contains("text SkillTutorial: \"This is the skill tree. Click a skill to use it in combat.\"", screen);
        Assert.Contains("text CategoryName: \"Basic Skills\"", screen);

        // Closed with the skill button, the quest's panel comes; accepted, the button opens the tree again.
        screen = play.run("click SkillButton", "wait 1", "show");
        // The trailing space keeps "Skill1" from matching Skill111 and the other longer ids.
        Assert.DoesNotContain("button Skill1 ", screen);
        Assert.Contains("button QuestStartButton \"Continue\"", screen);
        // Three clicks page through quest 1's start panel.
        play.run("click QuestStartButton", "click QuestStartButton", "click QuestStartButton", "wait 1");
        Assert.Contains("button Skill1 ", play.run("click SkillButton", "wait 1", "show"));
        Assert.DoesNotContain("button Skill1 ", play.run("click SkillButton", "wait 1", "show"));

        // Moving to a place and its encounter: the button can't be used.
        screen = play.run("click MapEncounter-1", "wait 5", "show");
        // Shown but not interactable while an encounter runs.
        Assert.Contains("button SkillButton \"Skills\" (not interactable)", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theCategoriesShowTheirSkillsAndChoosingLearningAndHoveringFollowTheClicks()
    {
        Play play = questOne();
        string screen = play.run("show");
        // The six starting skills learned and chosen (chosen icon, no lock); the others locked; 3 + 3 dots; 1 point.
        Assert.Contains("button Skill4 [Skill_Icon_Atlas_01_15]", screen);
        Assert.Contains("button Skill1 [Skill_Icon_Atlas_01_12]", screen);
        Assert.Contains("button Skill111 [Skill_Icon_Atlas_02_8, Skill_Icon_Atlas_02_28]", screen);
        Assert.Contains("text CategoryName#5: \"Category 4\"", screen);
        // An attack dot is atlas_7 when filled and atlas_5 when empty; a filled defence dot is
        // atlas_6.
        Assert.Contains("image AttPoints3: skilltree_icons_atlas_7", screen);
        Assert.Contains("image AttPoints4: skilltree_icons_atlas_5", screen);
        Assert.Contains("image DefPoints3: skilltree_icons_atlas_6", screen);
        Assert.Contains("text UnlockPointsText: \"1\"", screen);

        // Unchoosing a skill empties a dot; choosing it again fills it.
        screen = play.run("click Skill4", "show");
        Assert.Contains("button Skill4 [Skill_Icon_Atlas_02_15]", screen);
        Assert.Contains("image AttPoints3: skilltree_icons_atlas_5", screen);
        Assert.Contains("image AttPoints3: skilltree_icons_atlas_7", play.run("click Skill4", "show"));

        // A locked skill asks, and learning it spends the point; then it can be chosen as a fourth defence skill.
        Assert.Contains("Are you sure you want to learn <b>'Equalizer (Defence)'</b>?", play.run("click Skill111", "show"));
        // Confirming learns the skill; the second click chooses it.
        screen = play.run("click ConfirmButton", "click Skill111", "show");
        Assert.Contains("text UnlockPointsText: \"0\"", screen);
        Assert.Contains("button Skill111 [Skill_Icon_Atlas_01_8]", screen);
        Assert.Contains("image DefPoints4: skilltree_icons_atlas_6", screen);
        Assert.DoesNotContain("ConfirmButton", screen);

        // Hovering shows the skill's card, leaving takes it away.
        screen = play.run("hover Skill111", "show");
        Assert.Contains("image SkillCard(Clone): Skillcard_Atlas_6", screen);
        Assert.Contains("text Description: \"Reroll all dice with value of 1\"", screen);
        Assert.Contains("image Cooldown: numbers_1", screen);
        Assert.DoesNotContain("SkillCard(Clone)", play.run("leave Skill111", "show"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theChosenSkillsAreOfferedInTheNextCombat()
    {
        Play play = questOne();
        // Feral bite (312) learned and chosen in place of Reckless charge (6).
        play.run("key S", "click Skill312", "click ConfirmButton", "click Skill6", "click Skill312", "click SkillButton", "wait 1",
            "click QuestStartButton", "click QuestStartButton", "click QuestStartButton", "wait 1",
            "click MapEncounter-1", "wait 5", "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 5",
            "click ThrowButton", "wait 15");

        string screen = play.run("show");
        // Only three attack skills are chosen, so there is no fourth skill button.
        Assert.Contains("button skill3 \"Success: Deal 1 extra damage after next attack.\"", screen);
        Assert.DoesNotContain("button skill4", screen);
        Assert.Equal(new[] { 4, 5, 312 }, ids(player(play).chosenAttackSkills));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theChosenAndLearnedSkillsSurviveSavingAndContinuing()
    {
        Play play = questOne();
        // Saved when quest 2 starts; the game is then continued on the same data folder.
        play.run("key S", "click Skill312", "click ConfirmButton", "click Skill6", "click Skill312", "click SkillButton", "wait 1",
            "key RightArrow", "wait 4");

        Play continued = new Play(dataFolder: play.data);
        string screen = continued.run("wait 4", "click SkillButton", "wait 1", "show");
        Assert.Contains("button Skill312 [Skill_Icon_Atlas_01_10]", screen);
        Assert.Contains("button Skill6 [Skill_Icon_Atlas_02_17]", screen);
        // One point left after learning 312, plus the one the change to quest 2 gives.
        Assert.Contains("text UnlockPointsText: \"2\"", screen);
        Assert.Equal(new[] { 4, 5, 312 }, ids(player(continued).chosenAttackSkills));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theSkillResetEncounterGivesThePointsBackOnceAndTheStartingSkillsAgain()
    {
        Play play = questOne();
        play.run("key S", "click Skill312", "click ConfirmButton", "click Skill6", "click Skill312", "click SkillButton", "wait 1",
            "click QuestStartButton", "click QuestStartButton", "click QuestStartButton", "wait 1");
        Assert.Equal(1, player(play).unlockPoints);

        // The sacred spring of quest 9: taste the water, look at the reflection, gaze deeper, travel on.
        EncounterController encounters = play.get<EncounterController>("EncounterController");
        // Gives back the one point spent (1 to 2), locks 312 again and restores the starting
        // choice 4, 5, 6.
        encounters.startEncounter(QuestLibrary.SKILLRESETENCOUNTER);
        string screen = play.run("wait 1", "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 1",
            "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 2", "show");
        Assert.Contains("text UnlockPointsText: \"2\"", screen);
        Assert.Contains("button Skill312 [Skill_Icon_Atlas_02_10, Skill_Icon_Atlas_02_28]", screen);
        Assert.Contains("button Skill6 [Skill_Icon_Atlas_01_17]", screen);
        Assert.Equal(new[] { 4, 5, 6 }, ids(player(play).chosenAttackSkills));

        // The next encounter's Continue leaves the tree closed and the skills as they are.
        play.run("click Skill4", "click Skill312", "click ConfirmButton", "click Skill312", "click SkillButton", "wait 1");
        encounters.startEncounter(QuestLibrary.GROVE);
        screen = play.run("wait 1", "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 2", "show");
        // The tree stays closed, and the points and chosen skills stay as they were.
        Assert.DoesNotContain("UnlockPointsText", screen);
        Assert.Equal(1, player(play).unlockPoints);
        Assert.Equal(new[] { 5, 6, 312 }, ids(player(play).chosenAttackSkills));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void atMostFourSkillsOfAKindAreChosenAndTheTreeStaysOpenWithFewerThanThree()
    {
        Play play = questOne();
        // With two points, 312 becomes the fourth chosen attack skill and 412 is learned with the
        // second.
        play.run("key S", "click Skill312", "click ConfirmButton", "click Skill312");
        string screen = play.run("click Skill412", "click ConfirmButton", "click Skill412", "show");
        Assert.Contains("text NoticeText: \"You've already chosen the maximum amount of Attack skills.\"", screen);
        Assert.Equal(new[] { 4, 5, 6, 312 }, ids(player(play).chosenAttackSkills));
        Assert.False(play.get<SingleSkill>("Skill412").chosen);

        // Two defence skills left: the skill button does not close the tree.
        screen = play.run("click NoticeOkButton", "click Skill1", "click Skill2", "click SkillButton", "wait 1", "show");
        Assert.Contains("text NoticeText: \"You need to have atleast 3 Attack skills & 3 Defence skills active.\"", screen);
        Assert.Contains("button Skill3 ", screen);
    }

    [Fact]
    public void learningCostsOnePointPerConfirmedSkill()
    {
        Play play = questOne();
        play.run("key S");
        // Clicked twice before confirming, and another skill clicked while asking: each confirm learns the one asked.
        play.run("click Skill111", "click Skill111", "click ConfirmButton");
        Assert.Equal(1, player(play).unlockPoints);
        // The last skill clicked is the one asked about, so 312 is learned and 211 stays locked.
        play.run("click Skill211", "click Skill312", "click ConfirmButton");
        Assert.Equal(0, player(play).unlockPoints);
        Assert.True(play.get<SingleSkill>("Skill211").locked);
        Assert.False(play.get<SingleSkill>("Skill312").locked);

        // A cancelled skill is not learned by the next confirmation; without points the notice says so.
        play.run("key S", "click Skill412", "click CancelButton", "click Skill211", "click ConfirmButton");
        Assert.True(play.get<SingleSkill>("Skill412").locked);
        Assert.False(play.get<SingleSkill>("Skill211").locked);
        Assert.Contains("text NoticeText: \"You don't have enough points to learn that skill.\"", play.run("click Skill412", "show"));
        Assert.True(play.get<SingleSkill>("Skill412").locked);
        Assert.Equal(0, player(play).unlockPoints);
    }

    [Fact]
    public void aSkillIsLearnedOnlyAfterThePreviousTierAndAPlaceholderNever()
    {
        Play play = questOne();
        // Three points: enough for 111, then 122, and still one to be asked about 131.
        play.run("key S", "key S");
        Assert.Contains("text NoticeText: \"You haven't learned the previous skill tier.\"", play.run("click Skill121", "show"));
        // Tier 1 opens both tier-2 skills; one of them opens tier 3.
        play.run("click NoticeOkButton", "click Skill111", "click ConfirmButton", "wait 0.1");
        Assert.Contains("text NoticeText: \"You haven't learned the previous skill tier.\"", play.run("click Skill131", "show"));
        play.run("click NoticeOkButton", "click Skill122", "click ConfirmButton", "wait 0.1");
        Assert.Contains("learn <b>'Desperate times (Defence)'</b>?", play.run("click Skill131", "show"));
        Assert.False(play.get<SingleSkill>("Skill122").locked);

        // A skill whose id is not in the library (a placeholder) can't be learned.
        play.run("click CancelButton");
        // Kept inactive until skillId and the Icon and Lock children are in place, since Unity
        // runs a component's Awake only when its object becomes active.
        GameObject placeholder = new GameObject("Skill999");
        placeholder.SetActive(false);
        placeholder.transform.SetParent(GameObject.Find("CategoryPanel (1)").transform, false);
        foreach (string child in new[] { "Icon", "Lock" })
        {
            new GameObject(child).AddComponent<Image>().transform.SetParent(placeholder.transform, false);
        }
        SingleSkill skill = placeholder.AddComponent<SingleSkill>();
        skill.skillId = 999;
        placeholder.SetActive(true);
        // Lets a frame pass before the click.
        play.run("wait 0.1");
        skill.onClick();
        Assert.Contains("text NoticeText: \"This skill can not be currently learned.\"", play.run("show"));
        Assert.Empty(Engine.errors);
    }
}
