/*
 * Keeps the status-effect icons shown beside the player and the enemy during combat. Each effect
 * ID indexes three parallel lists (indicatorSprites, indicatorTexts and possibleIndicators), so
 * their order must match. activateIndicator and deactivateIndicator set the flag and then add or
 * remove an icon. Icons are found again only by GameObject name: the sprite name for the player,
 * plus "_Enemy" for the enemy. Per-side counters give each new icon the next slot, and removal
 * shifts later slots back by one before the icon is destroyed. initController must run before any
 * activation so the lists are filled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

// Handle Indicator IDs and string hovertexts

public class CombatIndicatorController : MonoBehaviour
{
    // Indicator reference ID's ONLY include negative effects and buffs
    // List of skill based indicators too

    public static int bleed = 0;
    /// <summary>
    /// The IDs run from 0 to 14 and are used as list indexes, so they must match the order of the
    /// indicatorTexts entries and of the sprites assigned to indicatorSprites.
    /// </summary>
    public static int staggered = 1;
    public static int vulnerable = 2;
    public static int horrified = 3;
    public static int stoneSkin = 4;
    public static int woundedRage = 5;
    public static int decayingFlesh = 6;
    public static int pestilence = 7;
    public static int bloodthirst = 8;
    public static int burninghatred = 9;
    public static int madeofStone = 10;
    public static int ahtiBlessing = 11;
    public static int tapioBlessing = 12;
    public static int nyyrikkiBlessing = 13;
    public static int regeneration = 14;

    public TextMeshProUGUI playerAttackText;
    public TextMeshProUGUI playerDefenseText;

    public GameObject indicatorHolder;
    public GameObject indicatorHolderEnemy;
    public GameObject indicatorPrefab;

    // Add needed icon image references here
    public List<Sprite> indicatorSprites;

    // List all possible indicators
    public List<bool> possibleIndicators = new List<bool>();

    // Add needed icon hovertexts here
    [NonSerialized]
    public List<string> indicatorTexts = new List<string>();

    public PlayerStatistics playerStatistics;
    public CombatController combatController;

    /// <summary>
    /// These hold the number of icons currently shown on each side, and each doubles as the slot
    /// index for that side's next icon; only amountOfIconsPlayer is excluded from serialization.
    /// </summary>
    [NonSerialized]
    public int amountOfIconsPlayer = 0;
    public int amountOfIconsEnemy = 0;

    public CombatStatusTutorial combatStatusTutorial;

    /// <summary>
    /// Fills the hover texts once, and the Count check stops a repeated call from appending
    /// duplicates. Entries are read by ID, so inserting one shifts the text of every later effect.
    /// </summary>
    public void initIndicatorTexts() {
        if(indicatorTexts.Count == 0) {
            indicatorTexts.Add("Bleeding: \n Deals 1 damage after a turn");
            indicatorTexts.Add("Staggered: \n first defence die's value is 1");
            indicatorTexts.Add("Vulnerable: \n Taken damage is increased by 1");
            indicatorTexts.Add("Horrified: \n first attack die's value is 1");
            indicatorTexts.Add("Stone skin: \n First defence die is always 6 at full health");
            indicatorTexts.Add("Wounded rage: \n First attack die is always 6 when at 2 health or less");
            indicatorTexts.Add("Decaying flesh: \n -1 defence for each lost health");
            indicatorTexts.Add("Poisoned: \n Deals 1 damage after a turn");
            indicatorTexts.Add("Bloodthirst: \n +2 attack when opponent is at 2 health or less");
            indicatorTexts.Add("Burning hatred: \n Gain +1 attack each round. Successful attack resets the bonus");
            indicatorTexts.Add("Made of stone: \n First defence die is always 6 when health is 4 or more");
            indicatorTexts.Add("Blessing of Ahti: \n Heal 2 once when 2 or less health");
            indicatorTexts.Add("Blessing of Tapio: \n Tapio's blessing protects you");
            indicatorTexts.Add("Blessing of Nyyrikki: \n Nyyrikki's blessing gives you strenght");
            indicatorTexts.Add("Regeneration: \n Successful defence heals for 1 at 1 health (once per combat)");
        }
    }

    // init list of possible indicator sprites and possible indicators
    public void initPossibleIndicators() {
        // Adds one false flag per sprite, so the flag list matches the sprites' length and shares
        // their indexes.
        foreach (Sprite indicatorSprite in indicatorSprites) {
            possibleIndicators.Add(false);
        }
    }

    void Start()
    {
        initController();
    }

    public void initController() {
        // The empty-list check lets initController be called from Start and also earlier from
        // other code without filling the lists twice.
        if(possibleIndicators.Count == 0) {
            initIndicatorTexts();
            initPossibleIndicators();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    // Handle indicator addition
    public void addIndicator(int indicatorIndex, bool player) {
        if (player) {
            createIndicatorIcon(indicatorSprites[indicatorIndex], indicatorSprites[indicatorIndex].name, indicatorIndex, player);
        } else {
            createIndicatorIcon(indicatorSprites[indicatorIndex], indicatorSprites[indicatorIndex].name + "_Enemy", indicatorIndex, player);
        }
        // GetInt returns 0 when the key was never set, so the tutorial launches on every added
        // indicator until a nonzero value is stored.
        if (PlayerPrefs.GetInt("CombatStatusTutorialFinished") == 0) {
            combatStatusTutorial.launchCombatStatusTutorial(player);
        }        
    }

    // Handle indicator removal
    public void removeIndicator(int indicatorIndex, bool player) {
        // The player lookup runs first and is replaced by the enemy lookup when needed.
        // GameObject.Find only sees active objects, so an inactive icon is treated as absent.
        GameObject foundIndicator = GameObject.Find(indicatorSprites[indicatorIndex].name);
        if (!(player)) {
            foundIndicator = GameObject.Find(indicatorSprites[indicatorIndex].name + "_Enemy");
        }
        if (foundIndicator != null) {
            // The tooltip is parented to a separate panel rather than to the icon, so it has to be
            // destroyed here or it would stay on screen after the icon is gone.
            if (foundIndicator.GetComponent<CombatIndicatorScript>().hoverOverObj != null) {
                GameObject.Destroy(foundIndicator.GetComponent<CombatIndicatorScript>().hoverOverObj);
            }
            // Later icons are shifted before the destroy. The removed icon's own slot equals
            // counter rather than exceeding it, so it is not moved.
            updateIndicatorPositions(foundIndicator.GetComponent<CombatIndicatorScript>().positionInMap, player);
            deleteIndicatorIcon(foundIndicator);
        }
    }

    // Handle individually combat indicator activation & deactivation
    public void activateIndicator(int indicatorIndex, bool player = true) {
        // The flag list is indexed by ID alone, so one flag covers both the player and the enemy.
        possibleIndicators[indicatorIndex] = true;
        addIndicator(indicatorIndex, player);
    }

    public void deactivateIndicator(int indicatorIndex, bool player = true) {
        possibleIndicators[indicatorIndex] = false;
        removeIndicator(indicatorIndex, player);
    }

    // Handle Instantiating indicator icons
    public void createIndicatorIcon(Sprite iconSprite, string name, int counter, bool player) {
        // An existing icon with this name means the effect is already shown, and the call then
        // does nothing, so repeated activation neither duplicates icons nor advances the counter.
        GameObject foundIndicator = GameObject.Find(name);
        if (foundIndicator == null) {
            GameObject icon = Instantiate(indicatorPrefab);

            if (player) {
                icon.GetComponent<CombatIndicatorScript>().positionInMap = amountOfIconsPlayer;
            } else {
                icon.GetComponent<CombatIndicatorScript>().positionInMap = amountOfIconsEnemy;
            }
            icon.GetComponent<CombatIndicatorScript>().hoverOverText = indicatorTexts[counter];
            if (!(player)) {
                icon.GetComponent<CombatIndicatorScript>().player = false;
            }
            icon.name = name;
            icon.GetComponent<Image>().sprite = iconSprite;
            if (player) {
                // Passing false keeps the prefab's local layout under the holder, and that
                // position becomes slot zero.
                icon.transform.SetParent(indicatorHolder.transform, false);
            } else {
                icon.transform.SetParent(indicatorHolderEnemy.transform, false);
            }
            Vector3 pos = icon.transform.position;
            if(player) {
                // Each slot is 3.25% of the screen width. At 1920 pixels the third player icon
                // (count 2) sits 2 × 62.4 = 124.8 pixels right of slot zero, while enemy icons
                // grow leftward.
                pos = new Vector3(pos.x + amountOfIconsPlayer * (Screen.width * 0.0325f), pos.y);
            } else {
                pos = new Vector3(pos.x - amountOfIconsEnemy * (Screen.width * 0.0325f), pos.y);
            } 
            icon.transform.position = pos;
            if (player) {
                // The counter stops at the number of possible indicators instead of growing past
                // it.
                if (amountOfIconsPlayer == possibleIndicators.Count) {
                    amountOfIconsPlayer = possibleIndicators.Count;
                } else {
                    amountOfIconsPlayer++;
                }
            } else {
                if (amountOfIconsEnemy == possibleIndicators.Count) {
                    amountOfIconsEnemy = possibleIndicators.Count;
                } else {
                    amountOfIconsEnemy++;
                } 
            }
        }
    }

    // Handle deleting instatiated indicator icons
    public void deleteIndicatorIcon(GameObject indicator) {
        GameObject.Destroy(indicator);
        // Destroy takes effect at the end of the frame, so the component can still be read here to
        // choose which side's counter to lower; neither counter goes below zero.
        if(indicator.GetComponent<CombatIndicatorScript>().player) {
            if(amountOfIconsPlayer == 0) {
                amountOfIconsPlayer = 0;
            } else {
                amountOfIconsPlayer--;
            }
        } else {
            if(amountOfIconsEnemy == 0) {
                amountOfIconsEnemy = 0;
            } else {
                amountOfIconsEnemy--;
            }
        }
    }

    // Update indicator icons positions, when icons are created or removed
    public void updateIndicatorPositions(int counter, bool player) {
        // Scans every ID's icon on the given side and moves those in slots after the removed one
        // down a slot and one step toward slot zero. For example, removing slot 1 of 3 at 1920
        // width moves the icon in slot 2 into slot 1, 62.4 pixels to the left.
        for(int i=0; i < possibleIndicators.Count; i++) {
            GameObject indicator = GameObject.Find(indicatorSprites[i].name + (player ? "" : "_Enemy"));
            if(indicator != null && indicator.GetComponent<CombatIndicatorScript>().positionInMap > counter) {
                indicator.GetComponent<CombatIndicatorScript>().positionInMap--;
                Vector3 pos = indicator.transform.position; 
                pos = new Vector3(pos.x + (player ? -1 : 1) * Screen.width * 0.0325f, pos.y);
                indicator.transform.position = pos;
            }
        }
    }

    /// <summary>
    /// Formats a value with an explicit sign: 3 gives "+3", 0 gives "0" and -2 gives "-2".
    /// </summary>
    private string intToStringAsPlusOrMinus(int value) {
        string sign = string.Empty;

        if(value > 0) {
            sign = "+" + value;
        } else {
            sign = string.Empty + value;
        }
        return sign;
    }    

}
