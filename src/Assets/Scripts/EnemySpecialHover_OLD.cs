/*
 * Shows a shared scene card, EnemyHoverSkillCard, filled from currentSkill while the pointer is
 * over this object, and hides it on exit. Start finds the card and its fields by child index, then
 * hides it. OnMouseEnter shows the card and writes the dice, modifiers, description and a cooldown
 * number sprite. currentSkill must be set before any hover.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine.UI;

public class EnemySpecialHover_OLD : MonoBehaviour {
    private GameObject skillCard;

    private TextMeshProUGUI description, attackMod, attackDie, defenceMod, defenceDie;
    private Image cooldown;
    private TextMeshProUGUI skillNameText;

    private Sprite[] cooldownNumbers;

    private TMP_FontAsset attackDiceFont;
    private TMP_FontAsset defenceDiceFont;

    private CombatController combatController;

    public Skill currentSkill;

    public bool allowHover;
    private bool fadedIn;

    // Use this for initialization
    void Start () {
        // GameObject.Find returns only active objects, so the card must be active in the scene
        // when Start runs; Start then deactivates it.
        skillCard = GameObject.Find("EnemyHoverSkillCard");
        cooldownNumbers = Resources.LoadAll<Sprite>("Sprites/Combat/numbers");

        attackDiceFont = (TMP_FontAsset)Resources.Load("Fonts/BreeSerif-Regular - AttackDiceValue");
        defenceDiceFont = (TMP_FontAsset)Resources.Load("Fonts/BreeSerif-Regular - DefenceDiceValue");

        // Child indices follow the card's order: 0 description, 1 attack dice, 2 attack modifier,
        // 3 defence dice, 4 defence modifier, and 5 holds the cooldown Image.
        description = skillCard.transform.GetChild(0).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        attackMod = skillCard.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        attackDie = skillCard.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        defenceMod = skillCard.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        defenceDie = skillCard.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>();

        skillNameText = gameObject.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        cooldown = skillCard.transform.GetChild(5).GetComponentInChildren<Image>();

        combatController = GameObject.Find("CombatController").GetComponent<CombatController>();

        skillCard.SetActive(false);
    }

    private Sprite getCooldownCountdown(int number) {
        // Single throws InvalidOperationException unless exactly one loaded sprite is named
        // "numbers_" + number, so a coolDown of 3 needs exactly one sprite named "numbers_3".
        Sprite countDown = cooldownNumbers.Single(s => s.name == "numbers_" + number);
        return countDown;
    }

    public void resetSkillText() {
        skillNameText.text = string.Empty;
    }

    public void updateEnemyCard() {
        skillNameText.text = currentSkill.description;
        description.text = currentSkill.description;
        cooldown.sprite = getCooldownCountdown(currentSkill.coolDown);

        // Positive values get a leading plus, and zero or negatives print as they are, so -1 shows
        // as "-1".
        if(currentSkill.attDice > 0) {
            attackDie.text = "+" + currentSkill.attDice;
        } else {
            attackDie.text = string.Empty + currentSkill.attDice;
        }
        if (currentSkill.attMod > 0) {
            attackMod.text = "+" + currentSkill.attMod;
        } else {
            attackMod.text = string.Empty + currentSkill.attMod;
        }
        attackDie.font = attackDiceFont;
        attackMod.font = attackDiceFont;

        if(currentSkill.defDice > 0) {
            defenceDie.text = "+" + currentSkill.defDice;
        } else {
            defenceDie.text = string.Empty + currentSkill.defDice;
        }
        if(currentSkill.defMod > 0) {
            defenceMod.text = "+" + currentSkill.defMod;
        } else {
            defenceMod.text = string.Empty + currentSkill.defMod;
        }
        defenceDie.font = defenceDiceFont;
        defenceMod.font = defenceDiceFont;
    }

    private IEnumerator fadeInCard() {
        skillCard.SetActive(true);

        yield return null;
    }
    private IEnumerator fadeOutCard() {
        skillCard.SetActive(false);
        yield return null;
    }

    public void OnMouseEnter() {
        // StartCoroutine runs fadeInCard up to its first yield straight away, so the card is
        // already active when updateEnemyCard writes to it.
        StartCoroutine(fadeInCard());
        updateEnemyCard();    
    }

    public void OnMouseExit() {
        StartCoroutine(fadeOutCard());
    }
}
