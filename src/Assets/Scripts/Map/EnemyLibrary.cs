/*
 * Keeps a single shared catalog of enemy definitions; each getter builds a new Enemy with a fixed
 * id, display name, health, attack and defense stats and an override animator loaded from
 * Resources by name. In every getter the dice counts and static bonuses are zero, the skills list
 * is empty and the sprite is left unset. setEnemyImage is a separate lookup that a caller can use
 * to fill the sprite from the enemy atlas. Callers reach the catalog through Instance, since the
 * constructor is private.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Lists every enemy in the game and stats for them

public class EnemyLibrary
{
    /// <summary>
    /// Created once when the class is first used and handed out by Instance; the getters keep no
    /// per-call state in it, so sharing it is fine.
    /// </summary>
    private static readonly EnemyLibrary instance = new EnemyLibrary();
    /// <summary>
    /// Filled by setEnemyImage and overwritten on each call; nothing else reads it.
    /// </summary>
    private Sprite[] enemyAtlas;

    /// <summary>
    /// Returns the one sprite in the enemy atlas whose name equals imageName exactly, including
    /// case.
    /// </summary>
    public Sprite setEnemyImage(string imageName) {
		// Loads every sprite in the atlas path under a Resources folder; this runs again on every
		// call rather than reusing the earlier array.
		enemyAtlas = Resources.LoadAll<Sprite>("Sprites/Creatures/Enemy_Atlas");
		// Single throws InvalidOperationException if no sprite has this name, or if two or more
		// do, so the name must be unique within the atlas.
		Sprite atlasImage = enemyAtlas.Single(s => s.name == imageName);
        return atlasImage;
    }

    /// <summary>
    /// Builds the path from a fixed folder plus animatorName; for example "Wolf" becomes
    /// "Animations/Combat/Characters/Overriders/Wolf".
    /// </summary>
    public RuntimeAnimatorController setEnemyOverrideAnimator(string animatorName) {
        string animatorPath = "Animations/Combat/Characters/Overriders/" + animatorName;
        // Resources.Load returns null when no asset of this type exists at the path, and that null
        // is passed on to the Enemy without a check.
        RuntimeAnimatorController enemyAnimator = Resources.Load<RuntimeAnimatorController>(animatorPath);
        return enemyAnimator;
    }

    /// <summary>
    /// Every call returns a new object, so a caller that lowers health in combat does not change
    /// later wolves.
    /// </summary>
    public Enemy getWolfEnemy() {
        Enemy wolf = new Enemy {
            id = 0,
            name = "Wolf",
            overrideAnimator = setEnemyOverrideAnimator("Wolf"),
            health = 3,
            attackStat = 2,
            defenseStat = 1,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return wolf;
    }

    /// <summary>
    /// Same pattern as the wolf: a fresh Enemy with id 1 and its own animator.
    /// </summary>
    public Enemy getNakkiEnemy() {
        Enemy nakkiEnemy = new Enemy {
            id = 1,
            name = "Nakki",
            overrideAnimator = setEnemyOverrideAnimator("Nakki"),
            health = 4,
            attackStat = 3,
            defenseStat = 1,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return nakkiEnemy;
    }

    /// <summary>
    /// Uses the same name and animator as getWolfEnemy but lower health and attack (2 and 1 instead
    /// of 3 and 2), so only the id, 2, tells the two apart.
    /// </summary>
    public Enemy getEasyWolfEnemy() {
        Enemy easyWolf = new Enemy {
            id = 2,
            name = "Wolf",
            overrideAnimator = setEnemyOverrideAnimator("Wolf"),
            health = 2,
            attackStat = 1,
            defenseStat = 1,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return easyWolf;
    }

    /// <summary>
    /// Display name and animator name differ ("Earthfolk robber" versus "EarthfolkRobber"); the
    /// second one must match an asset name.
    /// </summary>
    public Enemy getEarthFolkRobber() {
        Enemy earthFolk = new Enemy {
            id = 3,
            name = "Earthfolk robber",
            overrideAnimator = setEnemyOverrideAnimator("EarthfolkRobber"),
            health = 3,
            attackStat = 0,
            defenseStat = 3,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return earthFolk;
    }

    /// <summary>
    /// Its stats and animator are identical to getHiisiEnemy; only the id, 4 versus 5, separates
    /// the two.
    /// </summary>
    public Enemy getHiisiBoss() {
        Enemy hiisiBoss = new Enemy {
            id = 4,
            name = "Hiisi",
            overrideAnimator = setEnemyOverrideAnimator("Hiisi"),
            health = 4,
            attackStat = 4,
            defenseStat = 2,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return hiisiBoss;
    }

    public Enemy getHiisiEnemy() {
        Enemy hiisi = new Enemy {
            id = 5,
            name = "Hiisi",
            overrideAnimator = setEnemyOverrideAnimator("Hiisi"),
            health = 4,
            attackStat = 4,
            defenseStat = 2,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return hiisi;
    }

    public Enemy getIkuTursoEnemy() {
        Enemy ikuTurso = new Enemy {
            id = 6,
            name = "Iku-Turso",
            overrideAnimator = setEnemyOverrideAnimator("IkuTurso"),
            health = 5,
            attackStat = 4,
            defenseStat = 4,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return ikuTurso;
    }

    /// <summary>
    /// Takes its own animator, "DarkWolf", instead of reusing the wolf's.
    /// </summary>
    public Enemy getDarkWolfEnemy() {
        Enemy darkWolf = new Enemy {
            id = 7,
            name = "Dark Wolf",
            overrideAnimator = setEnemyOverrideAnimator("DarkWolf"),
            health = 3,
            attackStat = 3,
            defenseStat = 2,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return darkWolf;
    }

    /// <summary>
    /// Same health and defense as the ordinary hiisi, but attack is one lower: 3 instead of 4.
    /// </summary>
    public Enemy getInjuredHiisiEnemy() {
        Enemy injuredHiisi = new Enemy {
            id = 8,
            name = "Injured Hiisi",
            overrideAnimator = setEnemyOverrideAnimator("InjuredHiisi"),
            health = 4,
            attackStat = 3,
            defenseStat = 2,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return injuredHiisi;
    }

    /// <summary>
    /// The local variable reuses the earthFolk name from getEarthFolkRobber; each method has its
    /// own scope, so the two do not clash.
    /// </summary>
    public Enemy getEarthFolkWarrior() {
        Enemy earthFolk = new Enemy {
            id = 9,
            name = "Earthfolk stonefist",
            overrideAnimator = setEnemyOverrideAnimator("EarthfolkWarrior"),
            health = 4,
            attackStat = 1,
            defenseStat = 3,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return earthFolk;
    }

    public Enemy getBearEnemy() {
        Enemy bear = new Enemy {
            id = 10,
            name = "Bear",
            overrideAnimator = setEnemyOverrideAnimator("Bear"),
            health = 4,
            attackStat = 4,
            defenseStat = 4,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return bear;
    }

    /// <summary>
    /// Has the same display name as getBearEnemy but its own animator, "BossBear", and one point
    /// more in each stat: 5, 5, 5 against 4, 4, 4.
    /// </summary>
    public Enemy getBossBearEnemy() {
        Enemy bossBear = new Enemy {
            id = 11,
            name = "Bear",
            overrideAnimator = setEnemyOverrideAnimator("BossBear"),
            health = 5,
            attackStat = 5,
            defenseStat = 5,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return bossBear;
    }

    public Enemy getBossElkOfTheHiisi() {
        Enemy elkOfTheHiisi = new Enemy {
            id = 12,
            name = "Elk of the Hiisi",
            overrideAnimator = setEnemyOverrideAnimator("Elk"),
            health = 5,
            attackStat = 3,
            defenseStat = 5,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return elkOfTheHiisi;
    }

    /// <summary>
    /// Matches getBearEnemy in name, animator and every stat; only the id, 13, differs.
    /// </summary>
    public Enemy getCirclingBear() {
        Enemy circlingBear = new Enemy {
            id = 13,
            name = "Bear",
            overrideAnimator = setEnemyOverrideAnimator("Bear"),
            health = 4,
            attackStat = 4,
            defenseStat = 4,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return circlingBear;
    }

    /// <summary>
    /// Has the same attack and defense as getHiisiBoss, with one more health: 5 instead of 4.
    /// </summary>
    public Enemy getHiisiKing() {
        Enemy hiisiKing = new Enemy {
            id = 14,
            name = "Hiisi King",
            overrideAnimator = setEnemyOverrideAnimator("HiisiKing"),
            health = 5,
            attackStat = 4,
            defenseStat = 2,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
            return hiisiKing;
    }

    /// <summary>
    /// Loads the "NetherfolkTwo" animator and has the same stats as getNetherfolkTwoEnemy, so the
    /// id is the only difference.
    /// </summary>
    public Enemy getNetherfolkNormalEnemy() {
        Enemy netherfolk = new Enemy {
            id = 15,
            name = "Netherfolk",
            overrideAnimator = setEnemyOverrideAnimator("NetherfolkTwo"),
            health = 3,
            attackStat = 4,
            defenseStat = 4,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return netherfolk;
    }

    public Enemy getNetherfolkTwoEnemy() {
        Enemy netherfolk = new Enemy {
            id = 16,
            name = "Netherfolk",
            overrideAnimator = setEnemyOverrideAnimator("NetherfolkTwo"),
            health = 3,
            attackStat = 4,
            defenseStat = 4,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return netherfolk;
    }

    /// <summary>
    /// Uses the "NetherfolkStack" animator, which getNetherfolkBossEnemy also uses.
    /// </summary>
    public Enemy getNetherfolkStackEnemy() {
        Enemy netherfolk = new Enemy {
            id = 17,
            name = "Netherfolk",
            overrideAnimator = setEnemyOverrideAnimator("NetherfolkStack"),
            health = 5,
            attackStat = 5,
            defenseStat = 5,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return netherfolk;
    }

    /// <summary>
    /// Differs from the stack enemy only in id and in defense, 6 instead of 5.
    /// </summary>
    public Enemy getNetherfolkBossEnemy() {
        Enemy netherfolk = new Enemy {
            id = 18,
            name = "Netherfolk",
            overrideAnimator = setEnemyOverrideAnimator("NetherfolkStack"),
            health = 5,
            attackStat = 5,
            defenseStat = 6,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return netherfolk;
    }

    public Enemy getFieryHiisiEnemy() {
        Enemy fieryHiisi = new Enemy {
            id = 19,
            name = "Fiery Hiisi",
            overrideAnimator = setEnemyOverrideAnimator("FieryHiisi"),
            health = 5,
            attackStat = 4,
            defenseStat = 5,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return fieryHiisi;
    }

    /// <summary>
    /// Has the highest stats of the regular entries: health 6 and attack and defense 7.
    /// </summary>
    public Enemy getLouhiBoss() {
        Enemy louhi = new Enemy {
            id = 20,
            name = "Louhi",
            overrideAnimator = setEnemyOverrideAnimator("Louhi"),
            health = 6,
            attackStat = 7,
            defenseStat = 7,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return louhi;
    }

    /// <summary>
    /// A single Enemy whose display name is plural; there is no count field, so it fights as one
    /// unit with health 3.
    /// </summary>
    public Enemy getNetherfolkSorcerers() {
        Enemy netherfolkSorcerers = new Enemy {
            id = 21,
            name = "Netherfolk Sorcerers",
            overrideAnimator = setEnemyOverrideAnimator("NetherfolkSorcerers"),
            health = 3,
            attackStat = 5,
            defenseStat = 3,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return netherfolkSorcerers;
    }

    /// <summary>
    /// Builds an entry with id 999 that reuses the "Bear" animator and has health, attack and
    /// defense far above every other entry.
    /// </summary>
    public Enemy numberOne() {
        Enemy nro1 = new Enemy {
            id = 999,
            name = "Matti Esimerkki",
            overrideAnimator = setEnemyOverrideAnimator("Bear"),
            health = 107,
            attackStat = 420,
            defenseStat = 666,
            attackDice = 0,
            defenseDice = 0,
            staticAttackBonus = 0,
            staticDefenseBonus = 0
        };
        return nro1;
    }

    /// <summary>
    /// Plain data holder for one combatant; all members are public and can be changed after
    /// construction.
    /// </summary>
    public class Enemy {
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// None of the getters set this, so it stays null until a caller assigns it, for example
        /// from setEnemyImage.
        /// </summary>
        public Sprite image { get; set; }
        /// <summary>
        /// May be null if the named animator asset could not be loaded.
        /// </summary>
        public RuntimeAnimatorController overrideAnimator { get; set; }
        public int health { get; set; }
        public int attackStat { get; set; }
        public int defenseStat { get; set; }
        public int attackDice { get; set; }
        public int defenseDice { get; set; }
        /// <summary>
        /// A public field rather than a property; each Enemy gets its own empty list, so adding a
        /// skill to one enemy leaves the others unchanged.
        /// </summary>
        public List<Skill> skills = new List<Skill>();
        public int staticAttackBonus { get; set; }
        public int staticDefenseBonus { get; set; }
    }

    /// <summary>
    /// An explicit static constructor, even an empty one, stops the C# compiler from marking the
    /// type beforefieldinit, so the instance field is set up no earlier than the first use of the
    /// class.
    /// </summary>
    static EnemyLibrary() {
    }
 
    /// <summary>
    /// Private, so no code outside the class can create a second catalog.
    /// </summary>
    private EnemyLibrary() {
    }
 
    /// <summary>
    /// Always returns the same object, created when the class is first used.
    /// </summary>
    public static EnemyLibrary Instance {
        get {
            return instance;
        }
    }
}
