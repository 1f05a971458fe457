/*
 * Dresses a settings panel and its two sub-panels with sprites on Awake, then shows one sub-panel
 * at a time. OpenSetting activates the panel, the chosen sub-panel, its control and its close
 * button, and CloseSetting undoes these in reverse order and resets the type to -1. The type
 * selects audio volume (0) or window size (1) and indexes both the sub-panel and close-button
 * arrays, so both arrays must keep that order.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingManager : MonoBehaviour
{
    [SerializeField]
    private AudioVolumeSettingSd itsAudioVolumeSetting;
    [SerializeField]
    private UiButtonSwitcher[] itsCloseButton = new UiButtonSwitcher[2];
    [SerializeField]
    private ScreenSizeSelectorTg itsWinSizeSelector;

    private GameObject itsPanel;
    private GameObject[] itsSubPanel = new GameObject[2];

    private int itsSettingType = -1;            //0:오디오볼륨, 1:창크기

    void Awake()
    {
        Sprite[] theAudioCloseButton;
        Sprite theUiFrame;

        Transform theMainTForm;
        Transform theAudioTForm, theWinSizeTForm;

        // UiSpriteProvider fills this array in its own Awake; if that runs after this one, the
        // entries are still null when they are assigned.
        theAudioCloseButton = UiSpriteProvider.GetButton();
        theUiFrame = DialogSpriteProvider.GetUiFrame();

        theMainTForm = transform.Find("SettingPanel");
        theAudioTForm = theMainTForm.Find("AudioSetting");
        theWinSizeTForm = theMainTForm.Find("WinSizeSetting");

        itsPanel = theMainTForm.gameObject;
        itsSubPanel[0] = theAudioTForm.gameObject;
        itsSubPanel[1] = theWinSizeTForm.gameObject;

        theMainTForm.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();

        //audio관련
        theAudioTForm.GetComponent<Image>().sprite = theUiFrame;
        theAudioTForm.Find("AudioLabel").GetComponent<Image>().sprite = DialogSpriteProvider.GetAudioLabel();
        UiSpriteUtil.SetupSliderT(theAudioTForm.Find("AudioVolumeSlider"), DialogSpriteProvider.GetSlider());
        // Both close buttons use the button sprites starting at offset 28, so they look the same.
        UiSpriteUtil.SetupButtonS(theAudioTForm.Find("CloseButtonA"), theAudioCloseButton, 28);

        //windows관련...
        theWinSizeTForm.GetComponent<Image>().sprite = theUiFrame;
        theWinSizeTForm.Find("WinSizeLabel").GetComponent<Image>().sprite = DialogSpriteProvider.GetWinSizeLabel();
        UiSpriteUtil.SetupButtonS(theWinSizeTForm.Find("CloseButtonW"), theAudioCloseButton, 28);
        UiSpriteUtil.SetupTogglesT(theWinSizeTForm, DialogSpriteProvider.GetToggle());


    }

    /// <summary>
    /// theType must be 0 or 1, because it indexes the two-entry arrays directly.
    /// </summary>
    public void OpenSetting(int theType)
    {
        itsSettingType = theType;

        itsPanel.SetActive(true);
        itsSubPanel[itsSettingType].SetActive(true);

        switch (itsSettingType)
        {
            case 0:
                itsAudioVolumeSetting.SetOperationAvail(true);
                break;

            case 1:
                itsWinSizeSelector.SetOperationAvail(true);
                break;
        }

        itsCloseButton[itsSettingType].SetInteractable(true);
    }

    public void CloseSetting()
    {
        // Needs a preceding OpenSetting, since a type of -1 cannot index the arrays.
        itsCloseButton[itsSettingType].SetInteractable(false);

        switch (itsSettingType)
        {
            case 0:
                itsAudioVolumeSetting.SetOperationAvail(false);
                break;

            case 1:
                itsWinSizeSelector.SetOperationAvail(false);
                break;
        }

        itsPanel.SetActive(false);
        itsSubPanel[itsSettingType].SetActive(false);

        itsSettingType = -1;
    }
}
