/*
 * Shows a value in tenths on five digit images and a dot, or shows a blank or a row of dashes, and
 * can blink. Every public call goes through Show, which stores the value and blink count and
 * redraws at once. Update then flips visibility every 0.25 s and counts one blink each time the
 * display turns back on, until the count reaches 0. SetDigitSprites must come before the first
 * draw.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberDisplay : MonoBehaviour
{
    [SerializeField]
    private Image[] itsDigitImage = new Image[5];       //소수 첫째 자리부터 위로 (9000.0까지)

    Image itsDotImage;
    Sprite[] itsDigitSprite;

    int itsValue = -1;          //-1: 공백, -2: 대시
    int itsBlinkCount;
    float itsBlinkTime;
    bool itsShowFlag;

    void Awake()
    {
        itsDotImage = transform.Find("Dot").GetComponent<Image>();
    }

    void Update()
    {
        if (0 < itsBlinkCount && itsBlinkTime < Time.time)
        {
            itsBlinkTime = Time.time + 0.25f;
            itsShowFlag = !itsShowFlag;
            if (itsShowFlag) { itsBlinkCount--; }
            Draw(itsShowFlag);
        }
    }

    //0~9: 숫자, 10: 대시
    public void SetDigitSprites(Sprite[] theSprites) { itsDigitSprite = theSprites; }

    //1/10 단위 값
    public void SetValue(int theValue) { Show(theValue, 0); }

    public void ResetValue() { Show(-1, 0); }

    public void CancelValue(int theCount) { Show(-2, theCount); }

    public void Blink(int theCount) { Show(itsValue, theCount); }

    void Show(int theValue, int theBlinkCount)
    {
        itsValue = theValue;
        itsBlinkCount = theBlinkCount;
        itsBlinkTime = 0;
        itsShowFlag = true;
        Draw(true);
    }

    void Draw(bool theShowFlag)
    {
        int theValue = itsValue;
        for (int i = 0; i < itsDigitImage.Length; i++)
        {
            itsDigitImage[i].sprite = itsDigitSprite[(itsValue < 0) ? 10 : theValue % 10];
            // Leading zeros are hidden. The two lowest digits always show, and a higher digit
            // shows only while the remaining quotient is positive. For example, 5 shows as 0.5 and
            // 1234 as 123.4. For dashes (-2) all five digits and the dot are lit.
            itsDigitImage[i].enabled = theShowFlag && (itsValue == -2 || (0 <= itsValue && (i < 2 || 0 < theValue)));
            theValue /= 10;
        }
        itsDotImage.enabled = theShowFlag && (itsValue != -1);
    }
}
