/*
 * Runs once on Awake to give the canvas's named children their sprites from UiSpriteProvider: the
 * title, goal mark and labels, the digit and dot sprites for the timer and eight record displays,
 * and the button frames. It then writes the application version into a text field and removes
 * itself. UiSpriteProvider's Awake must run first, because its getters return static fields that
 * are null until then.
 */
using UnityEngine;
using UnityEngine.UI;


public class UiSpriteSetup : MonoBehaviour
{
    void Awake()
    {
        Transform theCanvas = this.transform;
        Transform theTimer = theCanvas.Find("TimerDisplay");
        // Each Find returns null for a missing child, which makes the GetComponent calls below
        // throw.
        Transform[] theRecords = new Transform[8] {theCanvas.Find("RecordDisplay1"),
                                                    theCanvas.Find("RecordDisplay2"),
                                                    theCanvas.Find("RecordDisplay3"),
                                                    theCanvas.Find("RecordDisplay4"),
                                                    theCanvas.Find("RecordDisplay5"),
                                                    theCanvas.Find("RecordDisplay6"),
                                                    theCanvas.Find("RecordDisplay7"),
                                                    theCanvas.Find("RecordDisplay8")};
        Sprite[] theDigits = UiSpriteProvider.GetDigits();
        Sprite theDot = UiSpriteProvider.GetDot();
        Sprite[] theButton = UiSpriteProvider.GetButton();

        theCanvas.Find("GameTitle").GetComponent<Image>().sprite = UiSpriteProvider.GetTitle();
        theCanvas.Find("GoalMark").GetComponent<Image>().sprite = UiSpriteProvider.GetGoalMark();
        theCanvas.Find("TimerLabel").GetComponent<Image>().sprite = UiSpriteProvider.GetTimerLabel();
        theCanvas.Find("RecordLabel").GetComponent<Image>().sprite = UiSpriteProvider.GetRecordLabel();

        //타이머 창
        theTimer.GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
        theTimer.Find("Dot").GetComponent<Image>().sprite = theDot;

        //레코드 창 8개
        for (int r = 0; r < 8; r++)
        {
            theRecords[r].GetComponent<NumberDisplay>().SetDigitSprites(theDigits);
            theRecords[r].Find("Dot").GetComponent<Image>().sprite = theDot;
        }

        //UiButton sprites연결, 각 버튼당 4Frames
        UiSpriteUtil.SetupButtonS(theCanvas.Find("QuitButton"), theButton, 0);                      //종료버튼
        UiSpriteUtil.SetupButtonS(theCanvas.Find("HelpButton"), theButton, 4);                      //도움말버튼
        UiSpriteUtil.SetupButtonS(theCanvas.Find("StartButton"), theButton, 8);                     //재시작버튼
        UiSpriteUtil.SetupButtonS(theCanvas.Find("FlagButton"), theButton, 12);                     //최초 게임시작버튼
        UiSpriteUtil.SetupButtonS(theCanvas.Find("AudioButton"), theButton, 20);                     //Setting...버튼
        UiSpriteUtil.SetupButtonS(theCanvas.Find("WinSizeButton"), theButton, 24);                     //Setting...버튼

        //version text
        theCanvas.Find("VersionText").GetComponent<Text>().text = Application.version;

        // Destroys only this component; the sprites and text it assigned stay on the other
        // objects.
        Destroy(this);
    }
}
