/*
 * Builds combat skill definitions on demand from an integer id, through one shared instance.
 * getSkill first reloads three sprite atlases from Resources into instance fields. A switch then
 * hands the id to a private builder, which returns a fresh Skill filled with dice counts,
 * modifiers, cooldown, text and sprites. The sprites are picked from those atlases by exact name.
 * Any id not matched by a case falls back to a default skill with id 0. Builders read the atlas
 * fields, so they only work after getSkill has loaded them; this holds because they are private
 * and only called from that switch.
 */
using System.Linq;
using UnityEngine;

public class SkillLibrary
{

    /// <summary>
    /// Created eagerly when the class is first touched; the private constructor keeps this the only
    /// instance.
    /// </summary>
    private static readonly SkillLibrary instance = new SkillLibrary();

    /// <summary>
    /// Filled from Skill_Icon_Atlas_01 on each getSkill call; builders take chosenSprite from here.
    /// </summary>
    private Sprite[] activeIcons;
    /// <summary>
    /// Filled from Skill_Icon_Atlas_02. Builders take notChosenSprite from here with the same name
    /// suffix as the chosen icon, so both states of one skill pair up.
    /// </summary>
    private Sprite[] nonActiveIcons;

    /// <summary>
    /// Skillcard_Atlas sprites used as the card background for every skill, the default one
    /// included.
    /// </summary>
    private Sprite[] cards;



    /// <summary>
    /// Private, so that Instance is the only way to reach the class.
    /// </summary>
    private SkillLibrary() { }

    /// <summary>
    /// Read-only access to the single eagerly created instance; there is no lazy setup or locking.
    /// </summary>
    public static SkillLibrary Instance
    {
        get { return instance; }
    }


    /// <summary>
    /// Returns a new Skill for the given id, so each caller gets its own object, while the sprites
    /// it points to are the loaded assets. Example: getSkill(222) reaches preparation and yields
    /// attDice 1, defDice 1, attMod -2, coolDown 1 and card Skillcard_Atlas_13. getSkill(7) matches
    /// no case and yields the default skill with id 0.
    /// </summary>
    public Skill getSkill(int id)
    {
        // The atlases are reloaded on every call, replacing the fields. They must be loaded before
        // the switch, because every builder reads them.
        activeIcons = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_01");
        nonActiveIcons = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_02");
        cards = Resources.LoadAll<Sprite>("Sprites/Combat/Skillcard_Atlas");

        // This placeholder is always replaced, since every branch, default included, assigns s.
        Skill s = new Skill();

        // Ids are matched as exact values, not ranges, so an id between listed ones such as 112
        // falls through to default.
        switch (id) {
            case 1: //defence
                s = wardingSpell();
                break;
            case 2: // defence
                s = sturdyBlock();
                break;
            case 3:
                s = higherGround();
                break;
            case 4: // attack
                s = cautiousPoke();
                break;
            case 5:
                s = balancedStrike();
                break;
            case 6: //attack
                s = recklessCharge();
                break;

            case 111:
                s = equalizer();
                break;
            case 211:
                s = sharpFocus();
                break;


            case 312:
                s = feralBite();
                break;
            case 412:
                s = mercyKill();
                break;

            case 121:
                s = healingWaters();
                break;
            case 122:
                s = bloodPact();
                break;


            case 221:
                s = hastyRetreat();
                break;
            case 222:
                s = preparation();
                break;

            case 321:
                s = guardDog();
                break;
            case 322:
                s = frenzy();
                break;

            case 421:
                s = counterAttack();
                break;
            case 422:
                s = deathWish();
                break;


            case 131:
                s = borrowedTime();
                break;
            case 132:
                s = deceivingRitual();
                break;


            case 231:
                s = injuredDefence();
                break;
            case 232:
                s = twinStrike();
                break;

            case 331:
                s = mansBestFriend();
                break;
            case 332:
                s = flankingStrike();
                break;


            case 431:
                s = elusiveDodge();
                break;
            case 432:
                s = destroyTheWeak();
                break;

            // Catches every id without a case, including 0 and negatives, so an unknown id never
            // throws here.
            default:
                s = defaultSkill();
                break;
        }

        return s;
    }



