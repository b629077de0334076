/*
 * Plain data holders for an active skill with dice, modifiers, cooldown and UI sprites, and for a
 * passive skill with only identity and an active flag. The constructors set fallback values: 3
 * attack and 3 defense dice, zero modifiers, a non-attack skill, no sprites and the placeholder
 * text "defaulted".
 */
using UnityEngine;

public class Skill
{
    public Skill()
    {
        this.id = 0;
        this.name ="defaulted";
        this.description = "defaulted";
        this.attDice = 3;
        this.defDice = 3;
        this.attMod = 0;
        this.defMod = 0;
        this.isAttack = false;
        this.coolDown = 0;

        this.notChosenSprite = null;
        this.chosenSprite = null;
        this.cardBaseSprite = null;

        this.active = false;
    }

    /// <summary>
    /// SingleSkill compares this id with its skillId to find the skill in the player's lists.
    /// </summary>
    public int id { get; set; }
    public string name { get; set; }
    public string description { get; set; }

    public int attDice { get; set; }
    public int defDice { get; set; }

    public int attMod { get; set; }
    public int defMod { get; set; }

    public int coolDown { get; set; }
    public bool isAttack { get; set; }

    public Sprite notChosenSprite { get; set; }
    public Sprite chosenSprite { get; set; }
    public Sprite cardBaseSprite { get; set; }
    public bool active { get; set; }
}

public class PassiveSkill
{
    public PassiveSkill()
    {
        this.id = 0;
        this.name = "defaulted";
        this.description = "defaulted";
        this.active = false;
    }

    public int id { get; set; }
    public string name { get; set; }
    public string description { get; set; }
    public bool active { get; set; }
}
