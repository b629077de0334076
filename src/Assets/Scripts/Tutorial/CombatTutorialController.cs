using UnityEngine;
using TMPro;

// Step by step tutorial of the first combat (the wolf).
// CombatController shows the steps in turn; each step pauses the game until the player continues.

public class CombatTutorialController : MonoBehaviour
{
    public bool tutorialActivated;
    public GameObject tutorialPanel;
    public TextMeshProUGUI tutorialText;

    private int tutorialStep;

    // The steps in the order CombatController shows them; the dice of the tutorial combat are set
    private string[] tutorialTexts = new string[] {
        // Turn 1, player attacks
        "Your turn to attack. Press Start attacking to throw your dice.",
        "Your attack bonus is added to your dice. The wolf adds its defence to its dice.",
        "The higher sum is ahead. Your skills can still change the result.",
        "Choose the highlighted skill to throw one more attack die.",
        "Your skill threw more dice. Your attack is now higher than the wolf's defence.",
        "Your attack is higher, so it hits. The wolf loses one health.",
        "Next the wolf attacks and you defend.",
        // Turn 2, player defends
        "Press Start defending to throw your defence dice.",
        "Your defence bonus is added to your dice. The wolf adds its attack to its dice.",
        "The wolf is ahead. Choose the highlighted skill to raise your defence.",
        "A tie goes to the defender, so you block the wolf's attack.",
        // Turn 3, player attacks
        "Your turn to attack again. Press Start attacking.",
        "Choose the highlighted skill to throw two more attack dice and finish the wolf."
    };

    void Awake()
    {
        tutorialPanel.SetActive(false);
    }

    public void startTutorial()
    {
        tutorialActivated = true;
        tutorialStep = 0;
        showTutorialStep();
    }

    public void continueTutorial()
    {
        if (tutorialActivated)
        {
            tutorialStep++;
            showTutorialStep();
        }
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

    // Continue button of the tutorial panel
    public void tutorialContinueButton()
    {
        AudioManager.instance.PlaySingleUi(AudioManager.instance.buttonTick);
        tutorialPanel.SetActive(false);
        Time.timeScale = 1f;
    }

    private void showTutorialStep()
    {
        if (tutorialStep < tutorialTexts.Length)
        {
            tutorialText.text = tutorialTexts[tutorialStep];
            tutorialPanel.SetActive(true);
            Time.timeScale = 0f;
        }
    }
}
