/*
 * Drives the skill-tree screen: every frame it copies the player's unlock points to a label and
 * shows the number of chosen attack and defense skills as two rows of four dots. Start must run
 * before Update, because it caches the dot images, the three dot sprites and the PlayerStatistics
 * component that Update reads. Showing and hiding the skills canvas both go through the toggleView
 * coroutine, and a busy flag stops a second toggle from starting while one is in progress. A reset
 * coroutine walks every tagged skill category, refunds points for unlocked skills and grants the
 * starting skills again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SkillController : MonoBehaviour {

    public GameObject skillsCanvas;
    public GameObject gameController;
    public GameObject masterCanvas;
    GameObject basicSkillCategory;

    public TextMeshProUGUI unlockPointsText;
    public GameObject attPointsHolder;
    public GameObject defPointsHolder;
    /// <summary>
    /// Dots are filled left to right by handleSkillChosenDots, with red for attack and blue for
    /// defense.
    /// </summary>
    private Image attPoint1, attPoint2, attPoint3, attPoint4, defPoint1, defPoint2, defPoint3, defPoint4;
    private Sprite empty, colorBlue, colorRed;
    private Sprite[] pointIcons;

    public Image skillButtonImage;
    private PlayerStatistics playerStatistics;

    /// <summary>
    /// Stays true while toggleView runs, so repeated clicks can't start overlapping show and hide
    /// animations.
    /// </summary>
    bool skillTreeToggling = false;

    public bool hardResetSkillsBoolean = false;

    /// <summary>
    /// The reset loop reassigns this for each category, so afterwards it holds the skills of the
    /// last category processed.
    /// </summary>
    public SingleSkill[] skillsInCategories;

    // Use this for initialization
    public void Start() {
        
        // Replaces any reference set in the inspector with the scene object named GameController.
        gameController = GameObject.Find("GameController");

        // Each holder needs at least four children with an Image, and child order sets dot order.
        attPoint1 = attPointsHolder.transform.GetChild(0).GetComponent<Image>();
        attPoint2 = attPointsHolder.transform.GetChild(1).GetComponent<Image>();
        attPoint3 = attPointsHolder.transform.GetChild(2).GetComponent<Image>();
        attPoint4 = attPointsHolder.transform.GetChild(3).GetComponent<Image>();

        defPoint1 = defPointsHolder.transform.GetChild(0).GetComponent<Image>();
        defPoint2 = defPointsHolder.transform.GetChild(1).GetComponent<Image>();
        defPoint3 = defPointsHolder.transform.GetChild(2).GetComponent<Image>();
        defPoint4 = defPointsHolder.transform.GetChild(3).GetComponent<Image>();

        pointIcons = Resources.LoadAll<Sprite>("_UI/Skill-tree/skilltree_icons_atlas");
        // Single throws unless exactly one sprite in the atlas has this name, so each name must
        // occur exactly once.
        empty = pointIcons.Single(s => s.name == "skilltree_icons_atlas_5");
        colorBlue = pointIcons.Single(s => s.name == "skilltree_icons_atlas_6");
        colorRed = pointIcons.Single(s => s.name == "skilltree_icons_atlas_7");
        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();

    }

    // Update is called once per frame
    public void Update() {
        
        // Debug shortcut: releasing P while debug mode is on runs the full skill reset.
        if (gameController.GetComponent<GameController>().isDebug && Input.GetKeyUp(KeyCode.P)) {
            StartCoroutine(hardRestartPlayerSkills());
        }

        if (playerStatistics != null) {
            // Prepending an empty string turns the unlock point count into text.
            unlockPointsText.text = "" + playerStatistics.unlockPoints;
        }
        handleSkillChosenDots();
    }


    public IEnumerator hardRestartPlayerSkills() {

        // Skill categories are not touched until the next frame.
        yield return null;

        //First we give back points and reload the playerskill arrays
        GameObject[] skillCategories = GameObject.FindGameObjectsWithTag("SkillCategory");

        // Categories are processed in the reverse of the order the tag lookup returned them.
        Array.Reverse(skillCategories);
        for (int i = 0; i < skillCategories.Length; i++) {
            
            skillsInCategories = skillCategories[i].GetComponent<SkillCategoryController>().skillsInCategory;

            for (int j = 0; j < skillsInCategories.Length; j++) {
                
                //Reload player skills
                skillsInCategories[j].removePlayerSkill(skillsInCategories[j].skillId);

                //If skill has been unlocked by the player, we give back skill points
                if (skillsInCategories[j].locked == false) {
                    // Only skills that are currently unlocked refund points, so locked skills
                    // can't add extra points.
                    skillsInCategories[j].lockSkillAndGivePoints();
                } 

                //Starting skills are unlocked and given to the player again
                if (skillsInCategories[j].skillId <= 6 && skillsInCategories[j].skillId != 0) {
                    skillsInCategories[j].unlockable = true;
                    skillsInCategories[j].unlockSkill();
                    skillsInCategories[j].addPlayerSkill(skillsInCategories[j].skillId);

                } 
            }
            //We set skillsavailable for each category
            skillCategories[i].GetComponent<SkillCategoryController>().setSkillsAvailable();
        } 

        yield return null;

    }

    
    /// <summary>
    /// Maps each count to dots. For example, 2 chosen attack skills gives red, red, empty, empty. A
    /// count outside 0 to 4 matches no case and leaves the sprites unchanged.
    /// </summary>
    void handleSkillChosenDots() {
        switch (playerStatistics.chosenAttackSkills.Count) {
            case 0:
                attPoint1.sprite = empty;
                attPoint2.sprite = empty;
                attPoint3.sprite = empty;
                attPoint4.sprite = empty;
                break;
            case 1:
                attPoint1.sprite = colorRed;
                attPoint2.sprite = empty;
                attPoint3.sprite = empty;
                attPoint4.sprite = empty;
                break;
            case 2:
                attPoint1.sprite = colorRed;
                attPoint2.sprite = colorRed;
                attPoint3.sprite = empty;
                attPoint4.sprite = empty;
                break;
            case 3:
                attPoint1.sprite = colorRed;
                attPoint2.sprite = colorRed;
                attPoint3.sprite = colorRed;
                attPoint4.sprite = empty;
                break;
            case 4:
                attPoint1.sprite = colorRed;
                attPoint2.sprite = colorRed;
                attPoint3.sprite = colorRed;
                attPoint4.sprite = colorRed;
                break;

        }
        // Works the same way as the attack row, but uses blue.
        switch (playerStatistics.chosenDefenseSkills.Count) {
                
            case 0:
                defPoint1.sprite = empty;
                defPoint2.sprite = empty;
                defPoint3.sprite = empty;
                defPoint4.sprite = empty;
                break;
            case 1:
                defPoint1.sprite = colorBlue;
                defPoint2.sprite = empty;
                defPoint3.sprite = empty;
                defPoint4.sprite = empty;
                break;
            case 2:
                defPoint1.sprite = colorBlue;
                defPoint2.sprite = colorBlue;
                defPoint3.sprite = empty;
                defPoint4.sprite = empty;
                break;
            case 3:
                defPoint1.sprite = colorBlue;
                defPoint2.sprite = colorBlue;
                defPoint3.sprite = colorBlue;
                defPoint4.sprite = empty;
                break;
            case 4:
                defPoint1.sprite = colorBlue;
                defPoint2.sprite = colorBlue;
                defPoint3.sprite = colorBlue;
                defPoint4.sprite = colorBlue;
                break;
                

        }
        
    }
    

    /// <summary>
    /// Calls that arrive while a transition is running are ignored rather than queued.
    /// </summary>
    public void toggleSkillsView() {
        if (!skillTreeToggling) {
            StartCoroutine(toggleView());
        }
    }

    //Called when an encounter begins
    public void startSkillTreeAfterEncounter() {

        // Toggles the view first and then starts the reset, so both coroutines begin in the same
        // frame.
        hardResetSkillsBoolean = false;
        toggleSkillsView();

        StartCoroutine(hardRestartPlayerSkills());
    }


    /// <summary>
    /// When showing, it triggers the appear animation and blocks map input. When hiding, it refuses
    /// if either chosen list has fewer than MIN_SKILLS and shows a notice instead, so the canvas
    /// stays open.
    /// </summary>
    IEnumerator toggleView() {

        if (skillsCanvas.activeInHierarchy == false) {
            //Show skills
            skillTreeToggling = true;
            skillsCanvas.SetActive(true);
            skillsCanvas.GetComponentInChildren<Animator>().SetTrigger("Appear");         
            gameController.GetComponent<GameController>().canInteractWithMap = false;

            // The master canvas stays visible during the half-second appear animation before it is
            // hidden.
            yield return new WaitForSeconds(0.5f);
            masterCanvas.SetActive(false);
            skillTreeToggling = false;

        } else {

            //Hide skills
            skillTreeToggling = true;

            if (playerStatistics.chosenAttackSkills.Count < PlayerStatistics.MIN_SKILLS || playerStatistics.chosenDefenseSkills.Count < PlayerStatistics.MIN_SKILLS) {
                basicSkillCategory = GameObject.Find("CategoryPanel (0)");
                // The notice goes to the category object named "CategoryPanel (0)" and points at
                // its first skill.
                basicSkillCategory.GetComponent<SkillCategoryController>().toggleNotice(SkillCategoryController.noticeReason.notEnoughSkills, basicSkillCategory.GetComponent<SkillCategoryController>().skillsInCategory[0]);
            } else {
                skillsCanvas.GetComponentInChildren<Animator>().SetTrigger("Disappear");
                // The master canvas comes back 0.05 s into the disappear animation, and the skills
                // canvas is switched off after 0.5 s in total.
                yield return new WaitForSeconds(0.05f);
                masterCanvas.SetActive(true);
                yield return new WaitForSeconds(0.45f);
                skillsCanvas.SetActive(false);
                gameController.GetComponent<GameController>().canInteractWithMap = true;
                TutorialController.instance.isSkillTutorial = false;
            }
            // The flag is cleared on both hide outcomes, including a refused hide, so the player
            // can try again.
            skillTreeToggling = false;

        }

    }

}
