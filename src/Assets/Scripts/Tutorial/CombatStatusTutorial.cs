using UnityEngine;
using TMPro;

// Tutorial of the status icons of combat, shown once when the first status icon appears

public class CombatStatusTutorial : MonoBehaviour
{
    public GameObject statusTutorialObj;
    public TextMeshProUGUI statusTutorialText;

    void Awake()
    {
        statusTutorialObj.SetActive(false);
    }

    public void launchCombatStatusTutorial(bool player)
    {
        statusTutorialObj.SetActive(true);
        if (player)
        {
            statusTutorialText.text = "You have a new status. Hover over its icon to see what it does.";
        }
        else
        {
            statusTutorialText.text = "The enemy has a new status. Hover over its icon to see what it does.";
        }
    }

    // A status icon was hovered
    public void closeCombatStatusTutorial()
    {
        statusTutorialObj.SetActive(false);
        PlayerPrefs.SetInt("CombatStatusTutorialFinished", 1);
    }
}
