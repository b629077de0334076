using UnityEngine;
using System.Collections.Generic;

// Handle the status icons of the map HUD

public class HudStatsController : MonoBehaviour
{
    // Indicator reference ID's, index of the icon in indicators
    public static int starving = 0;
    public static int wet = 1;
    public static int poison = 2;
    public static int vellamo = 3;
    public static int vellamoEnhc = 4;
    public static int tapioBless = 5;
    public static int sampoOnePiece = 6;
    public static int sampoTwoPiece = 7;
    public static int goldPiece = 8;

    // Icon objects of the map HUD, one for each ID, in ID order
    public List<GameObject> indicators;

    // A new quest starts without the statuses of the last one.
    // Starving follows the food, which stays from quest to quest; the Sampo and gold pieces are shown again when the quest is accepted.
    public void initController() {
        for (int i = 0; i < indicators.Count; i++) {
            if (i != starving) {
                deactivateIndicator(i);
            }
        }
    }

    public void activateIndicator(int indicatorIndex) {
        indicators[indicatorIndex].SetActive(true);
    }

    public void deactivateIndicator(int indicatorIndex) {
        indicators[indicatorIndex].SetActive(false);
    }
}
