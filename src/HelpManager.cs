/*
 * Shows a four-page help panel behind global fader transitions. Opening fades the screen to dark
 * grey, builds the page sprites on first use, activates the panel, fades back in and only then
 * makes the close button usable; closing disables that button, fades out, hides the panel and
 * fades in again. Page tabs call PageMove through the UiTabButton delegate, which swaps the shown
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;


public class HelpManager : MonoBehaviour
{
    public Texture2D itsAlphaTexture;
    public UiButtonSwitcher itsCloseButton;

    private readonly float itsFadeTime = 0.25f;
    private readonly Color itsFadeColor = new Color(0.3333f, 0.3333f, 0.3333f, 1f);      //[light black]

    private GameObject itsPanel;
    private Image itsContent;
    private Sprite[] itsHelpContents; 
    private int itsCurrentPage;

    void Awake()
    {
        Transform theTForm = transform.Find("HelpPanel");
        Sprite[] theTabFrame = DialogSpriteProvider.GetTabFrame();

        itsPanel = theTForm.gameObject;
        theTForm.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();
        theTForm.Find("HelpFrame").GetComponent<Image>().sprite = DialogSpriteProvider.GetUiFrame();        
        //page 버튼
        UiSpriteUtil.SetupButtonS(theTForm.Find("PageButton1"), theTabFrame, 0);             //1페이지
        UiSpriteUtil.SetupButtonS(theTForm.Find("PageButton2"), theTabFrame, 0);             //2페이지
        UiSpriteUtil.SetupButtonS(theTForm.Find("PageButton3"), theTabFrame, 0);             //3페이지
        UiSpriteUtil.SetupButtonS(theTForm.Find("PageButton4"), theTabFrame, 0);             //4페이지
        //닫기 버튼
        UiSpriteUtil.SetupButtonS(theTForm.Find("CloseButton"), UiSpriteProvider.GetButton(), 28);

        itsContent = theTForm.Find("HelpContent").GetComponent<Image>();
        // PageMove is registered before any sprites exist, so until MakeSprites runs it can only
        // remember the chosen page.
        GetComponent<UiTabButton>().SetDelegate(PageMove);
    }

    void PageMove(int thePage)
    {
        itsCurrentPage = thePage;
        if (itsHelpContents != null)
        {
            // itsHelpContents always has four entries, so thePage must be 0 to 3.
            itsContent.sprite = itsHelpContents[thePage];
        }
    }

    //Help sprite 만들기
    void MakeSprites()
    {
        Texture2D theWhiteTexture;
        Vector2 theTileCenter = new Vector2(0.5f, 0.5f);
        float thePixelUnit = 100f;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;

        Rect theRect;

        itsHelpContents = new Sprite[4];

        theWhiteTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

        //각 페이지별 그림
        for (int col = 0; col < 2; col++)
        {
            for (int row = 0; row < 2; row++)
            {
                // Pages fill a 2×2 grid of 512×470 cells, and sprite rectangles count from the
                // texture's bottom edge, so row 0 at y 554 is the upper band; page 1 (col 1, row
                // 0) sits at (512, 554) and page 2 (col 0, row 1) at (0, 84).
                int pageIndex = row * 2 + col;

                theRect = new Rect(col * 512, 554 - (row * 470), 512, 470);
                itsHelpContents[pageIndex] = Sprite.Create(theWhiteTexture, theRect, theTileCenter, thePixelUnit,
                                                            0u, theMeshType);
            }
        }
        // Shows the page picked before the sprites existed, or page 0 if none was picked.
        itsContent.sprite = itsHelpContents[itsCurrentPage];

        //제목
        Transform theTForm = transform.Find("HelpPanel");
        // Titles come from a 60-pixel strip near the bottom: the help title at x 514, and four
        // 120-wide page labels spaced 128 apart from x 4.
        theRect = new Rect(514, 2, 508, 60);
        theTForm.Find("HelpLabel").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theRect, theTileCenter, 
                                                                                thePixelUnit, 0u, theMeshType);

        theRect = new Rect(4, 2, 120, 60);
        theTForm.Find("PageLabel1").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theRect, theTileCenter,
                                                                                thePixelUnit, 0u, theMeshType);
        theRect = new Rect(132, 2, 120, 60);
        theTForm.Find("PageLabel2").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theRect, theTileCenter,
                                                                                thePixelUnit, 0u, theMeshType);
        theRect = new Rect(260, 2, 120, 60);
        theTForm.Find("PageLabel3").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theRect, theTileCenter,
                                                                                thePixelUnit, 0u, theMeshType);
        theRect = new Rect(388, 2, 120, 60);
        theTForm.Find("PageLabel4").GetComponent<Image>().sprite = Sprite.Create(theWhiteTexture, theRect, theTileCenter,
                                                                                thePixelUnit, 0u, theMeshType);
    }

    //헬프
    public void OpenHelp()
    {
        // If the fader is not in OPEN the fade is refused and OpenHelpStep1 runs at once, so the
        // panel still opens, just without the fade-out.
        GlobalFader.FadeOut(itsFadeTime, itsFadeColor, OpenHelpStep1);
    }

    void OpenHelpStep1()
    {
        if (itsHelpContents == null)
        {
            // Sprites are built once and reused on every later open.
            MakeSprites();
        }
        itsPanel.SetActive(true);
        GlobalFader.FadeIn(itsFadeTime, OpenHelpStep2);
    }

    void OpenHelpStep2()
    {
        // The close button becomes usable only after the fade-in has finished.
        itsCloseButton.SetInteractable(true);
    }

    public void CloseHelp()
    {
        // Disabled first, so the button stays unusable through both closing fades and until the
        // next open finishes.
        itsCloseButton.SetInteractable(false);
        GlobalFader.FadeOut(itsFadeTime, itsFadeColor, CloseHelpStep1);
    }

    void CloseHelpStep1()
    {
        itsPanel.SetActive(false);
        // No follow-up step is needed; when this fade completes, SendDoneSignal skips the null
        // callback.
        GlobalFader.FadeIn(itsFadeTime, null);
    }
}
