/*
 * Blinks the goal mark image on and off every 0.25 seconds while active. An on phase always runs
 * to its end, so deactivating leaves the image hidden once that phase finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalMarkAction : MonoBehaviour
{
    Image itsImage;
    float itsBlinkTime;
    bool itsActiveFlag;
    bool itsBlinkFlag;

    void Awake()
    {
        itsImage = GetComponent<Image>();
    }

    void Update()
    {
        if (itsBlinkFlag)
        {
            if (itsBlinkTime < Time.time)
            {
                itsBlinkTime = Time.time + 0.25f;
                itsBlinkFlag = false;
                itsImage.enabled = false;
            }
        }
        else if (itsActiveFlag)
        {
            if (itsBlinkTime < Time.time)
            {
                itsBlinkTime = Time.time + 0.25f;
                itsBlinkFlag = true;
                itsImage.enabled = true;
            }
        }
    }

    public void SetActive(bool theValue) 
    { 
        itsActiveFlag = theValue;
        // Zeroing the timer outside an on phase makes the next Update switch the image on at once,
        // if the mark is active.
        if (!itsBlinkFlag) { itsBlinkTime = 0; }
    }
}
