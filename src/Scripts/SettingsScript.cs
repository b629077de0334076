/*
 * Restores the stored volume levels and the quick-combat choice into the settings screen when it
 * starts, and writes the quick-combat choice back to PlayerPrefs whenever it is toggled. The
 * toggle's visible mark mirrors the stored 0/1 value. Its parent button stays non-interactable
 * until the combat tutorial flag is nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsScript : MonoBehaviour
{
    public GameObject quickCombatToggle, quickCombatExplanation;
    private Slider masterSlider, musicSlider, sfxSlider;
    // Start is called before the first frame update
    void Start()
    {
        masterSlider = GameObject.Find("MasterSlider").GetComponent<Slider>();
        musicSlider =GameObject.Find("MusicSlider").GetComponent<Slider>();
        sfxSlider = GameObject.Find("SfxSlider").GetComponent<Slider>();
        // PlayerPrefs returns 0 for a missing key, so on a first run all three sliders start at
        // zero.
        float masterValue = PlayerPrefs.GetFloat("setting_masterValue");
        float musicValue = PlayerPrefs.GetFloat("setting_musicValue");
        float sfxValue = PlayerPrefs.GetFloat("setting_sfxValue");

        masterSlider.value = masterValue;
        musicSlider.value = musicValue;
        sfxSlider.value = sfxValue;

        if(PlayerPrefs.GetInt("setting_quickcombat") == 1){
            quickCombatToggle.SetActive(true);
        }else{
            quickCombatToggle.SetActive(false);
        }
        // This check runs after the preference check so that an unfinished tutorial hides the mark
        // even when quick combat is stored as 1.
        if(PlayerPrefs.GetInt("combatTutorialFinished") == 0){
            quickCombatToggle.SetActive(false);
            quickCombatToggle.transform.parent.GetComponent<Button>().interactable = false;
        }else{
            quickCombatToggle.transform.parent.GetComponent<Button>().interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void toggleQuickCombat()
    {
        // Flips the stored value between 1 and 0; any stored value other than 1 counts as off and
        // becomes 1.
        if(PlayerPrefs.GetInt("setting_quickcombat") == 1){
            PlayerPrefs.SetInt("setting_quickcombat", 0);
            quickCombatToggle.SetActive(false);
        }else{
            PlayerPrefs.SetInt("setting_quickcombat", 1);
            quickCombatToggle.SetActive(true);
        }
    }

    public void onMouseEnter(){
        quickCombatExplanation.SetActive(true);
    }

    public void onMouseExit(){
        quickCombatExplanation.SetActive(false);
    }
}
