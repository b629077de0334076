/*
 * Drives a full-screen Image overlay that can fade to black, fade out again, or show a loading
 * sprite that darkens as it disappears. The end state of each fade is recorded in isBlack and
 * isTransparent. Each fade is a coroutine that changes the Image color by a fixed step per frame,
 * so its duration depends on frame rate. Awake must run first: it finds the Image under the
 * overlay object and hides the object, which each fade shows again and the fade-out methods hide
 * when done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeTransitionController : MonoBehaviour
{
    /// <summary>
    /// Alpha step per frame; for example, 0.1 finishes a full fade in 10 frames and 0.01 in 100.
    /// </summary>
    public static float FADE_ULTRAFAST = 0.1f;
    public static float FADE_FAST = 0.05f;
    public static float FADE_MEDIUM = 0.02f;
    public static float FADE_MEDIUMSLOW = 0.025f;
    public static float FADE_SLOW = 0.01f;

    public Image fadeFromBlack;
    public GameObject fadeFromBlackObj;

    public bool isBlack;
    public bool isTransparent;

    private void Awake()
    {
        fadeFromBlack = fadeFromBlackObj.GetComponentInChildren<Image> ();
        fadeFromBlackObj.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator fadeToBlackScreen(float speed = 0.025f, bool isIntro = false)
    {
            if (fadeFromBlackObj != null)
            { 
                fadeFromBlackObj.SetActive(true);
                if (isIntro)
                {
                    fadeFromBlack.color = new Color(0, 0, 0, 0);
                }
            }

            if (fadeFromBlack != null)
            {
            
                // Loops until alpha reaches at least 1; at the default 0.025 that takes 40 frames.
                while (fadeFromBlack.color.a < 1f)
                {
                    fadeFromBlack.color = fadeFromBlack.color + new Color(0, 0, 0, speed);
                    yield return null;
                }
                isBlack = true;
            isTransparent = false;
        }
            else
            {
                yield return null;
            }
        
    }

    public IEnumerator fadeFromBlackScreen(float speed = 0.02f, bool loadingGame = true, bool isIntro = false )
    {
            if (fadeFromBlackObj != null)
            {
                fadeFromBlackObj.SetActive(true);
                if (isIntro)
                {
                    fadeFromBlack.color = new Color(0, 0, 0, 1);
                }
        }

            if (fadeFromBlack != null)
            {
                if (loadingGame)
                {
                    fadeFromBlack.color = new Color(1f, 1f, 1f, 1f);
                    fadeFromBlack.sprite = Resources.Load<Sprite>("Sprites/loadingscreen");
                    // The loading sprite is shown at full white for 0.8 seconds before any fading
                    // begins.
                    yield return new WaitForSeconds(0.8f);
                }
                

                while (fadeFromBlack.color.a > 0f)
                {

                    // Yielding before the first step keeps the starting color on screen for one
                    // frame.
                    yield return null;
                    if (loadingGame)
                    {
                        // RGB drops five times faster than alpha, so at 0.02 the sprite turns
                        // black after 10 frames while alpha reaches zero after 50.
                        fadeFromBlack.color = fadeFromBlack.color - new Color(speed * 5f, speed * 5f, speed * 5f, speed);

                    }
                    else
                    {
                        fadeFromBlack.color = fadeFromBlack.color - new Color(0, 0, 0, speed);
                    }
                }
                isTransparent = true;
                isBlack = false;
            }
            else
            {
                yield return null;
            }
            if (fadeFromBlackObj != null)
            {
                fadeFromBlackObj.SetActive(false);
            }
        
    }

    public IEnumerator fadeFromBlackScreenInitial(float speed = 0.02f)
    {
            if (fadeFromBlackObj != null)
            {
            fadeFromBlackObj.SetActive(true);
        }

            if (fadeFromBlack != null)
            {
                // RGB already starts at zero here, so the larger RGB step leaves only alpha
                // visibly changing.
                fadeFromBlack.color = new Color(0f, 0f, 0f, 1f);
                yield return new WaitForSeconds(0.8f);
                while (fadeFromBlack.color.a > 0f)
                {
                    fadeFromBlack.color = fadeFromBlack.color - new Color(speed * 5f, speed * 5f, speed * 5f, speed);
                    yield return null;
                }
                isTransparent = true;
                isBlack = false;
            }
            else
            {
                yield return null;
            }
            if (fadeFromBlackObj != null)
            {
                fadeFromBlackObj.SetActive(false);
            }
        
    }

    public IEnumerator fadeInAndOut(float inSpeed, float outSpeed, float waitTime)
    {
        // Started as a separate coroutine and not awaited, so waitTime counts from the start of
        // the fade to black; a wait shorter than that fade lets both coroutines change the color
        // at once.
        StartCoroutine(fadeToBlackScreen(inSpeed));

        while (waitTime > 0f) { 
            waitTime -= Time.deltaTime;
            yield return null;
        }
        StartCoroutine(fadeFromBlackScreen(outSpeed, false, false));
    }

}
