/*
 * Plays the count, goal and flag sound effects through static calls. Awake stores this instance
 * and its AudioSource in static fields, and each Play method fires its clip once at its inspector
 * volume, so this component must have woken before any call.
 */
using UnityEngine;

public class AudioClipPlayer : MonoBehaviour
{
    [SerializeField]
    private AudioClip itsCountClip;
    [SerializeField]
    private float itsCountVolume;

    [SerializeField]
    private AudioClip itsGoalClip;
    [SerializeField]
    private float itsGoalVolume;

    [SerializeField]
    private AudioClip itsFlagClip;
    [SerializeField]
    private float itsFlagVolume;

    static AudioClipPlayer itsPlayerInstance;
    static AudioSource itsAudio;

    void Awake()
    {
        itsPlayerInstance = this;
        itsAudio = GetComponent<AudioSource>();
    }

    static public void PlayCount() { itsAudio.PlayOneShot(itsPlayerInstance.itsCountClip, itsPlayerInstance.itsCountVolume); }
    static public void PlayGoal() { itsAudio.PlayOneShot(itsPlayerInstance.itsGoalClip, itsPlayerInstance.itsGoalVolume); }
    static public void PlayFlag() { itsAudio.PlayOneShot(itsPlayerInstance.itsFlagClip, itsPlayerInstance.itsFlagVolume); }
}
