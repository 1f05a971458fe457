/*
 * Connects a UI slider to the AudioVolumeManager on the same object: slider changes set a target
 * position, and a coroutine moves the applied volume toward it while a looping test sound plays.
 * After the mouse button is released and the target is reached, the position is saved to prefs and
 * the sound is stopped. Slider input is ignored until SetOperationAvail(true) runs, either from
 * Start through isSelfAvail or from outside.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class AudioVolumeSettingSd : MonoBehaviour
{
    [SerializeField]
    private Slider itsAudioVolumeSlider;
    [SerializeField]
    private Text itsAudioVolumeDisplay;
    [SerializeField]
    private bool isSelfAvail = false;

    private AudioVolumeManager itsAudioVolumeManager;
    private LoopAudio itsLoopAudio;

    /// <summary>
    /// Target is the latest slider value; current is the position actually applied, which trails
    /// the target during the test sequence.
    /// </summary>
    private float itsTargetPosition;
    private float itsCurrentPosition;
    private bool isOperationAvail = false;
    private bool isAudioTestOn = false;

    void Awake()
    {
        itsAudioVolumeManager = GetComponent<AudioVolumeManager>();
        itsLoopAudio = GetComponent<LoopAudio>();         
    }

    void Start()
    {
        itsTargetPosition = itsAudioVolumeManager.RefVolumePosition();
        itsCurrentPosition = itsTargetPosition;

        itsAudioVolumeSlider.SetValueWithoutNotify(itsCurrentPosition);
        if (itsAudioVolumeDisplay)
        {
            // Shown as a tenth of the position, so 1000 displays as 100.
            itsAudioVolumeDisplay.text = (itsCurrentPosition / 10).ToString("N0");
        }

        SetOperationAvail(isSelfAvail);
    }

    //동작가능 flag설정함수
    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        itsAudioVolumeSlider.interactable = theValue;
    }

    public void ChangeAudioVolume(float theValue)
    {
        if (isOperationAvail == true)
        {
            // Only the first change starts the sound and the coroutine; later changes made while
            // it runs just move the target.
            if (isAudioTestOn == false)
            {
                itsLoopAudio.PlayAudio(0.25f);
                isAudioTestOn = true;
                StartCoroutine("AudioTestSequence");
            }
            itsTargetPosition = theValue;

            if (itsAudioVolumeDisplay)
            {
                itsAudioVolumeDisplay.text = Mathf.RoundToInt(theValue / 10).ToString();
            }
        }
    }

    IEnumerator AudioTestSequence()
    {
        // The loop lasts while the left mouse button is held, so dragging the slider keeps the
        // test sound going even after the volume has caught up.
        while (Input.GetMouseButton(0) || itsTargetPosition != itsCurrentPosition)
        {
            if (itsTargetPosition != itsCurrentPosition)
            {
                if (itsTargetPosition < itsCurrentPosition)
                {
                    // At 4000 units per second a full sweep from 0 to 1000 takes about a quarter
                    // second; any overshoot is clamped back to the target.
                    itsCurrentPosition -= 4000f * Time.deltaTime;
                    if (itsCurrentPosition < itsTargetPosition)
                    {
                        itsCurrentPosition = itsTargetPosition;
                    }
                }
                else
                {
                    itsCurrentPosition += 4000f * Time.deltaTime;
                    if (itsTargetPosition < itsCurrentPosition)
                    {
                        itsCurrentPosition = itsTargetPosition;
                    }
                }

                itsAudioVolumeManager.SetVolumePosition(Mathf.RoundToInt(itsCurrentPosition));
            }
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        itsAudioVolumeManager.SavePrefs();
        isAudioTestOn = false;
        itsLoopAudio.StopAudio(0.5f);
    }
}
