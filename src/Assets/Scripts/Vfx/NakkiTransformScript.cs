/*
 * Cycles a UI Image through three sprites over a fixed three-second run and then leaves it on the
 * third. While animation is enabled, Update accumulates frame time. Once per secondsBetweenChange
 * interval it adds that interval to runTime and asks changeImage for the next sprite. That choice
 * depends on runTime and on three flags recording which sprite was shown last.
 */
using UnityEngine;
using UnityEngine.UI;

public class NakkiTransformScript : MonoBehaviour
{
    public Sprite image1;
    public Sprite image2;
    public Sprite image3;

    public Image imageToChange;
    private float maxRunTime = 3f;
    /// <summary>
    /// Left at zero, the interval check in Update passes every frame, so the sprite is re-chosen
    /// each frame.
    /// </summary>
    internal float secondsBetweenChange { get; set; }
    float changeTimer;
    float runTime;
    bool animate = false;

    bool firstImageShown = true;
    bool secondImageShown;
    bool thirdImageShown;
    private Sprite getImage1()
    {
        return image1;
    }
    private Sprite getImage2()
    {
        return image2;
    }

    private Sprite getImage3()
    {
        return image3;
    }
    /// <summary>
    /// With a 0.5 s interval, the ticks near 0.5 and 1.0 give image1, 1.5 gives image2, 2.0 gives
    /// image3, 2.5 gives image2, and near 3.0 gives image3 as the run ends.
    /// </summary>
    private Sprite changeImage()
    {
        Sprite returnImage = null;

        // Up to one second of run time the first sprite is returned and the flags are left
        // untouched.
        if (runTime > 1f)
        {
            if (firstImageShown)
            {
                returnImage = getImage2();

                firstImageShown = false;
                secondImageShown = true;
            }else if (secondImageShown)
            {
                if (runTime < 2f)
                {
                    returnImage = getImage1();

                    firstImageShown = true;
                    secondImageShown = false;
                }else if (runTime >= 2f)
                {
                    returnImage = getImage3();

                    firstImageShown = false;
                    secondImageShown = false;
                    thirdImageShown = true;
                }
                
            }else if (thirdImageShown)
            {
                returnImage = getImage2();

                firstImageShown = false;
                secondImageShown = true;
                thirdImageShown = false;
            }
        }
        else
        {
            returnImage = getImage1();
        }
   


            return returnImage;
    }
    
    // Update is called once per frame
    void Update()
    {
        
        
        if (animate)
        {
            changeTimer += Time.deltaTime;
        if (changeTimer >= secondsBetweenChange)
        {
                runTime += changeTimer;
            
            imageToChange.sprite = changeImage();

            changeTimer = 0;
        }

            // Once three seconds have accumulated, the image is pinned to the third sprite and
            // animation stops.
            if (runTime >= maxRunTime)
            {
                imageToChange.sprite = getImage3();
                animate = false;
            }
        }
    }

    public void StartAnimating()
    {
        animate = true;
    }

    public void StopAnimating()
    {
        animate = false;
    }

    public void setUpImages(Sprite image1, Sprite image2, Sprite image3)
    {
        this.image1 = image1;
        this.image2 = image2;
        this.image3 = image3;

    }
}
