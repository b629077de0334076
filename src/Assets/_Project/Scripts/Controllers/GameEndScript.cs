using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

// The end of the game after the last quest's story: the end canvas, the outro music and the credits, then back to the menu
public class GameEndScript : MonoBehaviour {

    private GameController gameController;

    // Credits in the order they are rolled
    public List<CreditObject> credits;

    // Text fields of the end canvas
    public TextMeshProUGUI creditTitleText;
    public TextMeshProUGUI creditNameText;

    // Every credit is shown for its destroy time (CreditObject.destroyTime: 20 seconds)
    private float creditTime = 20f;

    private void Awake() {
        this.gameController = this.GetComponent<GameController>();
    }

    public void startEndSlideShow()
    {
        StartCoroutine(this.endSlideShow());
    }

    private IEnumerator endSlideShow()
    {
        this.gameController.questFinishPanel.SetActive(false);
        this.gameController.endGameCanvas.SetActive(true);

        AudioManager.instance.PlayLoopMusic(AudioManager.instance.outroMusic);

        foreach (CreditObject credit in this.credits)
        {
            this.creditTitleText.text = credit.title;
            this.creditNameText.text = credit.name;

            yield return new WaitForSeconds(this.creditTime);
        }

        StartCoroutine(this.gameController.returnToMenu(true));
    }
}
