/*
 * Each test builds its own Play, which resets the engine statics and points the game at a new temp
 * data folder. No state carries between tests, except where a second Play is given the first one's
 * folder and reads its save. The helpers atQuest and acceptQuest bring the game to a quest and
 * past its start panels. Each test then drives the game with typed commands, reads the printed
 * show text, checks component fields and the save, and ends by checking that Engine.errors stayed
 * empty.
 */
using UnityEngine;
using Xunit;

// Quests one after another, saving and continuing, the end of the game, death and restart, played through the host's
// Map scene with the debug keys of GameController (RightArrow: next quest, B: game finished, D: lose a heart).
public class QuestTests
{
    // A new game taken to the start of the given quest with RightArrow (quest 1 opens the skill tree: closed again).
    private static Play atQuest(int questId, Play play = null)
    {
        // Reusing a given play lets a test move an already running game further; wait 4 lets the
        // opening quest panel appear before its start button is clicked.
        play = play ?? new Play();
        play.run("wait 4", "click QuestStartButton");
        // One RightArrow per quest from 1 to questId inclusive: on a new game atQuest(3) presses
        // it three times, 0 to 1 to 2 to 3, and atQuest(0) presses none.
        for (int i = 1; i <= questId; i++)
        {
            play.run("key RightArrow", "wait 5");
            // Only the move into quest 1 opens the skill tree, so only that step clicks
            // SkillButton to close it again.
            if (i == 1)
            {
                play.run("click SkillButton", "wait 2");
            }
        }
        return play;
    }

    /// <summary>
    /// Clicks QuestStartButton until it is no longer shown, so a quest whose start story has
    /// several panels is accepted as well as a one-panel one.
    /// </summary>
    private static void acceptQuest(Play play)
    {
        while (play.shown("QuestStartButton"))
        {
            play.run("click QuestStartButton");
        }
    }

