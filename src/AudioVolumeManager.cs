/*
 * Holds a volume position clamped to 0..1000, loads and saves it through PlayerPrefs when a key is
 * set, and maps it onto AudioListener.volume with an exponential curve.
 */
using UnityEngine;


public class AudioVolumeManager : MonoBehaviour
{
    [SerializeField]
    private string itsPrefsKey;
    [SerializeField]
    private int itsDefaultPosition;

    private int itsCurrentPosition;

    void Awake()
    {
        // An empty key turns persistence off, so the default is used and SavePrefs writes nothing.
        if (0 < itsPrefsKey.Length)
        {
            itsCurrentPosition = Mathf.Clamp(PlayerPrefs.GetInt(itsPrefsKey, itsDefaultPosition), 0, 1000);
        }
        else
        {
            itsCurrentPosition = Mathf.Clamp(itsDefaultPosition, 0, 1000);
        }

        SetAudioVolume(itsCurrentPosition);
    }

    //사운드 볼륨 정보 갱신 (포지션 값 단계를 입력)
	public void SetVolumePosition(int thePosition)
    {
        itsCurrentPosition = Mathf.Clamp(thePosition, 0, 1000);
        SetAudioVolume(itsCurrentPosition);
    }

    //필요하다면 선형(0.0f~1.0f)을 그대로 포지션 값으로 사용할 수 있게 변환
    public int LinearToPosition(float theLinearPosition)
    {
        // Inverse of the volume curve: linear 1 gives 1000 and 0 gives 0; the result is not
        // clamped.
        return Mathf.RoundToInt(Mathf.Log(theLinearPosition * 100 + 1, 101) * 1000);
    }

    //현재 저장된 볼륨 값 정보 요청
    public int RefVolumePosition()
    {
        return itsCurrentPosition;
    }

    //저장 요청
    public void SavePrefs()
    {
        if (0 < itsPrefsKey.Length)
        {
            PlayerPrefs.SetInt(itsPrefsKey, itsCurrentPosition);
        }
    }

    private void SetAudioVolume(int thePosition)
    {
        // Position 500 gives (√101 − 1)/100 ≈ 0.09, so most of the range covers quiet volumes,
        // while 1000 gives 1.
        AudioListener.volume = Mathf.Clamp01((Mathf.Pow(101, (thePosition * 0.001f)) - 1) / 100);
    }
}
