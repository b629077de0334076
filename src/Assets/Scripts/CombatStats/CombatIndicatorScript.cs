/*
 * Shows a hover tooltip for one combat status icon. When the pointer enters, it instantiates
 * hoverOverPrefab, fills it with hoverOverText as set by CombatIndicatorController, parents it to
 * the player's or the enemy's panel and sizes it from the screen; when the pointer leaves, it
 * destroys the tooltip. The player flag picks the panel and the side the tooltip is pushed toward.
 * Hovering also closes the combat status tutorial while that tutorial is unfinished.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

// Handle hover over text instantiation and destruction

public class CombatIndicatorScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Holds the live tooltip between enter and exit, so that either this script or the controller
    /// can destroy it when the icon is removed.
    /// </summary>
    [NonSerialized]    
    public GameObject hoverOverObj;
    /// <summary>
    /// The icon's slot index in its side's row, set at creation and lowered by one each time an
    /// earlier icon is removed.
    /// </summary>
    public int positionInMap;
    public GameObject hoverOverPrefab;
    public string hoverOverText = "E";
    public bool player = true;

    /// <summary>
    /// Tooltip offsets from the panel position, given as fractions of the screen width and height.
    /// </summary>
    private float xOffset = 0.09f;
    private float yOffset = 0.106f;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerEnter (PointerEventData eventData)
    {
        // A new tooltip is created on each enter and exists only until the matching exit destroys
        // it.
        hoverOverObj = Instantiate(hoverOverPrefab);
        hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().text = hoverOverText;
        if (player) {
            // The panel is found by name, and the tooltip is placed relative to the panel rather
            // than to the icon.
            GameObject affectedPanel = GameObject.Find("AffectedBySkillHolder");
            hoverOverObj.SetActive(true);
            hoverOverObj.transform.SetParent(affectedPanel.transform);
            hoverOverObj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.2f, Screen.height * 0.12f);
            hoverOverObj.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.1866f, Screen.height * 0.1f);
            hoverOverObj.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            hoverOverObj.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().autoSizeTextContainer = false;
            hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().margin = new Vector4(6f, 5f, 6f, 5f);
            // The font size scales linearly with screen width: 22 at 1920 pixels and 11 at 960.
            hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().fontSize = map(Screen.width, 0f, 1920f, 0f, 22f);
            // At 1920×1080 this places the tooltip 172.8 pixels right of and 114.5 pixels above
            // the panel; the enemy branch mirrors it to the left.
            hoverOverObj.transform.position = new Vector2(affectedPanel.transform.position.x + Screen.width * xOffset, affectedPanel.transform.position.y + Screen.height * yOffset);
        } else {
            GameObject affectedPanel = GameObject.Find("AffectedBySkillHolderEnemy");
            hoverOverObj.SetActive(true);
            hoverOverObj.transform.SetParent(affectedPanel.transform);
            hoverOverObj.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.2f, Screen.height * 0.12f);
            hoverOverObj.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width * 0.1866f, Screen.height * 0.1f);
            hoverOverObj.transform.GetChild(0).GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            hoverOverObj.transform.GetChild(0).GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().autoSizeTextContainer = false;
            hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().margin = new Vector4(6f, 5f, 6f, 5f);
            hoverOverObj.GetComponentInChildren<TextMeshProUGUI>().fontSize = map(Screen.width, 0f, 1920f, 0f, 22f);
            hoverOverObj.transform.position = new Vector2(affectedPanel.transform.position.x - Screen.width * xOffset, affectedPanel.transform.position.y + Screen.height * yOffset);
        }
        
        CombatStatusTutorial statusTutorial = GameObject.Find("TutorialController").GetComponent<CombatStatusTutorial>();
        // Hovering any icon counts as having seen the status tutorial while the tutorial is still
        // unfinished.
        if (PlayerPrefs.GetInt("CombatStatusTutorialFinished") == 0) {
            statusTutorial.closeCombatStatusTutorial();
        }
    }

    public void OnPointerExit (PointerEventData eventData)
    {
        // Removes only the tooltip, and the icon itself stays.
        GameObject.Destroy(hoverOverObj);
    }

    public void OnPointerUp (PointerEventData eventData)
    {

    }

    public void OnPointerDown (PointerEventData eventData)
    {
        
    }

    /// <summary>
    /// Maps input linearly from the range from1–to1 onto from2–to2, which requires to1 to differ
    /// from from1.
    /// </summary>
    private float map( float input, float from1, float to1, float from2, float to2) {
        return from2 + (input - from1) * (to2 - from2) / (to1 - from1);
    }

}
