/*
 * Keeps a row of EnemySpecialHover boxes that preview the enemy's upcoming skills, with one
 * defending box and one attacking box per round. Boxes are found by the "EnemySpecialHover" tag,
 * and each new box takes the current box count as its slot, so creation order sets the
 * left-to-right order. removeLeftEnemySkillBox drops slot 0 and shifts the rest left, while
 * updateEnemySkillBoxes appends the preview for two rounds ahead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class EnemySpecialHoverController : MonoBehaviour
{

    public GameObject enemySkillBoxPrefab;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updateEnemySkillBoxes(int round, EnemySkillController enemySkillController) {
        GameObject[] allSkillBoxes = GameObject.FindGameObjectsWithTag("EnemySpecialHover");
        // On an empty row, the defending and attacking boxes for round+1 and then round+2 fill
        // slots 0 to 3; otherwise only the round+2 pair is appended. handleEnemySkill gets getting
        // true, so previews apply no stats.
        if(allSkillBoxes.Length == 0) {
            for(int i = 1; i<3; i++) {
                Skill enemySkill = enemySkillController.handleEnemySkill(round+i, true, true);
                createEnemySkillBox(enemySkill);
                enemySkill = enemySkillController.handleEnemySkill(round+i, false, true);
                createEnemySkillBox(enemySkill);
            }
        } else {
            Skill enemySkill = enemySkillController.handleEnemySkill(round+2, true, true);
            createEnemySkillBox(enemySkill);
            enemySkill = enemySkillController.handleEnemySkill(round+2, false, true);
            createEnemySkillBox(enemySkill);
        }
    }

    public void createEnemySkillBox(Skill enemySkill) {
        // Counted before the new box is instantiated, so the count is exactly the new box's slot.
        GameObject[] allSkillBoxes = GameObject.FindGameObjectsWithTag("EnemySpecialHover");
        GameObject newSkillBox = Instantiate(enemySkillBoxPrefab);
        newSkillBox.SetActive(true);

        newSkillBox.GetComponent<EnemySpecialHover>().initializeSkillBoxInformation(enemySkill);
        newSkillBox.GetComponent<EnemySpecialHover>().position = allSkillBoxes.Length;
        newSkillBox.name = "EnemySpecialHover" + newSkillBox.GetComponent<EnemySpecialHover>().position;
        // Each box is 15.88% of screen width, and x = holder.x + 0.018w + slot*(0.1588w - 0.018w),
        // so neighbours overlap by 1.8% of the width. On a 1920-wide screen, slot 2 sits 34.6 +
        // 2*270.3 = 575.2 pixels right of the holder.
        newSkillBox.GetComponent<RectTransform>().sizeDelta =new Vector2(Screen.width *0.1588f, Screen.height*0.06f);
        newSkillBox.transform.SetParent(GameObject.Find("EnemySpecialHolder").transform);
        newSkillBox.transform.position = new Vector2(
            GameObject.Find("EnemySpecialHolder").transform.position.x
            + (Screen.width*0.018f) + (newSkillBox.GetComponent<EnemySpecialHover>().position*(newSkillBox.GetComponent<RectTransform>().sizeDelta.x-(Screen.width*0.018f))),
            GameObject.Find("EnemySpecialHolder").transform.position.y);
        //Text
        newSkillBox.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width*0.1156f, Screen.height*0.04629f);
        newSkillBox.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
		newSkillBox.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        newSkillBox.GetComponentInChildren<TMPro.TextMeshProUGUI>().autoSizeTextContainer = false;        
        // The font size scales linearly with screen width: 28 at 1920 and about 18.7 at 1280.
        newSkillBox.GetComponentInChildren<TMPro.TextMeshProUGUI>().fontSize = map(Screen.width, 0, 1920, 0, 28);
    }

    public void removeLeftEnemySkillBox() {
        StartCoroutine(removeLeftEnemySkillBoxCoroutine());
    }

    IEnumerator removeLeftEnemySkillBoxCoroutine() {
        GameObject[] allSkillBoxes = GameObject.FindGameObjectsWithTag("EnemySpecialHover");
        // Destroying slot 0 and decrementing every other slot keeps the slots contiguous from 0.
        // All the work happens in the coroutine's first step.
        for(int i = 0; i<allSkillBoxes.Length; i++) {
            if(allSkillBoxes[i].GetComponent<EnemySpecialHover>().position == 0) {
                allSkillBoxes[i].GetComponent<EnemySpecialHover>().destroySkillBox();
            } else {
                allSkillBoxes[i].GetComponent<EnemySpecialHover>().moveSkillBoxOneLeft();
            }
        }

        yield return null;
    }

    public void removeAllEnemySkillBoxes() {
        GameObject[] allSkillBoxes = GameObject.FindGameObjectsWithTag("EnemySpecialHover");
        for(int i = 0; i<allSkillBoxes.Length; i++) {
            if(allSkillBoxes[i] != null) {
                Destroy(allSkillBoxes[i]);
            }
        }
    }

    /// <summary>
    /// Linearly remaps input from the range from1..to1 onto from2..to2; from1 must differ from to1.
    /// </summary>
    float map(float input, float from1, float to1, float from2, float to2) {
        return from2 + (input - from1) * (to2 - from2) / (to1 - from1);
    }
}
