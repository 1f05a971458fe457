/*
 * Times a maze run in tenths of a second, plays a tick each whole second, and keeps an eight-entry
 * best-time table saved through UserDataManager as a 17-byte array. Times are stored as 100000
 * minus the lapse, so a shorter run gives a larger stored value, and the display converts the
 * value back.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour
{
    [SerializeField]
    private NumberDisplay itsTimerDisplay;

    [SerializeField]
    private GameObject itsTimerLabel;

    [SerializeField]
    private NumberDisplay[] itsRecordDisplay = new NumberDisplay[8];

    [SerializeField]
    private GameObject itsRecordLabel;

    UserDataManager itsUserData;

    HighScoreTable itsHighScore = new HighScoreTable(8);

    float itsStartTime;

    int itsCurrentLapse;
    bool itsTimerFlag;

    void Awake()
    {
        itsUserData = GetComponent<UserDataManager>();
    }

    void Start()
    {
        byte[] theData = itsUserData.ReadBytes();
        // Saved data is used only when it is exactly 8 * 2 + 1 bytes long; anything else starts
        // with an empty table.
        if (theData != null && theData.Length == 8 * 2 + 1)
        {
            itsHighScore.LoadByteArrey(theData, 8 * 2 + 1);
            DisplayRecord();
        }
        else
        {
            itsHighScore.ClearTable();
        }
    }

    void Update()
    {
        if (itsTimerFlag)
        {
            // The lapse is in tenths, so 12.34 seconds after TimerStart gives 123; the count sound
            // plays only when a new lapse lands exactly on a multiple of 10.
            int theLapse = Mathf.FloorToInt((Time.time - itsStartTime) * 10);
            if (itsCurrentLapse < theLapse)
            {
                itsCurrentLapse = theLapse;
                if ((itsCurrentLapse % 10) == 0) { AudioClipPlayer.PlayCount(); }
                // The display stops advancing at 90000 tenths, and TimerStop records nothing
                // beyond that.
                if (itsCurrentLapse < 90001)
                {
                    itsTimerDisplay.SetValue(itsCurrentLapse);
                }
            }
        }
    }

    public void TimerReset()
    {
        itsTimerFlag = false;
        itsTimerDisplay.ResetValue();
    }

    public void TimerStart()
    {
        itsStartTime = Time.time;
        itsCurrentLapse = 0;
        itsTimerFlag = true;
        AudioClipPlayer.PlayCount();
        itsTimerDisplay.SetValue(0);
        itsTimerLabel.SetActive(true);
    }

    public void TimerStop()
    {
        itsTimerFlag = false;
        if (itsCurrentLapse < 90001)
        {
            // A run of 123.4 seconds is offered to the table as 98766 and shown again as 1234.
            if (itsHighScore.TestScore(100000 - itsCurrentLapse))
            {
                DisplayRecord();
                itsRecordDisplay[itsHighScore.GetUpdate().Item1].Blink(7);
                byte[] theData = itsHighScore.MakeByteArrey(8 * 2 + 1);
                itsUserData.WriteBytes(theData);
            }
        }
    }

    void DisplayRecord()
    {
        for (int i = 0; i < 8; i++)
        {
            // Entries of zero or below are left unshown.
            if (0 < itsHighScore[i])
            {
                itsRecordDisplay[i].SetValue(100000 - itsHighScore[i]);
            }
        }
        itsRecordLabel.SetActive(true);
    }

    public void TimerAbort()
    {
        itsTimerFlag = false;
        itsTimerDisplay.CancelValue(99);
    }
}
