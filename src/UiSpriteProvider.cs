/*
 * Cuts one base texture into UI sprites on Awake and keeps them in static fields, so other scripts
 * fetch them through static getters without a reference to this component. All sprites share a
 * centre pivot, 200 pixels per unit and a full-rect mesh. Each cut reuses one Rect whose fields
 * are changed step by step, so every sprite inherits any field not reset before it.
 */
using UnityEngine;


public class UiSpriteProvider : MonoBehaviour
{
    [SerializeField]
    private Texture2D itsBaseTexture;

    /// <summary>
    /// Twelve equal cells from the digits row, in left-to-right order.
    /// </summary>
    static private Sprite[] itsDigits = new Sprite[12];         //digits 이미지 배열
    static private Sprite itsDot;                               //소수점(dot) 이미지
    static private Sprite[] itsButton = new Sprite[32];                       //button 이미지 배열
    static private Sprite itsTitle;                             //타이틀 이미지
    static private Sprite itsGoalMark;                          //골표시 이미지
    static private Sprite itsTimerLabel;                        //타이머 창 표시 이미지
    static private Sprite itsRecordLabel;                       //리코드 창 표시 이미지


    void Awake()
    {
        Vector2 theTileCenter = new Vector2(0.5f, 0.5f);
        float thePixelUnit = 200f;      //sprites 크기를 제어하는 값. 값이 커질수록 이미지 크기가 작아짐.
        uint theExtrude = 0;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;

        Rect theRect = new Rect(0f, 0f, 32f, 32f);
        theRect.y = 258;
        theRect.width = 40;
        theRect.height = 60;    //digits 높이

        for (int i = 0; i < 12; i++)
        {
            // Cells start 42 px apart: i = 11 starts at x 463 and ends at 503, leaving 504 free
            // for the dot.
            theRect.x = (1 + i * 42f);
            itsDigits[i] = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, theMeshType);
        }

        theRect.x = 504;                //itsBaseTexture 폭 (512px) - dot 폭 (8px)
        theRect.width = 8;              //dot 폭
        itsDot = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, theMeshType);

        theRect.width = 60;             //block 폭/높이
        theRect.height = 60;

        // Eight columns by four rows of 60 px cells on a 64 px grid; index sx*4+sy keeps each
        // column's four cells together, with sy 0 at y 194 and sy 3 at y 2, since rect y counts up
        // from the texture's bottom.
        for (int sx = 0; sx < 8; sx++)
        {
            theRect.x = (2 + sx * 64);
            for (int sy = 0; sy < 4; sy++)
            {
                theRect.y = (194 - sy * 64);
                itsButton[sx * 4 + sy] = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, 
                                                        theMeshType);
            }
        }
        theRect.x = 0;                  //출력 기점 설정 (제목)
        theRect.y = 384;                //itsBaseTexture 높이(512px) - 텍스트 아래쪽 높이(128px)
        theRect.width = 512;            //제목(GameTitle)규격
        theRect.height = 128;
        itsTitle = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, theMeshType);

        theRect.x = 0;                  //출력 기점 설정 (TimerLabel)
        theRect.y = 320;
        theRect.width = 128;
        theRect.height = 40;
        itsTimerLabel = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, theMeshType);

        theRect.x = 128;                  //출력 기점 설정 (RecordLabel)
        // Reuses y 320 and the 128x40 size set for the timer label.
        itsRecordLabel = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, theMeshType);

        theRect.x = 256;                //출력기점 설정 (GoalMark)
        theRect.width = 64;             //규격
        // Keeps the 40 px height from the labels.
        itsGoalMark = Sprite.Create(itsBaseTexture, theRect, theTileCenter, thePixelUnit, theExtrude, theMeshType);

    }

    /// <summary>
    /// Returns the static array itself, so callers share it and see null entries before Awake has
    /// run.
    /// </summary>
    static public Sprite[] GetDigits()
    {
        return itsDigits;
    }

    static public Sprite GetDot()
    {
        return itsDot;
    }

    static public Sprite[] GetButton()
    {
        return itsButton;
    }

    static public Sprite GetTitle()
    {
        return itsTitle;
    }

    static public Sprite GetGoalMark()
    {
        return itsGoalMark;
    }

    static public Sprite GetTimerLabel()
    {
        return itsTimerLabel;
    }

    static public Sprite GetRecordLabel()
    {
        return itsRecordLabel;
    }
}
