using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules of the game's own libraries, without a scene.
public class RulesTests
{
    [Fact]
    public void diceRollerThrowsEveryFaceOfASixSidedDieAndNothingElse()
    {
        // Seeded so the 600 rolls repeat; the check fails on a face never rolled or any value
        // outside 1 to 6.
        Engine.seed(7);
        int[] rolls = DiceRoller.Instance.rollD6Arr(600);

        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, rolls.Distinct().OrderBy(r => r));
    }

    [Fact]
    public void skillLibraryGivesASkillItsValuesAndItsIconsByName()
    {
        Skill reckless = SkillLibrary.Instance.getSkill(6);

        Assert.Equal("Reckless charge (Attack)", reckless.name);
        Assert.True(reckless.isAttack);
        Assert.Equal(2, reckless.attDice);
        Assert.Equal("Skill_Icon_Atlas_01_17", reckless.chosenSprite.name);
        Assert.Equal("Skillcard_Atlas_5", reckless.cardBaseSprite.name);
    }

    [Fact]
    public void enemySkillControllerChoosesTheBearsSkillByRound()
    {
        EnemySkillController bear = new EnemySkillController(EnemyLibrary.Instance.getBearEnemy(), null);

        // Defending: the initial block in the first round, enrage every third round, else the sturdy block.
        Assert.Equal(EnemySkillLibrary.INITIALBLOCK, bear.handleEnemySkill(1, true, true).id);
        Assert.Equal(EnemySkillLibrary.ENRAGE, bear.handleEnemySkill(3, true, true).id);
        Assert.Equal(EnemySkillLibrary.STURDYBLOCK, bear.handleEnemySkill(4, true, true).id);
        // Attacking: the staggering slam every third round from the first.
        Assert.Equal(EnemySkillLibrary.STAGGERINGSLAM, bear.handleEnemySkill(4, false, true).id);
        // The slam comes in rounds 1, 4, 7 and so on, so round 5 gets the balanced strike.
        Assert.Equal(EnemySkillLibrary.BALANCEDSTRIKE, bear.handleEnemySkill(5, false, true).id);
    }
}
