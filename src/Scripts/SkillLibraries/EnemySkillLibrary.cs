/*
 * Builds enemy active and passive skills as fresh Skill and PassiveSkill objects, with one private
 * builder per skill, behind a single shared instance. Callers can take every skill at once from
 * the two list methods, or look up one active skill by number through getSkill. The case numbers
 * in getSkill match the public constants and the id each builder sets. getSkill also reloads the
 * sprite atlases into fields on every call, and only the fallback skill reads from them.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class EnemySkillLibrary
{

  /// <summary>
  /// Created once when the class is first used; the private constructor makes Instance the only way
  /// to reach it.
  /// </summary>
  private static readonly EnemySkillLibrary instance = new EnemySkillLibrary();
  /// <summary>
  /// Reloaded from Resources at the start of every getSkill call.
  /// </summary>
  private Sprite[] activeIcons, nonActiveIcons;

  /// <summary>
  /// defaultSkill searches this with Single, which throws unless exactly one sprite has the name it
  /// asks for; getSkill fills it before any builder runs.
  /// </summary>
  private Sprite[] cards;

  //Attack
  public static int BALANCEDSTRIKE = 0, FEROCIOUSATTACK = 1, DEVOURFLESH = 2, PLUNDER = 3, VANISH = 4, SHARPCLAWS = 5, TOUGHSKIN = 6, IMPALINGHORNS = 7, INITIALBLOCK = 8, STURDYBLOCK = 9, STAGGERINGSLAM = 10,
  RETREAT = 11, ACCULUMATIONOFFLESH = 12, HORRIFYINGGRASP = 13, FLAMINGCLAWS = 14, UNBEARABLEHEAT = 15, CURSEOFAGONY = 16, PESTILENCE = 17, TORMENTINGHEX = 18, SHROUDOFDARKNESS = 19, STAGGERINGHEX = 20,
  ENRAGE = 21;

  //Passive
  public static int STONESKIN = 0, WOUNDEDRAGE = 1, DECAYINGFLESH = 2, BURNINGHATRED = 3, BLOODTHIRST = 4, MADEOFSTONE = 5, REGENERATE = 6;

  private EnemySkillLibrary(){}

  public static EnemySkillLibrary Instance{
    get{ return instance; }
  }

/*
* Gets all defined skills.
*/
  public List<Skill> getAllEnemySkills()
  {
    // Adds the builders in constant order 0 to 21, so the list index equals the skill id. Each
    // call creates new objects, so a caller can change them without affecting later calls. The
    // fallback skill is not included, and nothing here loads the atlases.
    List<Skill> skills = new List<Skill>();
    skills.Add(balancedStrike());
    skills.Add(ferociousAttack());
    skills.Add(devourFlesh());
    skills.Add(plunder());
    skills.Add(vanish());
    skills.Add(sharpClaws());
    skills.Add(toughSkin());
    skills.Add(impalingHorns());
    skills.Add(initialBlock());
    skills.Add(sturdyBlock());
    skills.Add(staggeringSlam());
    skills.Add(retreat());
    skills.Add(acculumationOfFlesh());
    skills.Add(horrifyingGrasp());
    skills.Add(flamingClaws());
    skills.Add(unbearableHeat());
    skills.Add(curseOfAgony());
    skills.Add(pestilence());
    skills.Add(tormentingHex());
    skills.Add(shroudOfDarkness());
    skills.Add(staggeringHex());
    skills.Add(enrage());

    return skills;
  }

  /// <summary>
  /// Returns the seven passives in constant order, STONESKIN to REGENERATE, freshly built on each
  /// call.
  /// </summary>
  public List<PassiveSkill> getAllEnemyPassiveSkills()
  {
    List<PassiveSkill> passiveSkills = new List<PassiveSkill>();

    passiveSkills.Add(stoneSkin());
    passiveSkills.Add(woundedRage());
    passiveSkills.Add(decayingFlesh());
    passiveSkills.Add(burningHatred());
    passiveSkills.Add(bloodthirst());
    passiveSkills.Add(madeOfStone());
    passiveSkills.Add(regenerate());

    return passiveSkills;
  }

  public Skill getSkill(int id)
  {
    // All three atlases are loaded before the switch because the default case builds defaultSkill,
    // which reads cards.
    activeIcons = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_01");
    nonActiveIcons = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_02");
    cards = Resources.LoadAll<Sprite>("Sprites/Combat/Skillcard_Atlas");


    Skill skill = new Skill();
    // Known numbers map straight to their builders; for example, getSkill(21) returns enrage with
    // id 21. Any other number, such as 22 or -1, is logged and yields the fallback with id 999.
    switch (id)
    {
      case 0:
        skill = balancedStrike();
        break;

      case 1:
        skill = ferociousAttack();
        break;

      case 2:
        skill = devourFlesh();
        break;

      case 3:
        skill = plunder();
        break;

      case 4:
        skill = vanish();
        break;

      case 5:
        skill = sharpClaws();
        break;

      case 6:
        skill = toughSkin();
        break;

      case 7:
        skill = impalingHorns();
        break;

      case 8:
        skill = initialBlock();
        break;

      case 9:
        skill = sturdyBlock();
        break;

      case 10:
        skill = staggeringSlam();
        break;

      case 11:
        skill = retreat();
        break;

      case 12:
        skill = acculumationOfFlesh();
        break;

      case 13:
        skill = horrifyingGrasp();
        break;

      case 14:
        skill = flamingClaws();
        break;

      case 15:
        skill = unbearableHeat();
        break;

      case 16:
        skill = curseOfAgony();
        break;

      case 17:
        skill = pestilence();
        break;

      case 18:
        skill = tormentingHex();
        break;

      case 19:
        skill = shroudOfDarkness();
        break;
      case 20:
        skill = staggeringHex();
        break;

      case 21:
        skill = enrage();
        break;

      default:
        Debug.Log("Couldn't find skill with ID: "+id);
        skill = defaultSkill();
        break;
    }
    return skill;
  }


  /// <summary>
  /// Uses id 999, the same marker as defaultSkill, which lies outside the 101 to 107 range of the
  /// listed passives.
  /// </summary>
  private PassiveSkill defaultPassiveSkill()
  {
    return new PassiveSkill()
    {
      id = 999,
      name = "Default skill",
      description = "This description defaulted :c",
      active = false,
    };
  }

  /// <summary>
  /// Each passive builder sets only its id, name and description, with active false; nothing in
  /// this class applies the rule that the description states.
  /// </summary>
  private PassiveSkill stoneSkin()
  {
    return new PassiveSkill()
   {
     id = 101,
     name = "Stone skin",
     description = "First defence die is always 6 \n at full health.",
     active = false,
   };
  }
  private PassiveSkill woundedRage()
 {
   return new PassiveSkill()
  {
    id = 102,
    name = "Wounded rage",
    description = "First attack die is always 6 \n when at 2 health or less.",
    active = false,
  };
 }

 private PassiveSkill decayingFlesh()
{
  return new PassiveSkill()
 {
   id = 103,
   name = "Decaying flesh",
   description = "-1 defence for each lost health",
   active = false,
 };
}

