using UnityEngine;
using TMPro;

// Tutorials of the map: choosing skills and hunger

public class TutorialController : MonoBehaviour
{
    public static TutorialController instance;

    // Skill tutorial: the hint over the skill tree
    public bool isSkillTutorial;
    public GameObject skillTutorialObj;
    public TextMeshProUGUI skillTutorialText;

    // Hunger tutorial: shown after the first combat
    public GameObject hungerTutorialObj;
    public TextMeshProUGUI hungerTutorialText;

    // 0: the first hunger message is up, 1: the next message is up and the next move hides it
    public int hungerTutorialState;

    private PlayerMovement playerMovementScript;

    void Awake()
    {
        instance = this;

        skillTutorialObj.SetActive(false);
        hungerTutorialObj.SetActive(false);
        hungerTutorialText.text = "Every move on the map costs food. Click the next place to move there.";
    }

    void Start()
    {
        playerMovementScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerMovement>();
    }

    void Update()
    {
        // When the player moves, food is removed and the next hunger message is in queue
        if (hungerTutorialState == 0 && hungerTutorialObj.activeInHierarchy && playerMovementScript.move)
        {
            hungerTutorialState = 1;
            hungerTutorialText.text = "Moving used food. Without food you starve and lose health, so find food on the way.";
        }

        // Skill tutorial is over when the skill tree is closed
        if (!isSkillTutorial)
        {
            skillTutorialObj.SetActive(false);
        }
    }

    // Quest 1 opens the skill tree
    public void startSkillTutorial()
    {
        skillTutorialObj.SetActive(true);
        skillTutorialText.text = "This is the skill tree. Click a skill to use it in combat.";
    }

    // Quest 2: the skills in use can be changed
    public void continueInUseSkillTutorial()
    {
        isSkillTutorial = true;
        skillTutorialObj.SetActive(true);
        skillTutorialText.text = "Open the skill tree with the skill button and click a skill to change the skills you use in combat.";
    }

    // A skill was chosen
    public void hideSkillTutorials()
    {
        skillTutorialObj.SetActive(false);
    }
}
