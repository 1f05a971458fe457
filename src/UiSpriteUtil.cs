/*
 * Assigns sprites from an array to UI controls, following fixed sprite orders and child names.
 */
using UnityEngine;
using UnityEngine.UI;


public static class UiSpriteUtil
{
    //sprite swap 버튼 설정, 각 버튼당 4Frames (기본, highlighted, pressed, disabled)
    public static void SetupButtonS(Transform theButton, Sprite[] theSprites, int theOffset)
    {
        SpriteState theState = new SpriteState();
        // Button frames come in groups of four starting at theOffset. For example, offset 8 uses 8
        // for normal, 9 for highlighted, 10 for pressed and 11 for disabled.
        theState.highlightedSprite = theSprites[theOffset + 1];
        theState.pressedSprite = theSprites[theOffset + 2];
        theState.disabledSprite = theSprites[theOffset + 3];

        theButton.GetComponent<Image>().sprite = theSprites[theOffset];
        theButton.GetComponent<Button>().spriteState = theState;
    }

    //slider 설정 (배경, fill, handle)
    public static void SetupSliderT(Transform theSlider, Sprite[] theSprites)
    {
        // The child names must match exactly. Otherwise Find returns null and the GetComponent
        // call throws.
        theSlider.Find("Background").GetComponent<Image>().sprite = theSprites[0];
        theSlider.Find("Fill Area").Find("Fill").GetComponent<Image>().sprite = theSprites[1];
        theSlider.Find("Handle Slide Area").Find("Handle").GetComponent<Image>().sprite = theSprites[2];
    }

    //하위의 모든 toggle 설정 (박스, 체크표시)
    public static void SetupTogglesT(Transform theParent, Sprite[] theSprites)
    {
        // This includes toggles under inactive objects. Each targetGraphic and graphic must be an
        // Image, or the cast throws.
        foreach (Toggle theToggle in theParent.gameObject.GetComponentsInChildren<Toggle>(true))
        {
            ((Image)theToggle.targetGraphic).sprite = theSprites[0];
            ((Image)theToggle.graphic).sprite = theSprites[1];
        }
    }
}
