/*
 * Runs one category of a skill-tree menu. Awake finds the shared notice and confirmation popups by
 * object name and caches their text. Start hides both popups, writes the category title and fills
 * skillsInCategory from this object's children. Update then reopens tiers every frame. Skills call
 * toggleNotice to show a message, or to open a confirmation whose confirm button unlocks that
 * skill.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SkillCategoryController : MonoBehaviour
{
    public TextMeshProUGUI categoryName;
    public string nameString;

    public GameObject confirmationPopupObject;
    private TextMeshProUGUI confirmationPopupText;

    public GameObject noticePopupObject;
    private TextMeshProUGUI noticePopupText;

    private Button confirmButton, cancelButton;

    /// <summary>
    /// Holds five slots by default. For "Basic Skills", findSkillsOfCategory replaces it with six.
    /// setSkillsAvailable only ever reads indices 0 to 4.
    /// </summary>
    public SingleSkill[] skillsInCategory = new SingleSkill[5];

    void Awake()
    {
        this.noticePopupObject = GameObject.Find("SkillNoticePopup");
        this.confirmationPopupObject = GameObject.Find("SkillConfirmationPopup");

        this.confirmationPopupText = this.confirmationPopupObject.GetComponentInChildren<TextMeshProUGUI>();
        this.noticePopupText = this.noticePopupObject.GetComponentInChildren<TextMeshProUGUI>();

        // Replaces any inspector value with the first TextMeshProUGUI found on this object or its
        // children.
        this.categoryName = GetComponentInChildren<TextMeshProUGUI>();
    }

    void Start()
    {
        this.noticePopupObject.SetActive(false);
        this.confirmationPopupObject.SetActive(false);

        if(this.categoryName != null)
        {
            this.categoryName.text = this.nameString;
        }
        
        // Runs in Start rather than Awake, after the popups have been cached. Update's tier checks
        // rely on the slots being filled here.
        findSkillsOfCategory();
    }

    void Update()
    {
        setSkillsAvailable();
    }

    /// <summary>
    /// Tier 0 opens slots 1 and 2, and learning either of those opens 3 and 4. For example, once
    /// slot 2 is learned, slots 3 and 4 become unlockable even if slot 1 is still locked. Flags are
    /// only ever set to true, so an opened tier stays open.
    /// </summary>
    public void setSkillsAvailable()
    {
        if (this.skillsInCategory[0].locked == false)
        {
            this.skillsInCategory[1].unlockable = true;
            this.skillsInCategory[2].unlockable = true;
        }
        if (this.skillsInCategory[1].locked == false || this.skillsInCategory[2].locked == false)
        {
            this.skillsInCategory[3].unlockable = true;
            this.skillsInCategory[4].unlockable = true;
        }
    }

    private void findSkillsOfCategory()
    {
        // Basic Skills takes children 0 to 5 in order and marks nothing unlockable. Every other
        // category skips child 0, reads children 1 to 5, and opens slot 0 at once.
        if (nameString == "Basic Skills")
        {
            this.skillsInCategory = new SingleSkill[6];
            this.skillsInCategory[0] = this.gameObject.transform.GetChild(0).GetComponent<SingleSkill>();
            this.skillsInCategory[1] = this.gameObject.transform.GetChild(1).GetComponent<SingleSkill>();
            this.skillsInCategory[2] = this.gameObject.transform.GetChild(2).GetComponent<SingleSkill>();
            this.skillsInCategory[3] = this.gameObject.transform.GetChild(3).GetComponent<SingleSkill>();
            this.skillsInCategory[4] = this.gameObject.transform.GetChild(4).GetComponent<SingleSkill>();
            this.skillsInCategory[5] = this.gameObject.transform.GetChild(5).GetComponent<SingleSkill>();
        }
        else
        {
            this.skillsInCategory[0] = this.gameObject.transform.GetChild(1).GetComponent<SingleSkill>();
            this.skillsInCategory[1] = this.gameObject.transform.GetChild(2).GetComponent<SingleSkill>();
            this.skillsInCategory[2] = this.gameObject.transform.GetChild(3).GetComponent<SingleSkill>();
            this.skillsInCategory[3] = this.gameObject.transform.GetChild(4).GetComponent<SingleSkill>();
            this.skillsInCategory[4] = this.gameObject.transform.GetChild(5).GetComponent<SingleSkill>();

            this.skillsInCategory[0].unlockable = true;
        }
    }

    /// <summary>
    /// Shows the notice popup first, then picks its text by reason. The confirmUnlock case hides
    /// the notice again and uses the confirmation popup instead.
    /// </summary>
    public void toggleNotice(noticeReason reason, SingleSkill callingSkill)
    {
        this.noticePopupObject.SetActive(true);

        
        switch (reason)
        {
            case noticeReason.skillsFull:
                if(callingSkill.attackSkill)
                {
                    this.noticePopupText.text = "You've already chosen the maximum amount of Attack skills.";
                }
                else
                {
                    this.noticePopupText.text = "You've already chosen the maximum amount of Defence skills.";
                }
                break;

            case noticeReason.noPointsToUnlock:
                this.noticePopupText.text = "You don't have enough points to learn that skill.";
                break;

            case noticeReason.prequisitiesNotMet:
                this.noticePopupText.text = "You haven't learned the previous skill tier.";
                break;

            case noticeReason.notEnoughSkills:
                this.noticePopupText.text = "You need to have atleast 3 Attack skills & 3 Defence skills active.";
                break;

            case noticeReason.confirmUnlock:
                this.noticePopupObject.SetActive(false);

                this.confirmationPopupObject.SetActive(true);

                // The buttons are looked up by fixed child positions 2 and 3 of the popup.
                // Clearing them right away removes listeners left by an earlier skill, so one
                // confirm cannot unlock two skills.
                this.confirmButton = this.confirmationPopupObject.transform.GetChild(2).GetComponent<Button>();
                this.cancelButton = this.confirmationPopupObject.transform.GetChild(3).GetComponent<Button>();
                clearConfirmButton();

                this.confirmationPopupText.text = "Are you sure you want to learn <b>'" + callingSkill.getAssociatedSkill().name + "'</b>?";

                // Listeners run in the order added: the skill unlocks first, then both buttons are
                // stripped. Cancel only strips.
                this.confirmButton.onClick.AddListener(callingSkill.unlockSkill);
                this.confirmButton.onClick.AddListener(clearConfirmButton);
                this.cancelButton.onClick.AddListener(clearConfirmButton);
                break;

            case noticeReason.unlockable:
                this.noticePopupText.text = "This skill can not be currently learned.";
                break;

            default:
                Debug.Log("Unknown error while choosing skill");
                this.noticePopupText.text = "Unknown error!";
                break;
        }
    }

    /// <summary>
    /// Only valid once a confirmUnlock call has assigned both buttons, since they start out null.
    /// </summary>
    public void clearConfirmButton()
    {
        this.confirmButton.onClick.RemoveAllListeners();
        this.cancelButton.onClick.RemoveAllListeners();
    }

    public enum noticeReason
    {
        skillsFull,
        noPointsToUnlock,
        prequisitiesNotMet,
        notEnoughSkills,
        confirmUnlock,
        unlockable
    }
}
