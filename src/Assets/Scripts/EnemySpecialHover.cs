/*
 * Shows one enemy skill as a small box in a row under EnemySpecialHolder and, while the pointer is
 * over it, a detail card built from enemySkillCardPrefab. initializeSkillBoxInformation must run
 * first, because hovering reads currentSkill. OnMouseEnter creates and fills the card, and
 * OnMouseExit destroys it. position is this box's slot in the row, and moveSkillBoxOneLeft shifts
 * the box and its slot together.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using TMPro;
using UnityEngine.UI;

public class EnemySpecialHover : MonoBehaviour {
    
    public GameObject enemySkillCardPrefab;

    public TextMeshProUGUI skillNameText;
    private TextMeshProUGUI nameTxt, description, attackMod, attackDie, defenceMod, defenceDie;

    private TMP_FontAsset attackDiceFont;
    private TMP_FontAsset defenceDiceFont;

    public Sprite attackBox;
    public Sprite defenceBox;
    
    /// <summary>
    /// Set only between OnMouseEnter and OnMouseExit; destroySkillBox removes it along with the
    /// box.
    /// </summary>
    private GameObject skillCardHoverObj;
    
    /// <summary>
    /// Slot index counted from the left, assigned by EnemySpecialHoverController and mirrored in
    /// the object name.
    /// </summary>
    public int position;

    private int skillId;
    private string skillName = string.Empty;
    private Skill currentSkill;

    float moveTime = 0.5f;

    public void destroySkillBox() {
        if(skillCardHoverObj != null) {
            Destroy(skillCardHoverObj);
        }
        if(gameObject != null) {
            Destroy(gameObject);
        }
    }

    public void initializeSkillBoxInformation(Skill enemySkill) {
        currentSkill = enemySkill;
        skillName = enemySkill.name;
        skillId = enemySkill.id;
        skillNameText.text = skillName;
        // Attack skills get the attackBox background and all others get defenceBox.
        if(enemySkill.isAttack) {
            gameObject.GetComponent<Image>().sprite = attackBox;
        } else {
            gameObject.GetComponent<Image>().sprite = defenceBox;
        }
    }

    public void moveSkillBoxOneLeft() {
        position--;
        gameObject.name = "EnemySpecialHover" + position;
        // Moves left by one box width minus the overlap between boxes. On a 1920-pixel-wide screen
        // that is 304.9 - 34.6 = 270.3 pixels, the same spacing used when boxes are created.
        Vector2 startingPosition = transform.position;
        Vector2 targetPosition = new Vector2(
            startingPosition.x - (Screen.width * 0.1588f) + (Screen.width * 0.018f),
            startingPosition.y);
        StartCoroutine(moveTo(startingPosition, targetPosition, moveTime));
    }

    IEnumerator moveTo(Vector2 startingPosition, Vector2 targetPosition, float time) {
        // t grows by deltaTime/time each frame, so a 0.5 second move at 60 frames per second takes
        // about 30 frames. The assignment after the loop pins the box exactly on the target.
        float t = 0f;
        while (t < 1f) {
            yield return null;
            t += Time.deltaTime / time;
            transform.position = Vector3.Lerp(startingPosition, targetPosition, t);
        }
        transform.position = targetPosition;
    }

    private void setEnemySkillCardParts() {
        skillCardHoverObj.GetComponentInChildren<TextMeshProUGUI>().text = skillName;
        // GameObject.Find needs an active EnemySpecialHolder. The card is then placed 9.6% of
        // screen width right of the holder and 15% of screen height below it.
        skillCardHoverObj.transform.SetParent(GameObject.Find("EnemySpecialHolder").transform,false);
        skillCardHoverObj.transform.position = new Vector2(GameObject.Find("EnemySpecialHolder").transform.position.x + (Screen.width* 0.096f),
            GameObject.Find("EnemySpecialHolder").transform.position.y - (Screen.height*0.15f));

        attackDiceFont = (TMP_FontAsset)Resources.Load("Fonts/BreeSerif-Regular - AttackDiceValue");
        defenceDiceFont = (TMP_FontAsset)Resources.Load("Fonts/BreeSerif-Regular - DefenceDiceValue");

        // Child indices follow the card prefab's order: 0 description, 1 attack dice, 2 attack
        // modifier, 3 defence dice, 4 defence modifier, 5 name. Reordering the prefab's children
        // breaks these lookups.
        nameTxt = skillCardHoverObj.transform.GetChild(5).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        description = skillCardHoverObj.transform.GetChild(0).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        attackMod = skillCardHoverObj.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        attackDie = skillCardHoverObj.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        defenceMod = skillCardHoverObj.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>();
        defenceDie = skillCardHoverObj.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>();
    }

    public void OnMouseEnter() {

        skillCardHoverObj = Instantiate(enemySkillCardPrefab);
        skillCardHoverObj.SetActive(true);

        setEnemySkillCardParts();

        nameTxt.text = currentSkill.name;
        description.text = currentSkill.description;

        // Positive values get a leading plus, while zero and negatives print as they are, so 2, 0
        // and -1 show as "+2", "0" and "-1".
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

    public void OnMouseExit() {
        Destroy(skillCardHoverObj);
    }
}
