using UnityEngine;
using TMPro;

// Tutorial of the enemy's skills, shown in the first turn until the player chooses a skill

public class CombatEnemySkillTutorialController : MonoBehaviour
{
    public bool tutorialActivated;
    public GameObject tutorialPanel;
    public TextMeshProUGUI tutorialText;

    void Awake()
    {
        tutorialPanel.SetActive(false);
    }

    public void startTutorial()
    {
        tutorialActivated = true;
        tutorialPanel.SetActive(true);
        tutorialText.text = "The boxes above the enemy show the skills it will use next. Hover over one to read it, then choose your skill.";
    }

    public void endTutorial(bool resumeGame)
    {
        tutorialActivated = false;
        tutorialPanel.SetActive(false);
        if (resumeGame)
        {
            Time.timeScale = 1f;
        }
    }
}
