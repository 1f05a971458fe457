/*
 * Drives a full-screen overlay Image, and an optional BoxCollider2D that is on while the overlay
 * shows, through a phase machine kept in static fields so other code can call the static methods.
 * Awake leaves the screen fully covered in CLOSE, and Start waits the delay and then fires the
 * start callback. FadeIn is accepted only from CLOSE and ends in OPEN, FadeOut only from OPEN and
 * ends in CLOSE, and FadeColor only from CLOSE and stays there. A refused call prints a message
 * and runs its callback at once, while an accepted one stores it for SendDoneSignal to fire when
 * its coroutine ends.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class GlobalFader : MonoBehaviour
{
    [SerializeField]
    private float itsDelayTime;
    private Image itsImage;
    private BoxCollider2D itsCollider;

    /// <summary>
    /// Set in Awake; every static method starts its coroutine through it, so none may be called
    /// before this object has woken.
    /// </summary>
    private static GlobalFader itsInstance;
    private static Color itsDefaultColor;
    private static Color itsFadeColor;
    private static float itsFadeSpeed;
    private static enumFaderPhase itsPhase = enumFaderPhase.INIT;
    private static Action itsDoneSignal;   // 외부호출함수변수

    private enum enumFaderPhase
    {
        INIT, CLOSE, OPEN, FADEIN, FADEOUT, FADECOLOR
    }


    //이니셜라이즈용
    void Awake()
    {
        itsInstance = this;

        itsImage = GetComponent<Image>();
        itsCollider = GetComponent<BoxCollider2D>();

        Color theCurrentColor = itsImage.color;
        itsDefaultColor = theCurrentColor;

        // The image's first colour is kept as the default fade colour, but the overlay itself is
        // made opaque so the scene opens covered.
        theCurrentColor.a = 1;
        itsImage.color = theCurrentColor;
        itsImage.enabled = true;

        if (itsCollider)
        {
            itsCollider.enabled = true;
        }

        itsPhase = enumFaderPhase.CLOSE;
    }


    void Start()
    {
        StartCoroutine(OpeningSequence());
    }


    IEnumerator OpeningSequence()
    {
        if (0 < itsDelayTime)
        {
            yield return new WaitForSeconds(itsDelayTime);
        }
        else
        {
            yield return null;
        }

        // Fires whatever SetStartDelegate stored by now; with nothing stored, nothing happens.
        SendDoneSignal();
    }


    //서서히 나타나게 하는 함수.
    public static void FadeIn(float theFadeTime, Action theDoneSignal)      //외부호출함수
    {
        if (itsPhase == enumFaderPhase.CLOSE)
        {
            // The fade time is clamped to 0.1–10 seconds: 0.25 gives a speed of 4 alpha per
            // second, while 0 becomes 0.1 and gives 10.
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADEIN;

            itsInstance.StartCoroutine(itsInstance.FadeInSequence());
        }
        else
        {
            print("GlobalFader: FadeIn denied");
            theDoneSignal();
        }
    }

    IEnumerator FadeInSequence()
    {
        Color theCurrentColor = itsImage.color;
        float theAlpha = 1f;

        yield return null;
        yield return null;

        while (0 < theAlpha)
        {
            // Alpha may overshoot below zero on the last frame and is clamped only where it is
            // written to the colour.
            theAlpha -= itsFadeSpeed * Time.deltaTime;
            theCurrentColor.a = Mathf.Max(theAlpha, 0);
            itsImage.color = theCurrentColor;

            yield return null;
        }

        // Once transparent, the image and collider are switched off and the scene underneath is
        // shown.
        itsImage.enabled = false;

        if (itsCollider)
        {
            itsCollider.enabled = false;
        }

        itsPhase = enumFaderPhase.OPEN;

        SendDoneSignal();
    }


    //서서히 사라지게 하는 함수.
    public static void FadeOut(float theFadeTime, Action theDoneSignal)
    {
        // Uses itsDefaultColor, the image's starting colour unless SetDefaultColor changed it; its
        // alpha does not matter because FadeOutSequence ramps alpha from 0.
        FadeOut(theFadeTime, itsDefaultColor, theDoneSignal);
    }

    //외부호출함수 (서서히 특정 색으로 변경)
    public static void FadeOut(float theFadeTime, Color theTargetColor, Action theDoneSignal)
    {
        if (itsPhase == enumFaderPhase.OPEN)
        {
            itsFadeColor = theTargetColor;
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADEOUT;

            itsInstance.StartCoroutine(itsInstance.FadeOutSequence());
        }
        else
        {
            print("GlobalFader: FadeOut denied");
            theDoneSignal();
        }
    }

    IEnumerator FadeOutSequence()
    {
        // Starts from the target colour at zero alpha, so the overlay's previous colour is
        // dropped.
        Color theCurrentColor = itsFadeColor;
        float theAlpha = 0f;

        // The collider comes on before the two-frame wait, while the image appears only after it.
        if (itsCollider)
        {
            itsCollider.enabled = true;
        }

        yield return null;
        yield return null;

        itsImage.enabled = true;
        while (theAlpha < 1f)
        {
            theAlpha += itsFadeSpeed * Time.deltaTime;
            theCurrentColor.a = Mathf.Min(theAlpha, 1f);
            itsImage.color = theCurrentColor;

            yield return null;
        }

        itsPhase = enumFaderPhase.CLOSE;

        SendDoneSignal();
    }


    //특정 색상을 향해 서서히 변경
    public static void FadeColor(float theFadeTime, Color theTargetColor, Action theDoneSignal)
    {
        if (itsPhase == enumFaderPhase.CLOSE)
        {
            itsFadeColor = theTargetColor;
            itsFadeSpeed = 1f / Mathf.Clamp(theFadeTime, 0.1f, 10f);
            itsDoneSignal = theDoneSignal;
            itsPhase = enumFaderPhase.FADECOLOR;

            itsInstance.StartCoroutine(itsInstance.FadeColorSequence());
        }
        else
        {
            print("GlobalFader: FadeColor denied");
            theDoneSignal();
        }
    }

    IEnumerator FadeColorSequence()
    {
        // Lerps from the current colour, alpha included; Color.Lerp clamps the rate, so an
        // overshoot past 1 on the last frame still lands exactly on the target.
        Color theStartColor = itsImage.color;
        float theRate = 0f;

        yield return null;
        yield return null;

        while (theRate < 1f)
        {
            theRate += itsFadeSpeed * Time.deltaTime;
            itsImage.color = Color.Lerp(theStartColor, itsFadeColor, theRate);

            yield return null;
        }

        itsPhase = enumFaderPhase.CLOSE;

        SendDoneSignal();
    }


    void SendDoneSignal()
    {
        if (itsDoneSignal != null)
        {
            // The field is cleared before the call, so a callback that starts a new fade can store
            // its own callback without it being wiped here.
            Action theDoneSignal = itsDoneSignal;
            itsDoneSignal = null;
            theDoneSignal();
        }
    }

    public static void SetDefaultColor(Color theColor)
    {
        itsDefaultColor = theColor;
    }

    public static void SetStartDelegate(Action theDoneSignal)
    {
        // OpeningSequence fires this only if it is set before the start delay ends; an accepted
        // fade call afterwards replaces it.
        itsDoneSignal = theDoneSignal;
    }
}
