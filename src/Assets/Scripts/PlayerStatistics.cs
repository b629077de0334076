/*
 * Holds a quest's list of map encounters and the player's running stats for a Unity scene. On
 * Awake, PlayerStatistics either seeds base stats and skills and saves at once, or restores
 * everything from SaveSystem, depending on the PlayerPrefs "loading" flag that SaveGame sets to 1.
 * The add and remove methods clamp most stats to fixed ranges, and each point of health change is
 * also passed to GameController. checkModifiers applies hunger effects once per call. Paired buff
 * and debuff flags make each bonus or penalty apply once and be undone exactly once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Quest
{
    public int id { get; set; }
    public string name { get; set; }

    public string description { get; set; }

    public string story { get; set; }
    public string endStory { get; set; }
    public string altEndStory { get; set; }
    public God god { get; set; }
    public List<MapEncounter> encounterList;
    public List<int> startingEncounters;

    public void addEncounterToList(MapEncounter encounter) { encounterList.Add(encounter); }

    /// <summary>
    /// Scans the whole list and overwrites the match each time, so it returns the last encounter
    /// with that level, or null if none match; levels [1,2,2] asked for 2 return the third entry.
    /// </summary>
    public MapEncounter findEncounterInListWithEncounterLevel(int encounterLevel)
    {
        MapEncounter foundEncounter = null;
        foreach (MapEncounter encounter in this.encounterList)
        {
            if (encounter.encounterLevel == encounterLevel) { foundEncounter = encounter; }
        }
        return foundEncounter;
    }

    public void removeEncounterFromList(MapEncounter encounter)
    {
        // List.Remove drops only the first equal entry and does nothing if the encounter is
        // absent.
        if (encounterList.Count > 0)
        {
            this.encounterList.Remove(encounter);
        }
    }
}

public class PlayerStatistics : MonoBehaviour {

    public static int MAX_HEALTH = 6;

    public static int MAX_FOOD = 20;
    public bool dead;
    /// <summary>
    /// MAX_STAT caps warmth and each favour value; STAT_LOW and STAT_HIGH split them into the bands
    /// read by the check methods.
    /// </summary>
    private static int MAX_STAT = 30;
    private static int STAT_LOW = 5;
    private static int STAT_HIGH = 25;

    public static int BASE_BONUS_ATT = 3;
    public static int BASE_BONUS_DEF = 3;

    public static int MAX_SKILLS = 4;
    public static int MIN_SKILLS = 3;
    /// <summary>
    /// Gets no value here, so it is 0 until something assigns it.
    /// </summary>
    public static int BASE_UNLOCKS;

    private static int MIN_STAT = 0;
    /// <summary>
    /// With 1, starvation bites only when roundsHungry exceeds 1, on the second consecutive check
    /// at zero hunger.
    /// </summary>
    private static int roundsBeforeStarvation = 1;

    public bool vellamoBlessing1;
    public bool vellamoBlessing2;
    private int roundsHungry;

    /// <summary>
    /// Each flag records that its modifier is currently applied, so a check adds it once and
    /// removes exactly what it added.
    /// </summary>
    private bool buffGivenHunger;
    private bool buffGivenWarmth;
    private bool buffGivenAhti;
    private bool buffGivenTapio;
    private bool buffGivenNyyrikki;

    private bool debuffGivenHunger;
    private bool debuffGivenWarmth;
    private bool debuffGivenAhti;
    private bool debuffGivenTapio;
    private bool debuffGivenNyyrikki;

    public bool goldDefenseBonus;

    public GameController gameController;

    private HudStatsController hudStatsController;
    public List<Skill> chosenAttackSkills = new List<Skill>();
    public List<Skill> chosenDefenseSkills = new List<Skill>();

    public List<Skill> unlockedAttackSkills = new List<Skill>();
    public List<Skill> unlockedDefenseSkills = new List<Skill>();

    public int health { get; set; }
	
	public int hunger { get; set; }

	public int warmth { get; set; }

	public int level { get; set; }

	public int unlockPoints { get; set; }

	public int favourTapio { get; set; }

	public int favourAhti { get; set; }

	public int favourNyyrikki { get; set; }

	public int bonusAttack { get; set; }

	public int bonusDefense { get; set; }

    public int questId { get; set; }

    public int encounterLevel { get; set; }
    public Vector3 position { get; set; }

    void Awake() {
        hudStatsController = GameObject.Find("HudController").GetComponent<HudStatsController>();
        
        
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run takes the new-game path;
        // any value other than 0 or 1 does neither.
        if (PlayerPrefs.GetInt("loading") == 0) {
            setBaseStats();
            addBaseSkills();
            questId = 0;
            // Saving here sets "loading" to 1, so the next Awake restores this state instead of
            // starting over.
            SaveGame();
        }else if(PlayerPrefs.GetInt("loading") == 1) {
            LoadGame();
        }
    }

    /// <summary>
    /// Unlike setBaseStats, this leaves hunger, unlock points and skills as they are.
    /// </summary>
    public void resetBaseStats() {
        health = MAX_HEALTH;
        bonusAttack = PlayerStatistics.BASE_BONUS_ATT;
        bonusDefense = PlayerStatistics.BASE_BONUS_DEF;
        dead = false;
        vellamoBlessing1 = false;
        vellamoBlessing2 = false;
    }

    public void resetFoodBetweenGods() {
        // With MAX_FOOD at 20 this sets hunger to 10.
        hunger = MAX_FOOD / 2;
    }

    public void setBaseStats() {
        health = MAX_HEALTH;
        dead = false;
		hunger = MAX_FOOD / 2;
        // In debug mode the player gets three times the normal unlock points.
        if(GameObject.Find("GameController").GetComponent<GameController>().isDebug) {
            unlockPoints = BASE_UNLOCKS * 3;
        }else {
            unlockPoints = BASE_UNLOCKS;
        }
        vellamoBlessing1 = false;
        vellamoBlessing2 = false;

        bonusAttack = PlayerStatistics.BASE_BONUS_ATT;
		bonusDefense = PlayerStatistics.BASE_BONUS_DEF;
    }

    public void SaveGame() {
        PlayerPrefs.SetInt("loading", 1);

        SaveSystem.SaveGame(this);
    }

    /// <summary>
    /// Only the fields below are read back; warmth, level, favour and dead keep whatever values
    /// they had.
    /// </summary>
    public void LoadGame() {

        PlayerData data = SaveSystem.LoadGame();

        health = data.health;
        hunger = data.food;
        unlockPoints = data.unlockPoints;
        bonusAttack = data.bonusAttack;
        bonusDefense = data.bonusDefense;
        questId = data.questId;
        encounterLevel = data.encounterLevel;
        vellamoBlessing1 = data.vellamoBlessing1;
        vellamoBlessing2 = data.vellamoBlessing2;
        goldDefenseBonus = data.goldDefenseBonus;

        // Chosen skills go back through addAttSkill and addDefSkill, so the cap of four applies
        // and saved ids past the fourth are dropped; unlocked skills are added directly with no
        // cap.
        chosenAttackSkills.Clear();
        chosenDefenseSkills.Clear();
        for (int i = 0; i < data.chosenAttackSkills.Length; i++)
        {
            addAttSkill(data.chosenAttackSkills[i]);
        }
        for (int i = 0; i < data.chosenDefenseSkills.Length; i++)
        {
            addDefSkill(data.chosenDefenseSkills[i]);
        }

        unlockedAttackSkills.Clear();
        unlockedDefenseSkills.Clear();
        for (int i = 0; i < data.unlockedAttackSkills.Length; i++)
        {
            this.unlockedAttackSkills.Add(SkillLibrary.Instance.getSkill(data.unlockedAttackSkills[i]));
        }
        for (int i = 0; i < data.unlockedDefenseSkills.Length; i++)
        {
            this.unlockedDefenseSkills.Add(SkillLibrary.Instance.getSkill(data.unlockedDefenseSkills[i]));
        }

        // The three saved floats are rebuilt into a Vector3 and applied to the parent transform,
        // so this object moves with its parent.
        Vector3 position;
        position.x = data.position[0];
        position.y = data.position[1];
        position.z = data.position[2];
        transform.parent.transform.position = position;
    }

    /// <summary>
    /// adds the base defense and attack skills
    /// </summary>
    private void addBaseSkills()
    {
        // Three defense skills (ids 1 to 3) and three attack skills (ids 4 to 6), each added
        // through the capped add methods.
        addDefSkill(1);
        addDefSkill(2);
        addDefSkill(3);
        
        addAttSkill(4);
        addAttSkill(5);
        addAttSkill(6);
    }

    public void restartAllSkills()
    {
        // All four lists are cleared before the base skills go back, so unlocked skills end up
        // empty and only the six base skills stay chosen.
        this.unlockedAttackSkills.Clear();
        this.unlockedDefenseSkills.Clear();
        this.chosenAttackSkills.Clear();
        this.chosenDefenseSkills.Clear();

        addBaseSkills();
    }

    public void addAttSkill(int id)
    {
        // Once four attack skills are chosen, further adds are ignored without any signal.
        if (chosenAttackSkills.Count < MAX_SKILLS)
        {
        this.chosenAttackSkills.Add(SkillLibrary.Instance.getSkill(id));
        }
    }

    public void addDefSkill(int id)
    {
        if (chosenDefenseSkills.Count < MAX_SKILLS)
        {
            this.chosenDefenseSkills.Add(SkillLibrary.Instance.getSkill(id));
        }
    }

    /// <summary>
    /// Removes chosen attack skills whose id matches; an empty list or an unknown id changes
    /// nothing.
    /// </summary>
    public void removeAttSkill(int id)
    {
        if (chosenAttackSkills.Count > 0)
        {
            for(int i = 0; i < chosenAttackSkills.Count; i++)
            {
                if (this.chosenAttackSkills[i].id == id)
                {
                    this.chosenAttackSkills.Remove(this.chosenAttackSkills[i]);
                }
            }
        }
    }

    /// <summary>
    /// Same as removeAttSkill, for the chosen defense skills.
    /// </summary>
    public void removeDefSkill(int id)
    {
        if (chosenDefenseSkills.Count > 0)
        {
            for (int i = 0; i < chosenDefenseSkills.Count; i++)
            {
                if (this.chosenDefenseSkills[i].id == id)
                {
                    this.chosenDefenseSkills.Remove(this.chosenDefenseSkills[i]);
                }
            }
        }
    }

    public void checkModifiers() {

        // Looked up lazily because removeHealth, reached through the hunger check, calls into
        // gameController.
        if (gameController == null) {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
        }

        checkHungerMods();
    }

    /// <summary>
    /// With hunger at 0, the first call only counts; from the second call on, the one-time -1
    /// attack and -1 defense debuff applies, the starving indicator shows and 1 health is lost per
    /// call. Any hunger above 0 hides the indicator, undoes the debuff and resets the count.
    /// </summary>
    private void checkHungerMods() {

        if(hunger == MIN_STAT) {   // Player is starving

            roundsHungry++;

            if(roundsHungry > roundsBeforeStarvation) {
                
                if (!debuffGivenHunger) {
                    decrementOneBonusDefence();
                    decrementOneBonusAttack();
                    debuffGivenHunger = true;
                    buffGivenHunger = false;
                }
                hudStatsController.activateIndicator(HudStatsController.starving);
                removeHealth(1);
            }
            
        }else { // Player is not starving
            hudStatsController.deactivateIndicator(HudStatsController.starving);
            if (debuffGivenHunger) {
                incrementOneBonusAttack();
                incrementOneBonusDefence();
                debuffGivenHunger = false;
            }

            if (roundsHungry != 0) {
                roundsHungry = 0;
            }
        }
        
    }

    /// <summary>
    /// Warmth bands: above 25 gives +1 defense once; 1 to 4 removes that buff and applies a -1
    /// debuff; exactly 0 removes only the buff and keeps any existing debuff; 5 to 25 undoes both.
    /// Starting from defense 3 with the buff (4), dropping to warmth 3 leaves 2.
    /// </summary>
    private void checkWarmthMods() {
        

        if(warmth > STAT_HIGH) {   // Bonuses added 

            if (!buffGivenWarmth) { 
                incrementOneBonusDefence();
                buffGivenWarmth = true;
            }

        }else if(warmth != MIN_STAT && warmth < STAT_LOW) { //Bonuses withdrawn

            if (buffGivenWarmth) { 
                decrementOneBonusDefence();
                buffGivenWarmth = false;
            }
            if (!debuffGivenWarmth) {
                decrementOneBonusDefence();
                debuffGivenWarmth = true;
            }
        }else if(warmth == MIN_STAT) {
            if (buffGivenWarmth) { 
                decrementOneBonusDefence();
                buffGivenWarmth = false;
            }
        }else {
            if (debuffGivenWarmth) {
                incrementOneBonusDefence();
                debuffGivenWarmth = false;
            }

            if (buffGivenWarmth) { 
                decrementOneBonusDefence();
                buffGivenWarmth = false;
            }
        }
    }

    private void checkFavourMods() {
    }

    /// <summary>
    /// Above 25 favour gives +1 attack once; below 5 costs 1 health once; 5 to 25 undoes both.
    /// Moving from below 5 straight to above 25 keeps the health penalty until favour returns to
    /// the middle band.
    /// </summary>
    private void checkFavourModsTapio() {
        
        if(favourTapio > STAT_HIGH) {   // Bonuses added 
            
            if (!buffGivenTapio) {
                incrementOneBonusAttack();
                buffGivenTapio = true;
            }
        }else if(favourTapio < STAT_LOW) { //Bonuses withdrawn
            if (!debuffGivenTapio) {
                removeHealth(1);
                debuffGivenTapio = true;
            }
        }else {
            if (buffGivenTapio) {
                decrementOneBonusAttack();
                buffGivenTapio = false;
            }

            if (debuffGivenTapio) {
                addHealth(1);
                debuffGivenTapio = false;
            }
        }
    }

    /// <summary>
    /// Same bands and effects as checkFavourModsTapio, applied to favourAhti.
    /// </summary>
    private void checkFavourModsAhti() {
        
        if(favourAhti > STAT_HIGH) {   // Bonuses added 
            
            if (!buffGivenAhti) {
                incrementOneBonusAttack();
                buffGivenAhti = true;
            }
        }else if(favourAhti < STAT_LOW) { //Bonuses withdrawn
            if (!debuffGivenAhti) {
                removeHealth(1);
                debuffGivenAhti = true;
            }
        }else {
            if (buffGivenAhti) {
                decrementOneBonusAttack();
                buffGivenAhti = false;
            }

            if (debuffGivenAhti) {
                addHealth(1);
                debuffGivenAhti = false;
            }
        }
    }

    /// <summary>
    /// Same bands and effects as checkFavourModsTapio, applied to favourNyyrikki.
    /// </summary>
    private void checkFavourModsNyyrikki() {
        
        if(favourNyyrikki > STAT_HIGH) {   // Bonuses added
            
            if (!buffGivenNyyrikki) {
                incrementOneBonusAttack();
                buffGivenNyyrikki = true;
            }
        }else if(favourNyyrikki < STAT_LOW) { //Bonuses withdrawn
            if (!debuffGivenNyyrikki) {
                removeHealth(1);
                debuffGivenNyyrikki = true;
            }
        }else {
            if (buffGivenNyyrikki) {
                decrementOneBonusAttack();
                buffGivenNyyrikki = false;
            }

            if (debuffGivenNyyrikki) {
                addHealth(1);
                debuffGivenNyyrikki = false;
            }
        }
    }

    public void incrementOneBonusAttack() {
        bonusAttack++;
    }

    public void decrementOneBonusAttack() {
        bonusAttack--;
    }

    public void incrementOneBonusDefence() {
        bonusDefense++;
    }

    public void decrementOneBonusDefence() {
        bonusDefense--;
    }

    public void addHealth(int amount) {
		
        // GameController hears about every point before the clamp, so adding 3 at health 5 calls
        // it three times although health stops at 6.
        for(int i = 0; i < amount; i++) {
            health++;
            gameController.addHealth();
        }

        if (health > MAX_HEALTH) {
			health = MAX_HEALTH;
		}

        // Any positive health clears the dead flag, so healing revives the player.
        if(health > 0) {
            dead = false;
        }
	}
	
	public void addHunger(int amount) {
		
		hunger += amount;
        // The starving indicator is hidden even when the amount leaves hunger at 0, such as an
        // amount of 0.
        hudStatsController.deactivateIndicator(HudStatsController.starving);
        if (hunger > MAX_FOOD) {
			hunger = MAX_FOOD;
		}
	}
	
	public void addWarmth(int amount) {
		
		warmth += amount;

		if(warmth > MAX_STAT) {
			warmth = MAX_STAT;
		}
	}
	
	public void addLevel(int amount) {
		
		level += amount;
	}
	
	public void addUnlockPoints(int amount) {
		
		unlockPoints += amount;
	}
	
	public void removeHealth(int amount) {
        // Health 2 minus 3 gives -1, which is raised to 0 and marks the player dead;
        // GameController is still called three times.
        health -= amount;
        for (int i = 0; i < amount; i++)
        {
            gameController.removeHealth();
        }
        if (health <= 0) {
			health = MIN_STAT;
            dead = true;
        }
		
	}
	
	public void removeHunger(int amount) {
		hunger -= amount;

        // The indicator shows as soon as hunger reaches 0, but health loss only comes later
        // through checkHungerMods.
        if (hunger <= MIN_STAT) {
            hudStatsController.activateIndicator(HudStatsController.starving);
            hunger = MIN_STAT;
		}
    }
	
	public void removeWarmth(int amount) {
		warmth -= amount;

		// Warmth is floored at 0 here and capped at MAX_STAT in addWarmth.
		if(warmth < MIN_STAT) {
			warmth = MIN_STAT;
		}
	}
	
	/// <summary>
	/// Level has a floor of 0 here, while addLevel sets no upper limit.
	/// </summary>
	public void removeLevel(int amount) {
		level -= amount;

		if(level < MIN_STAT) {
			level = MIN_STAT;
		}
	}
	
	/// <summary>
	/// Spending more points than are held leaves 0, not a negative balance.
	/// </summary>
	public void removeUnlockPoints(int amount) {
		unlockPoints -= amount;

		if(unlockPoints < MIN_STAT) {
			unlockPoints = MIN_STAT;
		}
	}

	/// <summary>
	/// Bonus attack and defense have no bounds, so these four methods can push them below zero.
	/// </summary>
	public void addBonusAttack(int amount) {
		bonusAttack += amount;
    }

	public void removeBonusAttack(int amount) {
		bonusAttack -= amount;
	}

	public void addBonusDefence(int amount) {
		bonusDefense += amount;
	}

	public void removeBonusDefence(int amount) {
		bonusDefense -= amount;
	}

	/// <summary>
	/// Each god's favour is capped at 30; a Gods value not listed here changes nothing.
	/// </summary>
	public void addFavour(EncounterConsequenceLibrary.Gods god, int amount) {
		switch(god) {

			case EncounterConsequenceLibrary.Gods.Tapio:
				favourTapio += amount;
				if(favourTapio > MAX_STAT) {
					favourTapio = MAX_STAT;
				}
				break;

			case EncounterConsequenceLibrary.Gods.Ahti:
				favourAhti += amount;
				if(favourAhti > MAX_STAT) {
					favourAhti = MAX_STAT;
				}
				break;

			case EncounterConsequenceLibrary.Gods.Nyyrikki:
				favourNyyrikki += amount;
				if(favourNyyrikki > MAX_STAT) {
					favourNyyrikki = MAX_STAT;
				}
				break;
		}
	}

	/// <summary>
	/// Each god's favour is floored at 0, so removing more than is held leaves 0.
	/// </summary>
	public void removeFavour(EncounterConsequenceLibrary.Gods god, int amount) {
		switch(god) {

			case EncounterConsequenceLibrary.Gods.Tapio:
				favourTapio -= amount;
				if(favourTapio < MIN_STAT) {
					favourTapio = MIN_STAT;
				}
				break;

			case EncounterConsequenceLibrary.Gods.Ahti:
				favourAhti -= amount;
				if(favourAhti < MIN_STAT) {
					favourAhti = MIN_STAT;
				}
				break;

			case EncounterConsequenceLibrary.Gods.Nyyrikki:
				favourNyyrikki -= amount;
				if(favourNyyrikki < MIN_STAT) {
					favourNyyrikki = MIN_STAT;
				}
				break;
		}
	}
}
