/*
 * Drives one skill button on a skill-selection screen, showing its Skill from SkillLibrary as
 * locked, unlocked or chosen and keeping PlayerStatistics' chosen and unlocked lists in step with
 * clicks. Awake resolves the skill and the two child images, Start loads fonts and sprites and
 * finds PlayerStatistics, and the first Update restores saved state from the player's lists.
 * Clicks on unlocked skills toggle the choice; clicks on locked skills open a notice on the parent
 * SkillCategoryController. Hovering spawns a skill card tooltip, and leaving destroys it by its
 * clone name.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class SingleSkill : MonoBehaviour
{
    public bool attackSkill;
    public bool locked = true;
    public bool unlockable = false;
    public bool chosen = false;

    /// <summary>
    /// Must be set before Awake, for example in the inspector, because Awake looks the skill up by
    /// this id.
    /// </summary>
    public int skillId;
    Skill associatedSkill;

    Sprite notChosenSprite;
    Sprite chosenSprite;
    Sprite lockSprite;
    Image lockImageObject;
    Image skillImageObject;

    /// <summary>
    /// Paired skill whose button is disabled or re-enabled when this one is chosen or unchosen.
    /// </summary>
    public SingleSkill counterpart;

    private SkillCategoryController owningCategory;
    private PlayerStatistics playerStatistics;
    private TMP_FontAsset attackFont, defenseFont;
    /// <summary>
    /// True until the first Update has copied the player's saved state onto this button.
    /// </summary>
    private bool firstTimeSetup = true;
    private GameObject skillCardPrefab;

    private Sprite[] cooldownNumbers;

    /// <summary>
    /// Child 0 must hold the skill icon Image and child 1 the lock overlay Image.
    /// </summary>
    void Awake()
    {
        this.owningCategory = this.GetComponentInParent<SkillCategoryController>();
        this.associatedSkill = SkillLibrary.Instance.getSkill(this.skillId);

        skillImageObject = this.gameObject.transform.GetChild(0).GetComponent<Image>();
        lockImageObject = this.gameObject.transform.GetChild(1).GetComponent<Image>();
    }

    void Start()
    {
        skillCardPrefab = Resources.Load<GameObject>("Prefabs/SkillCard");

        attackFont = Resources.Load<TMP_FontAsset>("Fonts/BreeSerif-Regular - AttackDiceValue");
        defenseFont = Resources.Load<TMP_FontAsset>("Fonts/BreeSerif-Regular - DefenceDiceValue");

        cooldownNumbers = Resources.LoadAll<Sprite>("Sprites/Combat/numbers");

        playerStatistics = GameObject.Find("PlayerStatistics").GetComponent<PlayerStatistics>();

        lockImageObject.color = Color.white;
        // Skills with the same name as skill 0 get one of two lock icons depending on attack or
        // defense; every other skill gets a third icon.
        if (this.associatedSkill.isAttack && this.associatedSkill.name == SkillLibrary.Instance.getSkill(0).name)
        {
            lockSprite = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_02").Single(s => s.name == "Skill_Icon_Atlas_02_26");
        }
        else if (this.associatedSkill.name == SkillLibrary.Instance.getSkill(0).name)
        {
            lockSprite = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_02").Single(s => s.name == "Skill_Icon_Atlas_02_27");
        }
        else
        {
            lockSprite = Resources.LoadAll<Sprite>("Sprites/Skills/Skill_Icon_Atlas_02").Single(s => s.name == "Skill_Icon_Atlas_02_28");
        }

        notChosenSprite = this.associatedSkill.notChosenSprite;
        chosenSprite = this.associatedSkill.chosenSprite;
        // Overwrites any inspector value of attackSkill with the library's flag, so which player
        // lists the button uses follows the Skill data.
        this.attackSkill = this.associatedSkill.isAttack;

        this.skillImageObject.sprite = this.notChosenSprite;
        this.lockImageObject.sprite = this.lockSprite;
    }

    void Update()
    {
        // Done in Update rather than Start because playerStatistics is only found in Start, so its
        // lists can be read from the first frame on.
        if (firstTimeSetup)
        {
            // A skill found in a chosen list is also treated as unlocked, so a chosen skill never
            // shows the lock overlay.
            for (int i = 0; i < this.playerStatistics.chosenAttackSkills.Count; i++)
            {
                if (this.playerStatistics.chosenAttackSkills[i].id == this.skillId)
                {
                    markAsUnlocked();
                    markAsChosen();
                }
            }

            for (int i = 0; i < this.playerStatistics.chosenDefenseSkills.Count; i++)
            {
                if (this.playerStatistics.chosenDefenseSkills[i].id == this.skillId)
                {
                    markAsUnlocked();
                    markAsChosen();
                }
            }

            for (int i = 0; i < this.playerStatistics.unlockedAttackSkills.Count; i++)
            {
                if (this.playerStatistics.unlockedAttackSkills[i].id == this.skillId)
                {
                    markAsUnlocked();
                }
            }

            for (int i = 0; i < this.playerStatistics.unlockedDefenseSkills.Count; i++)
            {
                if (this.playerStatistics.unlockedDefenseSkills[i].id == this.skillId)
                {
                    markAsUnlocked();
                }
            }

            //Automatically unlocks the first skills of both Attack & Defense skills
            if (this.skillId < 7)
            {
                if (this.attackSkill && !this.playerStatistics.unlockedAttackSkills.Contains(this.associatedSkill))
                {
                    markAsUnlocked();
                    this.playerStatistics.unlockedAttackSkills.Add(associatedSkill);
                }
                if (!this.attackSkill && !this.playerStatistics.unlockedDefenseSkills.Contains(this.associatedSkill))
                {
                    markAsUnlocked();
                    this.playerStatistics.unlockedDefenseSkills.Add(associatedSkill);
                }
            }
            firstTimeSetup = false;
        }
    }

    /// <summary>
    /// Shows the lock again but leaves unlockable and chosen as they are, so a later click can
    /// offer to unlock it.
    /// </summary>
    public void lockSkill()
    {
        this.locked = true;
        this.lockImageObject.enabled = true;
    }

    public void lockSkillAndGivePoints()
    {
        lockSkill();
        this.playerStatistics.addUnlockPoints(1);
    }

    /// <summary>
    /// Spends one point before unlocking; onClick only offers the confirmation notice when
    /// unlockPoints is above zero.
    /// </summary>
    public void unlockSkill()
    {
        this.playerStatistics.removeUnlockPoints(1);
        markAsUnlocked();

        if (attackSkill)
        {
            this.playerStatistics.unlockedAttackSkills.Add(associatedSkill);
        }
        else
        {
            this.playerStatistics.unlockedDefenseSkills.Add(associatedSkill);
        }
    }

    public Skill getAssociatedSkill()
    {
        return associatedSkill;
    }

    /// <summary>
    /// Unlocked skills toggle between chosen and not chosen. Locked skills show the unlockable
    /// notice if they share skill 0's name or have the description "fake". Otherwise they get an
    /// unlock confirmation or a no-points notice when unlockable is set, or a prerequisites notice
    /// outside "Basic Skills". In "Basic Skills" that last case does nothing.
    /// </summary>
    public void onClick()
    {
        if (!locked)
        {
            if (chosen == false)
            {
                chooseSkill();
            }
            else
            {
                unChooseSkill();
                
            }
        }
        else
        {
            if (this.locked && this.associatedSkill.name != SkillLibrary.Instance.getSkill(0).name && this.associatedSkill.description != "fake")
            {
                if (unlockable)
                {
                    if (this.playerStatistics.unlockPoints > 0)
                    {
                        this.owningCategory.toggleNotice(SkillCategoryController.noticeReason.confirmUnlock, this);
                    }
                    else
                    {
                        this.owningCategory.toggleNotice(SkillCategoryController.noticeReason.noPointsToUnlock, this);
                    }
                }
                else if (this.owningCategory.nameString != "Basic Skills")
                {
                    this.owningCategory.toggleNotice(SkillCategoryController.noticeReason.prequisitiesNotMet, this);
                }
            }
            else
            {
                this.owningCategory.toggleNotice(SkillCategoryController.noticeReason.unlockable, this);
            }
        }
    }

    /// <summary>
    /// Also sets unlockable, which lets a later lockSkill fall back to the unlock-confirmation path
    /// in onClick.
    /// </summary>
    public void markAsUnlocked()
    {
        unlockable = true;
        locked = false;

        lockImageObject.enabled = false;
    }

    /// <summary>
    /// Changes only the sprite and flag without adding to PlayerStatistics, because setup calls it
    /// for skills already in the chosen lists.
    /// </summary>
    public void markAsChosen()
    {
        this.skillImageObject.sprite = this.chosenSprite;
        this.chosen = true;
    }

    public void chooseSkill()
    {
        addPlayerSkill(this.skillId);
    }

    public void unChooseSkill()
    {
        removePlayerSkill(this.skillId);
        enableCounterPart();
    }

    /// <summary>
    /// Skipped while the notice popup is showing. Otherwise it unchooses the counterpart and makes
    /// its parent Button non-interactable.
    /// </summary>
    public void disableCounterpart()
    {
        if(counterpart != null && !this.owningCategory.noticePopupObject.activeInHierarchy)
        {
            this.counterpart.unChooseSkill();
            this.counterpart.GetComponentInParent<Button>().interactable = false;
        }
    }

    public void enableCounterPart()
    {
        if (counterpart != null )
        {
            this.counterpart.GetComponentInParent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// At most MAX_SKILLS skills per kind. Below the limit the skill is added, shown as chosen, and
    /// any active skill tutorial is hidden. At exactly the limit a skillsFull notice is shown
    /// instead. A count above the limit matches neither branch and does nothing.
    /// </summary>
    public void addPlayerSkill(int id)
    {
        if (this.attackSkill == true && this.playerStatistics.chosenAttackSkills.Count < PlayerStatistics.MAX_SKILLS)
        {
            this.skillImageObject.sprite = this.chosenSprite;
            this.playerStatistics.addAttSkill(this.skillId);

            if(TutorialController.instance.isSkillTutorial){
                    TutorialController.instance.hideSkillTutorials();
                }

            this.chosen = true;
        }
        else if (this.attackSkill == true && this.playerStatistics.chosenAttackSkills.Count == PlayerStatistics.MAX_SKILLS)
        {
            this.owningCategory.toggleNotice(SkillCategoryController.noticeReason.skillsFull, this);
        }
       
        if(this.attackSkill == false && this.playerStatistics.chosenDefenseSkills.Count < PlayerStatistics.MAX_SKILLS)
        {
            this.skillImageObject.sprite = this.chosenSprite;
            this.playerStatistics.addDefSkill(this.skillId);

            if(TutorialController.instance.isSkillTutorial){
                    TutorialController.instance.hideSkillTutorials();
                }

            this.chosen = true;
        }
        else if (this.attackSkill == false && this.playerStatistics.chosenDefenseSkills.Count == PlayerStatistics.MAX_SKILLS)
        {
            this.owningCategory.toggleNotice(SkillCategoryController.noticeReason.skillsFull, this);
        }

       
    }

    /// <summary>
    /// Only one branch runs because attackSkill is either true or false. Both reset the icon and
    /// the chosen flag.
    /// </summary>
    public void removePlayerSkill(int id)
    {
        if (this.attackSkill == true )
        {
            this.skillImageObject.sprite = this.notChosenSprite;
            this.playerStatistics.removeAttSkill(this.skillId);
            this.chosen = false;
            
        }

        if (this.attackSkill == false)
        {
            this.skillImageObject.sprite = this.notChosenSprite;
            this.playerStatistics.removeDefSkill(this.skillId);
            this.chosen = false;
        }
    }

    /// <summary>
    /// No card appears while the confirmation popup is active, or for skills that share skill 0's
    /// name or have the description "fake".
    /// </summary>
    public void OnMouseEnter()
    {
        if(!this.owningCategory.confirmationPopupObject.activeInHierarchy && this.associatedSkill.name != SkillLibrary.Instance.getSkill(0).name && this.associatedSkill.description != "fake")
        {
            Skill skill = SkillLibrary.Instance.getSkill(this.skillId);
            GameObject obj = Instantiate(this.skillCardPrefab);
            obj.transform.SetParent(GameObject.Find("SkillsCanvas").transform);
            obj.GetComponent<Image>().sprite = this.associatedSkill.cardBaseSprite;
            // The card's children are, in order, the description, attack dice, attack modifier,
            // defense dice, defense modifier, and the cooldown image at index 5.
            obj.transform.GetChild(0).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = skill.description;
            obj.transform.GetChild(5).GetComponentInChildren<Image>().sprite = getCooldownCountdown(skill.coolDown);

            // Positive values get a leading plus sign; zero and negative values show as they are,
            // so 2 gives "+2", 0 gives "0" and -1 gives "-1".
            if (skill.attDice > 0 )
            {
                obj.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "+" + skill.attDice;
            }
            else
            {
                obj.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + skill.attDice;
            }

            if (skill.attMod > 0)
            {
                obj.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "+" + skill.attMod;
            }
            else
            {
                obj.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + skill.attMod;
            }

            obj.transform.GetChild(1).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = attackFont;
            obj.transform.GetChild(2).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = attackFont;

            if (skill.defDice > 0)
            {
                obj.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "+" + skill.defDice;
            }
            else
            {
                obj.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + skill.defDice;
            }

            if (skill.defMod > 0)
            {
                obj.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = "+" + skill.defMod;
            }
            else
            {
                obj.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>().text = string.Empty + skill.defMod;
            }

            obj.transform.GetChild(3).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = defenseFont;
            obj.transform.GetChild(4).gameObject.GetComponentInChildren<TextMeshProUGUI>().font = defenseFont;

            // The card is moved toward the screen centre by 15.6% of the screen size, so on a
            // 1920-wide screen a cursor at x=1500 puts it at x≈1200.5. A cursor exactly on the
            // midpoint leaves that coordinate where the new card started.
            if (Input.mousePosition.x > Screen.width / 2)
            {
                obj.transform.position = new Vector3(Input.mousePosition.x - (Screen.width * 0.156f), Input.mousePosition.y, Input.mousePosition.z);
            }
            else if(Input.mousePosition.x < Screen.width / 2)
            {
                obj.transform.position = new Vector3(Input.mousePosition.x + (Screen.width * 0.156f), Input.mousePosition.y, Input.mousePosition.z);
            }

            // The same rule applied vertically; it keeps the x already chosen above.
            if (Input.mousePosition.y > Screen.height / 2)
            {
                obj.transform.position = new Vector3(obj.transform.position.x, Input.mousePosition.y - (Screen.height * 0.156f), Input.mousePosition.z);
            }
            else if(Input.mousePosition.y < Screen.height / 2)
            {
                obj.transform.position = new Vector3(obj.transform.position.x, Input.mousePosition.y + (Screen.height * 0.156f), Input.mousePosition.z);
            }
        }
    }

    public void OnMouseExit()
    {
        // Instantiate names the copy after the prefab plus "(Clone)", so this finds and destroys a
        // spawned card.
        Destroy(GameObject.Find("SkillCard(Clone)"));
    }

    /// <summary>
    /// A cooldown of 3 looks up the sprite named "numbers_3". Single throws if no sprite, or more
    /// than one, has that name.
    /// </summary>
    private Sprite getCooldownCountdown(int number)
    {
        Sprite sprite = this.cooldownNumbers.Single(s => s.name == "numbers_" + number);
        return sprite;
    }
}