    [Fact]
    public void aFinishedQuestShowsItsEndStoryThenTheNextQuestWhichIsSaved()
    {
        Play play = atQuest(3);
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        acceptQuest(play);
        // Removing food first lets the hunger check below show that the change of god sets hunger
        // to half of MAX_FOOD instead of carrying it over.
        stats.removeHunger(4);
        int points = stats.unlockPoints;

        // Ikuturso's quest ends: Ahti's three-part end story, then Nyyrikki's first quest.
        play.get<GameController>("GameController").questFinishWithPanel();
        string screen = play.run("show");
        Assert.Contains("The first fragment of Sampo is yours!", screen);
        Assert.Contains("image FinishQuestGodImage: boxahti", screen);
        // Two clicks page through the end story to its next part; the third click below closes it,
        // and the wait lets the next quest load.
        screen = play.run("click QuestFinishButton", "click QuestFinishButton", "show");
        Assert.Contains("A vivid vision of an unseen region", screen);
        screen = play.run("click QuestFinishButton", "wait 6", "show");

        Assert.DoesNotContain("QuestFinishPanel", screen);
        Assert.Contains("sprite MapSprite: nyyrikkiMap", screen);
        Assert.Contains("sprite Player: player at (-3.20, 0.00, 6.00)", screen);
        Assert.Contains("button QuestStartButton", screen);
        Assert.Equal(4, play.get<QuestController>("QuestController").currentQuestId);
        Assert.Equal(points + 1, stats.unlockPoints);
        // The Play constructor set this static to 3, so reading 4 shows it was raised during the
        // quests played here.
        Assert.Equal(4, PlayerStatistics.BASE_BONUS_ATT);
        Assert.Equal(4, stats.bonusDefense);
        Assert.Equal(PlayerStatistics.MAX_FOOD / 2, stats.hunger);
        // SaveSystem.LoadGame reads the save in the data folder, so this shows quest 4 was written
        // to it and not only held in memory.
        Assert.Equal(4, SaveSystem.LoadGame().questId);

        // Nyyrikki's quests show the first Sampo piece on the HUD once accepted.
        acceptQuest(play);
        Assert.Contains("image SampoOnePieceIcon", play.run("show"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void aSaveIsWrittenAndReadBackByPlayerStatistics()
    {
        Play play = atQuest(0);
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        // Each value is changed before SaveGame and changed back after it, so each assertion below
        // can pass only if LoadGame restored it from the save.
        stats.health = 3;
        stats.vellamoBlessing1 = true;
        stats.encounterLevel = 2;
        stats.transform.parent.position = new Vector3(2f, 0f, 0f);
        stats.addAttSkill(111);
        stats.SaveGame();

        stats.health = 1;
        stats.vellamoBlessing1 = false;
        stats.encounterLevel = 0;
        stats.removeAttSkill(111);
        stats.transform.parent.position = new Vector3(0f, 0f, 0f);
        stats.LoadGame();

        Assert.Equal(3, stats.health);
        Assert.True(stats.vellamoBlessing1);
        Assert.Equal(2, stats.encounterLevel);
        Assert.Equal(new Vector3(2f, 0f, 0f), stats.transform.parent.position);
        // Skills 4, 5 and 6 are chosen alongside 111, which was added before saving and removed
        // after, so it must come back from the save.
        Assert.Equal(new[] { 4, 5, 6, 111 }, stats.chosenAttackSkills.ConvertAll(s => s.id));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void aSecondStartOnTheSameDataFolderContinuesTheSavedQuest()
    {
        Play play = atQuest(8);
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        stats.goldDefenseBonus = true;
        stats.hunger = 7;
        stats.unlockPoints = 5;
        stats.unlockedAttackSkills.Add(SkillLibrary.Instance.getSkill(111));
        stats.SaveGame();

        // A second Play on the first one's data folder resets the statics and reloads the scene,
        // so what matches below comes from the save alone. stats is looked up again because the
        // old component belongs to the first run.
        Play again = new Play(dataFolder: play.data);
        stats = again.get<PlayerStatistics>("PlayerStatistics");
        string screen = again.run("wait 4", "click QuestStartButton", "show");
        Assert.Contains("sprite MapSprite: tapioMap", screen);
        Assert.Contains("The corruption within the Great Oak", screen);
        Assert.Equal(8, stats.questId);
        Assert.Equal(7, stats.hunger);
        Assert.Equal(5, stats.unlockPoints);
        Assert.Contains(stats.unlockedAttackSkills, s => s.id == 111);
        // Tapio's quests with the Heart of Gold: +1 base defence, and the gold piece beside the Sampo pieces.
        Assert.Equal(6, stats.bonusDefense);
        acceptQuest(again);
        screen = again.run("show");
        Assert.Contains("image SampoTwoPieceIcon", screen);
        Assert.Contains("image GoldPieceIcon", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theLastQuestsEndStoryRollsTheCreditsAndReturnsToTheMainMenu()
    {
        Play play = atQuest(9);
        acceptQuest(play);
        // Louhi is dead (the encounter after her fight): its last Continue ends the quest.
        play.get<EncounterController>("EncounterController").startEncounter(640);
        // Five Continue clicks, each after a one-second wait, step through the encounter to its
        // end.
        for (int i = 0; i < 5; i++)
        {
            play.run("wait 1", "click EncounterButton1");
        }
        string screen = play.run("show");
        Assert.Contains("The North is saved", screen);
        Assert.Contains("image FinishQuestGodImage: boxtapio", screen);

        // Two clicks finish the end story; once the panel is gone, the outro music and the credits
        // start.
        screen = play.run("click QuestFinishButton", "click QuestFinishButton", "wait 1", "show");
        Assert.DoesNotContain("QuestFinishPanel", screen);
        Assert.Contains("sound MusicSource: outro_music playing", screen);
        Assert.Contains("text CreditTitle: \"Pohjantähti\"", screen);
        // The credits run on time: 20 more seconds reach the "Made by" title, and another 25
        // return to MainMenu.
        Assert.Contains("text CreditTitle: \"Made by\"", play.run("wait 20", "show"));

        screen = play.run("wait 25", "show");
        Assert.Contains("== MainMenu", screen);
        Assert.Contains("sound MusicSource: menu playing", screen);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void theFinishKeyShowsTheFinishPanelWhoseButtonReturnsToTheMenu()
    {
        // The B key works from quest 0 without the quest being accepted first.
        Play play = atQuest(0);
        string screen = play.run("key B", "show");
        Assert.Contains("text GameFinishText", screen);
        Assert.Contains("== MainMenu", play.run("click GameFinishButton", "wait 5", "show"));
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void deathShowsTheDeathPanelAndTryAgainLoadsTheSavedQuest()
    {
        Play play = atQuest(2);
        acceptQuest(play);
        // One D press per heart, MAX_HEALTH presses in all, empties health; wait 4 then gives the
        // death panel time to show.
        for (int i = 0; i < PlayerStatistics.MAX_HEALTH; i++)
        {
            play.run("key D");
        }
        string screen = play.run("wait 4", "show");
        Assert.Contains("text DeathText: \"You have died.\"", screen);
        Assert.Contains("button RestartButton \"Try again\"", screen);

        // Try again loads the save written on reaching quest 2, with health back at MAX_HEALTH and
        // dead cleared.
        screen = play.run("click RestartButton", "wait 4", "show");
        Assert.DoesNotContain("DeathText", screen);
        Assert.Contains("button QuestStartButton", screen);
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        Assert.Equal(2, stats.questId);
        Assert.Equal(PlayerStatistics.MAX_HEALTH, stats.health);
        Assert.False(stats.dead);
        Assert.Empty(Engine.errors);
    }

    // The rules the quest change rests on.

    [Fact]
    public void foodIsKeptBetweenQuestsOfOneGodAndNoQuestFollowsTheLast()
    {
        Play play = atQuest(4);
        PlayerStatistics stats = play.get<PlayerStatistics>("PlayerStatistics");
        stats.removeHunger(3);
        play.run("key RightArrow", "wait 5");
        Assert.Equal(5, stats.questId);
        // The 3 removed in quest 4 are still missing in quest 5, so hunger reads 7 instead of
        // being refilled.
        Assert.Equal(7, stats.hunger);

        // Reusing the play from quest 5, four more RightArrows reach quest 9.
        atQuest(4, play);
        Assert.Equal(9, stats.questId);
        int points = stats.unlockPoints;
        // At the last quest RightArrow changes nothing: the quest stays 9 and no unlock point is
        // given.
        play.run("key RightArrow", "wait 5");
        Assert.Equal(9, stats.questId);
        Assert.Equal(points, stats.unlockPoints);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void aMercifulEndDoesNotChangeTheEndStoriesOfLaterQuests()
    {
        Play play = atQuest(6);
        acceptQuest(play);
        EncounterController encounters = play.get<EncounterController>("EncounterController");
        // The Crowned Tyrant gets the Heart of Gold: quest 6 ends with its other end story.
        encounters.startEncounter(360);
        // Three Continue clicks end the encounter and with it quest 6.
        play.run("wait 1", "click EncounterButton1", "wait 1", "click EncounterButton1", "wait 1", "click EncounterButton1");
        Assert.Contains("A true hunter must know the balance", play.run("show"));
        // Three clicks go through the other end story, then wait 6 lets the next quest load.
        play.run("click QuestFinishButton", "click QuestFinishButton", "click QuestFinishButton", "wait 6");

        // The Great Oak's quest ends with Flameheart slain (CombatController starts encounter 590).
        play.run("key RightArrow", "wait 5");
        acceptQuest(play);
        encounters.startEncounter(590);
        play.run("wait 1", "click EncounterButton1", "wait 1", "click EncounterButton1");
        Assert.Contains("It is time to rest before the final challenge", play.run("show"));
        Assert.Empty(Engine.errors);
    }
}
