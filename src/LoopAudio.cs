/*
 * Fades a looping AudioSource on the same object in or out at a constant rate. PlayAudio and
 * StopAudio only set a signed speed of 1/fadeTime per second. Update applies that speed each frame
 * and clamps the volume to 0..1. It stops playback at 0 and clears the speed at either end.
 * Calling PlayAudio on a source that is already playing keeps its current volume and fades up from
 * there.
 */
using UnityEngine;


public class LoopAudio : MonoBehaviour
{
    private AudioSource itsAudio;
    private float itsFadeSpeed;         //초당 볼륨 변화량 (음수는 fade out)

    void Awake()
    {
        itsAudio = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (itsFadeSpeed != 0 && itsAudio.isPlaying)
        {
            itsAudio.volume = Mathf.Clamp01(itsAudio.volume + itsFadeSpeed * Time.deltaTime);

            if (itsAudio.volume == 0)
            {
                itsAudio.Stop();
                itsFadeSpeed = 0;
            }
            else if (itsAudio.volume == 1)
            {
                itsFadeSpeed = 0;
            }
        }
    }

    //무음에서 서서히 커지며 반복 재생
    public void PlayAudio(float theFadeTime)
    {
        itsFadeSpeed = 1f / theFadeTime;
        if (!itsAudio.isPlaying)
        {
            itsAudio.volume = 0;
            itsAudio.loop = true;
            itsAudio.Play();
        }
    }

    //서서히 작아진 뒤 정지
    public void StopAudio(float theFadeTime)
    {
        itsFadeSpeed = -1f / theFadeTime;
    }
}