    /// <summary>
    /// Fallback for unknown ids. Its two icons come from single Resources.Load calls under _UI
    /// rather than from the icon atlases. The card base still comes from cards, so cards must
    /// already be loaded. coolDown and isAttack are not set here and keep whatever defaults Skill
    /// gives them.
    /// </summary>
    private Skill defaultSkill()
    {
        return new Skill() {
            id = 0,
            name = "Default skill",
            description = "This description defaulted :c",
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            notChosenSprite = Resources.Load<Sprite>("_UI/kirves"),
            chosenSprite = Resources.Load<Sprite>("_UI/kirves-better"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_0")
        };
    }

    /// <summary>
    /// Id 1. Trades 2 attack for 2 defence through modifiers only, with no extra dice, cooldown 0
    /// and isAttack not set. Enumerable.Single throws if the atlas has no sprite with the given
    /// name, or more than one. A renamed or duplicated atlas slice therefore makes this and every
    /// similar builder throw.
    /// </summary>
    private Skill wardingSpell()
    {
        Skill skill = new Skill() {
            id = 1,
            name = "Warding spell (Defence)",
            description = string.Empty,
            attDice = 0,
            defDice = 0,
            attMod = -2,
            defMod = 2,
            coolDown = 0,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_12"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_12"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_0")
        };

        return skill;
    }

    /// <summary>
    /// Id 2. Every number is zero and isAttack is not set, so this skill carries only its sprites:
    /// icon suffix 13, card 1.
    /// </summary>
    private Skill sturdyBlock()
    {
        Skill skill = new Skill() {
            id = 2,
            name = "Sturdy block (Defence)",
            description = string.Empty,
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            coolDown = 0,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_13"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_13"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_1")
        };

        return skill;
    }

    /// <summary>
    /// Id 3. Despite the Defence label it adds one attack die and costs 3 defence, with isAttack
    /// not set.
    /// </summary>
    private Skill higherGround()
    {
        Skill skill = new Skill() {
            id = 3,
            name = "Higher ground (Defence)",
            description = string.Empty,
            attDice = 1,
            defDice = 0,
            attMod = 0,
            defMod = -3,
            coolDown = 0,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_14"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_14"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_2")
        };

        return skill;
    }


    /// <summary>
    /// Id 4. First of the basic skills that set isAttack true; it gives two defence dice and no
    /// attack dice.
    /// </summary>
    private Skill cautiousPoke()
    {
        Skill skill = new Skill() {
            id = 4,
            name = "Cautious poke (Attack)",
            description = string.Empty,
            attDice = 0,
            defDice = 2,
            attMod = 0,
            defMod = 0,
            isAttack = true,
            coolDown = 0,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_15"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_15"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_3")
        };

        return skill;
    }

    /// <summary>
    /// Id 5. One die of each kind and no modifiers, between cautiousPoke (0 attack dice) and
    /// recklessCharge (2 attack dice).
    /// </summary>
    private Skill balancedStrike()
    {
        Skill skill = new Skill() {
            id = 5,
            name = "Balanced strike (Attack)",
            description = string.Empty,
            attDice = 1,
            defDice = 1,
            attMod = 0,
            defMod = 0,
            isAttack = true,
            coolDown = 0,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_16"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_16"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_4")
        };

        return skill;
    }

    /// <summary>
    /// Id 6. Two attack dice and no defence dice. This is the last of ids 1 to 6, all of which use
    /// cooldown 0.
    /// </summary>
    private Skill recklessCharge()
    {
        Skill skill = new Skill() {
            id = 6,
            name = "Reckless charge (Attack)",
            description = string.Empty,
            attDice = 2,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            isAttack = true,
            coolDown = 0,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_17"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_17"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_5")
        };

        return skill;
    }

    /// <summary>
    /// Id 111. Carries no dice or modifiers. Its effect exists here only as description text, which
    /// this class never reads. Cooldown 1.
    /// </summary>
    private Skill equalizer()
    {
        Skill skill = new Skill() {
            id = 111,
            name = "Equalizer (Defence)",
            description = "Reroll all dice with value of 1",
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            isAttack = false,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_8"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_8"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_6")
        };

        return skill;
    }

    /// <summary>
    /// Id 211. Plain defence with cooldown 1; the bonus in the description is not encoded in any
    /// numeric field here.
    /// </summary>
    private Skill sharpFocus()
    {
        Skill skill = new Skill() {
            id = 211,
            name = "Sharp focus (Defence)",
            description = "Success: Gain +2 attack next round",
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            isAttack = false,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_9"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_9"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_7")
        };

        return skill;
    }

    /// <summary>
    /// Id 312. Attack with one defence die and cooldown 2; icon suffix 10, card 8.
    /// </summary>
    private Skill feralBite()
    {
        Skill skill = new Skill() {
            id = 312,
            name = "Feral bite (Attack)",
            description = "Success: Deal 1 extra damage after next attack.",
            attDice = 0,
            defDice = 1,
            attMod = 0,
            defMod = 0,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_10"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_10"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_8")
        };

        return skill;
    }
    /// <summary>
    /// Id 412. Two attack dice and cooldown 2. The per-health bonus named in the description is not
    /// part of attMod, which stays 0.
    /// </summary>
    private Skill mercyKill()
    {
        Skill skill = new Skill() {
            id = 412,
            name = "Mercy kill (Attack)",
            description = "+1 attack for each lost enemy health",
            attDice = 2,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_11"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_11"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_9")
        };

        return skill;
    }



    /// <summary>
    /// Id 121, shown to players as Purifying waters, so searching by display name will not find
    /// this method. Same modifiers as wardingSpell (-2 attack, +2 defence), but cooldown 2 and icon
    /// suffix 0.
    /// </summary>
    private Skill healingWaters()
    {
        Skill skill = new Skill {
            id = 121,
            name = "Purifying waters (Defence)",
            description = "Success: Remove your debuffs",
            attDice = 0,
            defDice = 0,
            attMod = -2,
            defMod = 2,
            isAttack = false,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_0"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_0"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_10")
        };

        return skill;
    }

    /// <summary>
    /// Id 122. Two attack dice with +1 attack and +2 defence modifiers, cooldown 1.
    /// </summary>
    private Skill bloodPact()
    {
        Skill skill = new Skill {
            id = 122,
            name = "Blood pact (Attack)",
            description = "Failure: take 1 damage",
            attDice = 2,
            defDice = 0,
            attMod = 1,
            defMod = 2,
            isAttack = true,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_1"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_1"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_11")
        };

        return skill;
    }

    /// <summary>
    /// Id 221. One defence die and cooldown 1; the die-setting effect lives only in the
    /// description. Icon suffix 2, card 12.
    /// </summary>
    private Skill hastyRetreat()
    {
        Skill skill = new Skill {
            id = 221,
            name = "Hasty retreat (Defence)",
            description = "Your highest defense die value is set to 3",
            attDice = 0,
            defDice = 1,
            attMod = 0,
            defMod = 0,
            isAttack = false,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_2"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_2"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_12")
        };

        return skill;
    }

    /// <summary>
    /// Id 222. One die of each kind with -2 attack, cooldown 1.
    /// </summary>
    private Skill preparation()
    {
        Skill skill = new Skill {
            id = 222,
            name = "Preparation (Attack)",
            description = "Your next defence will have the same first die as this attack",
            attDice = 1,
            defDice = 1,
            attMod = -2,
            defMod = 0,
            isAttack = true,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_3"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_3"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_13")
        };

        return skill;
    }

    /// <summary>
    /// Id 321. No dice or modifiers, cooldown 1; icon suffix 4, card 14.
    /// </summary>
    private Skill guardDog()
    {
        Skill skill = new Skill {
            id = 321,
            name = "Guard dog (Defence)",
            description = "Re-roll 1 enemy die with a value of 6",
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            isAttack = false,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_4"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_4"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_14")
        };

        return skill;
    }

    /// <summary>
    /// Id 322. One die each, +1 attack and -2 defence, cooldown 1; the conditional extra damage is
    /// description text only.
    /// </summary>
    private Skill frenzy()
    {
        Skill skill = new Skill {
            id = 322,
            name = "Frenzy (Attack)",
            description = "+1 damage if attack exceeds defence by 3 or more",
            attDice = 1,
            defDice = 1,
            attMod = 1,
            defMod = -2,
            isAttack = true,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_5"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_5"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_15")
        };

        return skill;
    }

    /// <summary>
    /// Id 421. The only builder here that sets a negative dice count, defDice -1, so any code
    /// reading defDice sees a value below zero for this skill.
    /// </summary>
    private Skill counterAttack()
    {
        Skill skill = new Skill {
            id = 421,
            name = "Counterattack (Defence)",
            description = "Success: Deal 1 damage",
            attDice = 0,
            defDice = -1,
            attMod = 0,
            defMod = 0,
            isAttack = false,
            coolDown = 1,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_6"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_6"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_16")
        };

        return skill;
    }

    /// <summary>
    /// Id 422. Has the largest attack modifier in this class, +3, paired with -2 defence and
    /// cooldown 2.
    /// </summary>
    private Skill deathWish()
    {
        Skill skill = new Skill {
            id = 422,
            name = "Death wish (Attack)",
            description = "Take 1 damage if you have any attack dice with value of 1",
            attDice = 1,
            defDice = 1,
            attMod = 3,
            defMod = -2,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_7"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_7"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_17")
        };

        return skill;
    }

    /// <summary>
    /// Id 131, displayed as Desperate times. One defence die and +1 defence, cooldown 2. From here
    /// to the end, each builder's card number is its icon suffix plus one (here icon 18, card 19).
    /// </summary>
    private Skill borrowedTime()
    {
        Skill skill = new Skill {
            id = 131,
            name = "Desperate times (Defence)",
            description = "For one turn, all damage taken is increased by 1",
            attDice = 0,
            defDice = 1,
            attMod = 0,
            defMod = 1,
            isAttack = false,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_18"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_18"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_19")
        };

        return skill;
    }
    /// <summary>
    /// Id 132. Same dice and modifiers as preparation (one die each, -2 attack), but cooldown 2.
    /// </summary>
    private Skill deceivingRitual()
    {
        Skill skill = new Skill {
            id = 132,
            name = "Deceiving ritual (Attack)",
            description = "Swap the values of your and opponent's first dice",
            attDice = 1,
            defDice = 1,
            attMod = -2,
            defMod = 0,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_19"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_19"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_20")
        };

        return skill;
    }

    /// <summary>
    /// Id 231, displayed as Endure the pain. No dice or modifiers; the per-health bonus is
    /// description text only. Cooldown 2.
    /// </summary>
    private Skill injuredDefence()
    {
        Skill skill = new Skill {
            id = 231,
            name = "Endure the pain (Defence)",
            description = "+1 defence for each lost health",
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = 0,
            isAttack = false,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_20"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_20"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_21")
        };

        return skill;
    }

    /// <summary>
    /// Id 232. An attack that gives one defence die and no attack dice, cooldown 2.
    /// </summary>
    private Skill twinStrike()
    {
        Skill skill = new Skill {
            id = 232,
            name = "Twin strike (Attack)",
            description = "Add another copy of your first die",
            attDice = 0,
            defDice = 1,
            attMod = 0,
            defMod = 0,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_21"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_21"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_22")
        };

        return skill;
    }

    /// <summary>
    /// Id 331. -1 attack and no dice, cooldown 2; icon suffix 22, card 23.
    /// </summary>
    private Skill mansBestFriend()
    {
        Skill skill = new Skill {
            id = 331,
            name = "Man's best friend (Defence)",
            description = "Re-roll you lowest value die",
            attDice = 0,
            defDice = 0,
            attMod = -1,
            defMod = 0,
            isAttack = false,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_22"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_22"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_23")
        };

        return skill;
    }

    /// <summary>
    /// Id 332, displayed as Animal instinct rather than by the method name. One die each with -1
    /// attack, cooldown 2.
    /// </summary>
    private Skill flankingStrike()
    {
        Skill skill = new Skill {
            id = 332,
            name = "Animal instinct (Attack)",
            description = "Re-roll enemy's highest value die",
            attDice = 1,
            defDice = 1,
            attMod = -1,
            defMod = 0,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_23"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_23"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_24")
        };

        return skill;
    }

    /// <summary>
    /// Id 431. -2 defence and no dice, cooldown 2; its description matches deceivingRitual's swap,
    /// but this one is not an attack.
    /// </summary>
    private Skill elusiveDodge()
    {
        Skill skill = new Skill {
            id = 431,
            name = "Elusive dodge (Defence)",
            description = "Swap the values of your and enemy's first dice",
            attDice = 0,
            defDice = 0,
            attMod = 0,
            defMod = -2,
            isAttack = false,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_24"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_24"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_25")
        };

        return skill;
    }



    /// <summary>
    /// Id 432. Same numbers as flankingStrike; only id, text and sprites (icon suffix 25, card 26)
    /// tell them apart.
    /// </summary>
    private Skill destroyTheWeak()
    {
        Skill skill = new Skill {
            id = 432,
            name = "Destroy the weak (Attack)",
            description = "Destroy enemy's die with lowest value",
            attDice = 1,
            defDice = 1,
            attMod = -1,
            defMod = 0,
            isAttack = true,
            coolDown = 2,
            notChosenSprite = nonActiveIcons.Single(s => s.name == "Skill_Icon_Atlas_02_25"),
            chosenSprite = activeIcons.Single(s => s.name == "Skill_Icon_Atlas_01_25"),
            cardBaseSprite = cards.Single(s => s.name == "Skillcard_Atlas_26")
        };

        return skill;
    }






}
