/*
 * Serializable snapshot of PlayerStatistics for saving progress. Plain fields are copied, and
 * skill lists shrink to arrays of skill ids. The static base bonuses are copied into instance
 * fields so they are saved. The position is taken from the parent of the PlayerStatistics
 * transform.
 */
using UnityEngine;

// This class is used to save application progress.
[System.Serializable]
public class PlayerData
{
    public int health;
    public int food;
    public int unlockPoints;

    // Base stats for the quest
    public int bonusAttack;
    public int bonusDefense;
    public bool vellamoBlessing1;
    public bool vellamoBlessing2;

    public int BASE_BONUS_ATT;
    public int BASE_BONUS_DEF;

    // Position on map
    public int questId;
    public int encounterLevel;

    public int[] chosenAttackSkills;
    public int[] chosenDefenseSkills;

    // Include a list of unlocked skills
    public int[] unlockedAttackSkills;
    public int[] unlockedDefenseSkills;

    public float[] position;
    public bool goldDefenseBonus;

    public PlayerData(PlayerStatistics player)
    {
        this.health = player.health;
        // Hunger is stored under the name food.
        this.food = player.hunger;
        this.unlockPoints = player.unlockPoints;
        this.bonusAttack = player.bonusAttack;
        this.bonusDefense = player.bonusDefense;
        // These base bonuses are static on PlayerStatistics and set per god by QuestController, so
        // only this copy makes them part of the save.
        this.BASE_BONUS_ATT = PlayerStatistics.BASE_BONUS_ATT;
        this.BASE_BONUS_DEF = PlayerStatistics.BASE_BONUS_DEF;
        this.questId = player.questId;
        this.encounterLevel = player.encounterLevel;
        this.vellamoBlessing1 = player.vellamoBlessing1;
        this.vellamoBlessing2 = player.vellamoBlessing2;
        this.goldDefenseBonus = player.goldDefenseBonus;

        // Only skill ids are kept, in list order, so index i of each array matches index i of its
        // list; an empty list yields an empty array.
        chosenAttackSkills = new int[player.chosenAttackSkills.Count];
        chosenDefenseSkills = new int[player.chosenDefenseSkills.Count];
        for (int i = 0; i < player.chosenAttackSkills.Count; i++)
        {
            chosenAttackSkills[i] = player.chosenAttackSkills[i].id;
        }
        for (int i = 0; i < player.chosenDefenseSkills.Count; i++)
        {
            chosenDefenseSkills[i] = player.chosenDefenseSkills[i].id;
        }

        unlockedAttackSkills = new int[player.unlockedAttackSkills.Count];
        unlockedDefenseSkills = new int[player.unlockedDefenseSkills.Count];
        for (int i = 0; i < player.unlockedAttackSkills.Count; i++)
        {
            unlockedAttackSkills[i] = player.unlockedAttackSkills[i].id;
        }
        for (int i = 0; i < player.unlockedDefenseSkills.Count; i++)
        {
            unlockedDefenseSkills[i] = player.unlockedDefenseSkills[i].id;
        }

        // Position comes from the parent object, not the PlayerStatistics object itself, so that
        // object needs a parent or this throws. x, y and z go to indices 0, 1 and 2.
        position = new float[3];
        position[0] = player.transform.parent.transform.position.x;
        position[1] = player.transform.parent.transform.position.y;
        position[2] = player.transform.parent.transform.position.z;
    }
}
