/*
 * Links each toggle to the window size at the same index. Start switches on the toggle that
 * matches the current screen size before adding the listeners, so that first switch does not
 * resize anything. After that, turning a toggle on calls Screen.SetResolution only while
 * SetOperationAvail(true) holds. The same call also makes the toggles interactable.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScreenSizeSelectorTg : MonoBehaviour
{
    [SerializeField]
    private Toggle[] itsSizeToggle;
    [SerializeField]
    private Vector2[] itsSize;          //각 toggle의 창 크기

    private bool isOperationAvail = false;

    void Start()
    {
        for (int i = 0; i < itsSizeToggle.Length; i++)
        {
            int theIndex = i;
            itsSizeToggle[i].isOn = (Screen.width == (int)itsSize[i].x && Screen.height == (int)itsSize[i].y);
            itsSizeToggle[i].onValueChanged.AddListener((bool theValue) => { ChangeSize(theIndex, theValue); });
        }

        SetOperationAvail(isOperationAvail);
    }

    //동작가능 flag설정함수
    public void SetOperationAvail(bool theValue)
    {
        isOperationAvail = theValue;
        foreach (Toggle theToggle in itsSizeToggle)
        {
            theToggle.interactable = theValue;
        }
    }

    void ChangeSize(int theIndex, bool theValue)
    {
        if (theValue && isOperationAvail)
        {
            Screen.SetResolution((int)itsSize[theIndex].x, (int)itsSize[theIndex].y, false);
        }
    }
}