private PassiveSkill burningHatred()
{
  return new PassiveSkill()
 {
   id = 104,
   name = "Burning hatred",
   description = "Gain +1 attack each round. Successful attack resets bonus to 0.",
   active = false,
 };
}

private PassiveSkill bloodthirst()
{
  return new PassiveSkill()
 {
   id = 105,
   name = "Bloodthirst",
   description = "+2 attack when opponent is at 2 health or less.",
   active = false,
 };
}

private PassiveSkill madeOfStone()
{
  return new PassiveSkill()
 {
   id = 106,
   name = "Made Of Stone",
   description = "First defence die is always 6 when health is 4 or more.",
   active = false,
 };
}

private PassiveSkill regenerate()
{
  return new PassiveSkill()
 {
   id = 107,
   name = "Regeneration",
   description = "Successful defence heals for 1 at 1 health (once per combat)",
   active = false,
 };
}

  /// <summary>
  /// Fallback for unknown numbers: zero dice and modifiers, with two sprites loaded by path from
  /// Resources and a card base taken from cards. This is the only builder that sets sprites, so it
  /// depends on getSkill having loaded the atlas first.
  /// </summary>
  private Skill defaultSkill()
  {
    return new Skill()
    {
      id = 999,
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
  /// Active builders set dice counts, flat modifiers for attack and defence, and isAttack. The
  /// shown name can differ from the method and constant; BALANCEDSTRIKE displays as "Wild strike".
  /// </summary>
  private Skill balancedStrike(){
    Skill skill = new Skill()
    {
      id = 0,
      name = "Wild strike",
      description = string.Empty,
      attDice = 1,
      defDice = 1,
      attMod = 0,
      defMod = 0,
      isAttack = true,

    };
    return skill;
  }

  /// <summary>
  /// initialBlock and sturdyBlock both display as "Dodge", so only the id (8 or 9) and the dice
  /// tell them apart; this one gives one defence die.
  /// </summary>
  private Skill initialBlock()
  {
    Skill skill = new Skill()
    {
      id = 8,
      name = "Dodge",
      description = string.Empty,
      attDice = 0,
      defDice = 1,
      attMod = 0,
      defMod = 0,
      isAttack = false,
    };
    return skill;
  }
  private Skill sturdyBlock()
  {
    // Unlike initialBlock, this one has zero dice and zero modifiers on both sides.
    Skill skill = new Skill()
    {
      id = 9,
      name = "Dodge",
      description = string.Empty,
      attDice = 0,
      defDice = 0,
      attMod = 0,
      defMod = 0,
      isAttack = false,
    };
    return skill;
  }

  private Skill ferociousAttack(){
    Skill skill = new Skill()
    {
      id = 1,
      name = "Ferocious attack",
      description = string.Empty,
      attDice = 2,
      defDice = 0,
      attMod = 0,
      defMod = 0,
      isAttack = true,
    };
    return skill;
  }

  /// <summary>
  /// Trades defence for attack: +2 attack and -2 defence on top of one die each; the healing effect
  /// exists here only as description text.
  /// </summary>
  private Skill devourFlesh(){
    Skill skill = new Skill()
    {
      id = 2,
      name = "Devour Flesh",
      description = "Success: Heals for 1",
      attDice = 1,
      defDice = 1,
      attMod = 2,
      defMod = -2,
      isAttack = true
    };
    return skill;
  }

  private Skill plunder(){
    Skill skill = new Skill()
    {
      id = 3,
      name = "Plunder",
      description = "Success: Steals 1 food",
      attDice = 1,
      defDice = 1,
      attMod = 0,
      defMod = 0,
      isAttack = true
    };
    return skill;
  }

  private Skill vanish(){
    Skill skill = new Skill()
    {
      id = 4,
      name = "Vanish",
      description = string.Empty,
      attDice = 0,
      defDice = 1,
      attMod = 0,
      defMod = 2,
      isAttack = false
    };
    return skill;
  }

  private Skill sharpClaws(){
    Skill skill = new Skill()
    {
      id = 5,
      name = "Sharp Claws",
      description = "Success: Causes bleed",
      attDice = 1,
      defDice = 1,
      attMod = 2,
      defMod = -2,
      isAttack = true
    };
    return skill;
  }

  /// <summary>
  /// attDice is -1 here, so the dice fields are not limited to zero or more.
  /// </summary>
  private Skill toughSkin(){
    Skill skill = new Skill()
    {
      id = 6,
      name = "Tough Skin",
      description = string.Empty,
      attDice = -1,
      defDice = 2,
      attMod = 0,
      defMod = 0,
      isAttack = false
    };
    return skill;
  }

  private Skill impalingHorns(){
    Skill skill = new Skill()
    {
      id = 7,
      name = "Impaling Horns",
      description = "Success: deals double damage",
      attDice = 1,
      defDice = 1,
      attMod = 2,
      defMod = -2,
      isAttack = true
    };
    return skill;
  }

  private Skill staggeringSlam(){
    Skill skill = new Skill()
    {
      id = 10,
      name = "Staggering Slam",
      description = "Success: causes \"Staggered\" (first defense die's value is 1)",
      attDice = 1,
      defDice = 0,
      attMod = 2,
      defMod = 0,
      isAttack = true
    };
    return skill;
  }


  private Skill retreat(){
    Skill skill = new Skill()
    {
      id = 11,
      name = "Retreat",
      description = string.Empty,
      attDice = 0,
      defDice = 2,
      attMod = 0,
      defMod = 0,
      isAttack = false
    };
    return skill;
  }

  /// <summary>
  /// isAttack is not set here, so it keeps whatever default Skill gives it, unlike the other
  /// attack-style builders.
  /// </summary>
  private Skill acculumationOfFlesh(){
    Skill skill = new Skill()
    {
      id = 12,
      name = "Acculumation of Flesh",
      description = "Success: Heal for one",
      attDice = 1,
      defDice = 1,
      attMod = 0,
      defMod = 1
    };
    return skill;
  }

  private Skill horrifyingGrasp(){
    Skill skill = new Skill()
    {
      id = 13,
      name = "Horrifying Grasp",
      description = "Success: causes \"Horrified\" (first attack die's value is 1)",
      attDice = 1,
      defDice = 1,
      attMod = 2,
      defMod = 0,
      isAttack = true
    };
    return skill;
  }

  private Skill flamingClaws(){
    Skill skill = new Skill()
    {
      id = 14,
      name = "Flaming Claws",
      description = string.Empty,
      attDice = 2,
      defDice = 0,
      attMod = 0,
      defMod = 0,
      isAttack = true
    };
    return skill;
  }

  /// <summary>
  /// Displays as "Wall of flames" despite the method and constant names, and lowers defence dice by
  /// one.
  /// </summary>
  private Skill unbearableHeat(){
    Skill skill = new Skill()
    {
      id = 15,
      name = "Wall of flames",
      description = "Failure: attacker opponent takes 1 damage",
      attDice = 0,
      defDice = -1,
      attMod = 0,
      defMod = 0,
      isAttack = false
    };
    return skill;
  }

  private Skill curseOfAgony(){
    Skill skill = new Skill()
    {
      id = 16,
      name = "Curse of Agony",
      description = "Success: Opponent takes 1 extra damage next round when taking damage",
      attDice = 1,
      defDice = 1,
      attMod = 1,
      defMod = -1,
      isAttack = true
    };
    return skill;
  }

  private Skill pestilence(){
    Skill skill = new Skill()
    {
      id = 17,
      name = "Pestilence",
      description = "Success: Deal 1 extra damage after 2 rounds",
      attDice = 1,
      defDice = 1,
      attMod = 0,
      defMod = 0,
      isAttack = true
    };
    return skill;
  }

  private Skill tormentingHex(){
    Skill skill = new Skill()
    {
      id = 18,
      name = "Tormenting Hex",
      description = "Success: Deal 1 extra damage on poisoned enemy",
      attDice = 1,
      defDice = 1,
      attMod = 1,
      defMod = -1,
      isAttack = true
    };
    return skill;
  }

  /// <summary>
  /// Sets zero dice and zero modifiers; its only effect here is the description text.
  /// </summary>
  private Skill shroudOfDarkness(){
    Skill skill = new Skill()
    {
      id = 19,
      name = "Nether shroud",
      description = "Removes enemy dice with values 1 or 2",
      attDice = 0,
      defDice = 0,
      attMod = 0,
      defMod = 0,
      isAttack = false
    };
    return skill;
  }

  /// <summary>
  /// A non-attack skill whose only numeric change is -1 to attack.
  /// </summary>
  private Skill staggeringHex(){
    Skill skill = new Skill()
    {
      id = 20,
      name = "Staggering Hex",
      description = "Success: Set opponent's first defence die's value to 1",
      attDice = 0,
      defDice = 0,
      attMod = -1,
      defMod = 0,
      isAttack = false
    };
    return skill;
  }

  private Skill enrage(){
    // The last builder, id 21, which matches the highest case in getSkill and the last entry of
    // getAllEnemySkills.
    Skill skill = new Skill()
    {
      id = 21,
      name = "Enrage",
      description = "Failure: defender gains +2 attack next round",
      attDice = 0,
      defDice = 0,
      attMod = 0,
      defMod = -1,
      isAttack = false
    };
    return skill;
  }

}
