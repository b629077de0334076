/*
 * A new Play on a new temp folder waits for quest 0's panel and checks the starting hearts, the
 * food and the save file, then accepts the quest to reach the map.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Starting the game from the host: a new game opens quest 0.
public class StartTests
{
    [Fact]
    public void aNewGameOpensTheFirstQuestAndWritesTheSave()
    {
        Play play = new Play();
        string screen = play.run("wait 4", "show");

        Assert.Contains("After a long and perilous journey", screen);
        Assert.Contains("button QuestStartButton \"Accept Quest\"", screen);
        Assert.Contains("image playerHP6", screen);
        Assert.Contains("image foodIcon10", screen);
        // The save exists before the quest is accepted.
        Assert.True(File.Exists(Path.Combine(play.data, "save.ptg")));

        screen = play.run("click QuestStartButton", "show");
        Assert.DoesNotContain("QuestStartButton", screen);
        Assert.Contains("text TutorialText", screen);
        Assert.Contains("sprite MapEncounter-1", screen);
        Assert.Empty(Engine.errors);
    }
}
