/*
 * Picks the enemy's skill for a combat round from a fixed per-enemy schedule keyed on enemy.id and
 * the round number, and applies that skill's dice and modifiers to the shared CombatController.
 * handleEnemySkill chooses a defensive skill when the player attacks and an offensive one
 * otherwise. With getting set it only returns the choice, so callers can preview future rounds
 * without touching combat stats. Applied skills and passives are flagged active on the library
 * lists; skillActive and passiveSkillActive read those flags, and deactivateSkills and
 * deactivatePassiveSkills clear them. Dice totals live on CombatController and are capped at
 * MAX_ADDITIONAL_DICE.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySkillController {

    /// <summary>
    /// Only enemy.id is read from this record; it selects both the skill schedule in
    /// handleEnemySkill and the passive in setPassiveSkills.
    /// </summary>
    private EnemyLibrary.Enemy enemy;
    /// <summary>
    /// Indexed by the EnemySkillLibrary constants (STURDYBLOCK, BALANCEDSTRIKE and so on), so list
    /// positions must match those constants.
    /// </summary>
    private List<Skill> enemySkills;
    private List<PassiveSkill> enemyPassiveSkills;
    private List<int> skillCoolDowns = new List<int>();
    /// <summary>
    /// Receives dice counts and bonus values in setSkillStats and supplies the indicator controller
    /// used when passives are switched on.
    /// </summary>
    private CombatController combatController;

    private bool useEveryOtherSkillToggle;
    private bool usedSameRemainderCheckSkill;
    private bool usedSameRemainderCheckSkillGetter;
    private bool useEveryOtherSkillToggleGetter;
    /// <summary>
    /// Holds only the latest choice; each handleEnemySkill call, preview calls included, overwrites
    /// it before reading it.
    /// </summary>
    private Skill combatSkill;

    private bool usedSameRemainderDefenseSkill;

    private bool usedSameRemainderAttackSkill;

    private int usedInRound;

    /// <summary>
    /// EnemySkillLibrary.Instance must already exist when an enemy is set up, because both skill
    /// lists are taken from it here and never refreshed.
    /// </summary>
    public EnemySkillController(EnemyLibrary.Enemy enemy, CombatController combatController) {
        this.combatController = combatController;
        this.enemy = enemy;
        useEveryOtherSkillToggle = false;
        useEveryOtherSkillToggleGetter = false;
        enemySkills = EnemySkillLibrary.Instance.getAllEnemySkills();
        enemyPassiveSkills = EnemySkillLibrary.Instance.getAllEnemyPassiveSkills();
    }

    /// <summary>
    /// <para>Will find what skill the enemy has chosen to use, by checking the mode of combat,
    /// and if it is attacking or defending.</para>
    /// <para>Will then return the chosen skill, and unless only getting it, set
    /// the skill's stats to be used in the combatController.</para>
    /// </summary>
    /// <param name="round">The round the combat is at</param>
    /// <param name="playerAttacking">
    /// Whether the player is attacking this round, determining whether the enemy defends or attacks
    /// </param>
    /// <returns>Returns the chosen Skill of the enemy</returns>
    public Skill handleEnemySkill(int round, bool playerAttacking, bool getting = false) {
        // Each enemy's cycle is a modulo test on the round. For example, enemy 20 defending gets
        // STAGGERINGHEX on rounds 3, 7 and 11, SHROUDOFDARKNESS on rounds 5, 9 and 13, and
        // STURDYBLOCK otherwise; its round 1 choice is replaced further down.
        if (playerAttacking) {
            // special
            if (enemy.id == 4 || enemy.id == 5 || enemy.id == 8) {
                // Enemies 4, 5 and 8 use TOUGHSKIN on rounds 3, 7, 11 and so on, one round in
                // four.
                if(round%4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.TOUGHSKIN];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            } else if (enemy.id == 9) {
                if (round%4 == 2) {
                    combatSkill = enemySkills[EnemySkillLibrary.TOUGHSKIN];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            } else if(enemy.id == 11) {
                if(round%4 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.ENRAGE];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            }
            else if(enemy.id == 10 || enemy.id == 13) {
                if(round%3 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.ENRAGE];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            } else if(enemy.id == 12) {
                if(round%2 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.RETREAT];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            } else if(enemy.id == 19) {
                // Gives UNBEARABLEHEAT on rounds 3, 5, 9, 11, 15 and 17: two rounds in every six,
                // two apart.
                if(round%6 == 3 || round%6 == 5) {
                    combatSkill = enemySkills[EnemySkillLibrary.UNBEARABLEHEAT];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            } else if(enemy.id == 20) {
                if (round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.SHROUDOFDARKNESS];
                } else if (round % 4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.STAGGERINGHEX];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            } else if (enemy.id == 21) {
                if(round%4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.STAGGERINGHEX];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
                }
            }
            // default
            else {
                // Enemies without a case here, such as 0 or 1, always defend with STURDYBLOCK.
                combatSkill = enemySkills[EnemySkillLibrary.STURDYBLOCK];
            }

            // Runs after the per-enemy choice, so every enemy's defending round 1 uses
            // INITIALBLOCK whatever its schedule says. The attacking branch has no such override.
            if (round == 1) {
                combatSkill = enemySkills[EnemySkillLibrary.INITIALBLOCK];
            }
        } else if (!playerAttacking) {
            if (enemy.id == 0) {
                // Enemy 0 alternates, using FEROCIOUSATTACK on even rounds and BALANCEDSTRIKE on
                // odd rounds.
                if (round % 2 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.FEROCIOUSATTACK];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }

            } else if (enemy.id == 1) {
                if (round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.FEROCIOUSATTACK];
                } else if (round % 4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.SHARPCLAWS];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }

            } else if (enemy.id == 3) {
                if (round % 2 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.PLUNDER];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 4 || enemy.id == 5 || enemy.id == 8) {
                if (round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.SHARPCLAWS];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 6) {
                if (round % 2 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.IMPALINGHORNS];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 7) {
                if (round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.FEROCIOUSATTACK];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 9) {
                if (round % 4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.STAGGERINGSLAM];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 11) {
                if (round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.SHARPCLAWS];
                } else if (round % 4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.STAGGERINGSLAM];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 10 || enemy.id == 13) {
                if (round % 3 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.STAGGERINGSLAM];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 12) {
                if (round % 2 == 0) {
                    combatSkill = enemySkills[EnemySkillLibrary.IMPALINGHORNS];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 14) {
                if(round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.STAGGERINGSLAM];
                } else if(round % 4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.DEVOURFLESH];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 15 || enemy.id == 16 || enemy.id == 17 || enemy.id == 18) {
                if(round%2 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.HORRIFYINGGRASP];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if(enemy.id == 19) {
                // Gives FLAMINGCLAWS on rounds 1, 3, 6, 7, 9, 12 and 13, so three of every six
                // rounds repeat that pattern.
                if(round % 3 == 0 || round % 6 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.FLAMINGCLAWS];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if (enemy.id == 20) {
                // Enemy 20 cycles CURSEOFAGONY, PESTILENCE, TORMENTINGHEX and HORRIFYINGGRASP over
                // rounds 1 to 4, then repeats.
                if (round % 4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.CURSEOFAGONY];
                } else if (round % 4 == 2) {
                    combatSkill = enemySkills[EnemySkillLibrary.PESTILENCE];
                } else if (round % 4 == 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.TORMENTINGHEX];
                } else if (round % 4 == 0 && round > 3) {
                    combatSkill = enemySkills[EnemySkillLibrary.HORRIFYINGGRASP];
                }
                else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else if(enemy.id == 21) {
                if(round%4 == 1) {
                    combatSkill = enemySkills[EnemySkillLibrary.CURSEOFAGONY];
                } else {
                    combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
                }
            } else {
                // Ids without a case here, such as 2, always attack with BALANCEDSTRIKE.
                combatSkill = enemySkills[EnemySkillLibrary.BALANCEDSTRIKE];
            }
        }

        // With getting true the choice is only returned, so preview calls leave dice counts,
        // bonuses and active flags unchanged.
        if (!getting) {
            setSkillStats(combatSkill);
        }
        return combatSkill;
    }

    /// <summary>
    /// <para>Set some of the enemy's passive skills</para>
    /// </summary>
    public void setPassiveSkills() {
        // The id groups below do not overlap, so each enemy gets at most one passive, and ids such
        // as 0, 3, 6 and 20 get none. Each match sets the passive's flag and shows its combat
        // indicator.
        if (enemy.id == 7 || enemy.id == 1) {
            enemyPassiveSkills[EnemySkillLibrary.BLOODTHIRST].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.bloodthirst, false);
        }

        if (enemy.id == 9) {
            enemyPassiveSkills[EnemySkillLibrary.STONESKIN].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.stoneSkin, false);
        }

        if (enemy.id == 10 || enemy.id == 13 || enemy.id == 11) {
            enemyPassiveSkills[EnemySkillLibrary.WOUNDEDRAGE].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.woundedRage, false);
        }

        if(enemy.id == 4 || enemy.id == 5 || enemy.id == 8 || enemy.id == 14) {
            enemyPassiveSkills[EnemySkillLibrary.REGENERATE].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.regeneration, false);
        }

        if(enemy.id == 15 || enemy.id == 16 || enemy.id == 17 || enemy.id == 18 || enemy.id == 21) {
            enemyPassiveSkills[EnemySkillLibrary.DECAYINGFLESH].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.decayingFlesh, false);
        }

        if(enemy.id == 19) {
            enemyPassiveSkills[EnemySkillLibrary.BURNINGHATRED].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.burninghatred, false);
        }
        if(enemy.id == 12) {
            enemyPassiveSkills[EnemySkillLibrary.MADEOFSTONE].active = true;
            combatController.combatIndicatorController.activateIndicator(CombatIndicatorController.madeofStone, false);
        }
    }

    /// <summary>
    /// Set stats for the enemy fighter based on the chosen skill stats
    /// </summary>
    private void setSkillStats(Skill combatSkill) {
        // addDiceToEnemy already stores the capped total on combatController and returns it, so
        // these assignments write that same value back. The attack and defense bonuses instead add
        // with +=, so they stack on whatever values are already there.
        combatController.enemyAttackDiceAmount = addDiceToEnemy(combatSkill.attDice, true);
        combatController.enemyDefenseDiceAmount = addDiceToEnemy(combatSkill.defDice, false);
        combatController.enemyTempBonusAttackVal += combatSkill.attMod;
        combatController.enemyTempBonusDefenseVal += combatSkill.defMod;
        // The flag lets skillActive report this skill until deactivateSkills clears it.
        combatSkill.active = true;
    }

    /// <summary>
    /// Takes the id of the entry at list index id and returns true if any entry with that id is
    /// active. The index must be inside the list, or the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal bool skillActive(int id) {
        foreach(Skill skill in enemySkills) {
            if(skill.id == enemySkills[id].id) {
                if(skill.active) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same lookup as skillActive, over the passive list and the flags set in setPassiveSkills.
    /// </summary>
    internal bool passiveSkillActive(int id) {
        foreach(PassiveSkill skill in enemyPassiveSkills) {
            if(skill.id == enemyPassiveSkills[id].id) {
                if(skill.active) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The flags sit on the list entries, so skills marked in setSkillStats stay active across
    /// rounds until this runs.
    /// </summary>
    internal void deactivateSkills() {
        foreach(Skill skill in enemySkills) {
            if(skill.active) {
                skill.active = false;
            }
        }
    }

    /// <summary>
    /// Clears the passives switched on by setPassiveSkills. It does not touch the combat
    /// indicators.
    /// </summary>
    internal void deactivatePassiveSkills() {
        foreach(PassiveSkill skill in enemyPassiveSkills) {
            if(skill.active) {
                skill.active = false;
            }
        }
    }

    /// <summary>
    /// Adds diceAmount to the stored count and clamps only from above. With a stored 2 and a skill
    /// adding 3, the result 5 is kept unless it exceeds MAX_ADDITIONAL_DICE, which then replaces
    /// it. A negative diceAmount lowers the count with no floor.
    /// </summary>
    private int addDiceToEnemy(int diceAmount, bool attackDice) {
        if (attackDice) {
            combatController.enemyAttackDiceAmount += diceAmount;
            if (combatController.enemyAttackDiceAmount > CombatController.MAX_ADDITIONAL_DICE) {
                combatController.enemyAttackDiceAmount = CombatController.MAX_ADDITIONAL_DICE;
            }
            return combatController.enemyAttackDiceAmount;
        } else {
            combatController.enemyDefenseDiceAmount += diceAmount;
            if (combatController.enemyDefenseDiceAmount > CombatController.MAX_ADDITIONAL_DICE) {
                combatController.enemyDefenseDiceAmount = CombatController.MAX_ADDITIONAL_DICE;
            }
            return combatController.enemyDefenseDiceAmount;
        }
    }
}
