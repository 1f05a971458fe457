/*
 * Cuts the dialog and UI sprites out of one texture atlas at fixed pixel rectangles during Awake
 * and hands them out through static getters, so every caller shares the same Sprite objects. Until
 * this component's Awake has run, the getters return null or arrays with null entries.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour
{
    [SerializeField]
    private Texture2D itsBaseTexture;

    static private Sprite itsWinSizeLabel;
    static private Sprite itsAudioLabel;
    static private Sprite[] itsToggle = new Sprite[2];
    static private Sprite[] itsSlider = new Sprite[3];

    static private Sprite[] itsTabFrame = new Sprite[5];

    static private Sprite itsUiFrame;
    static private Sprite itsPlane;

    void Awake()
    {

        Vector2 thePivot = new Vector2(0.5f, 0.5f);
        // At 200 pixels per unit a 28-pixel frame is 0.14 world units wide; pivots are centred,
        // and FullRect meshes keep the whole rectangle.
        float thePixelsPerUnit = 200f;
        uint theExtrudeEdges = 0;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;

        itsWinSizeLabel = Sprite.Create
            (
                itsBaseTexture, new Rect(2, 98, 220, 28), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType
            );

        itsAudioLabel = Sprite.Create
            (
                itsBaseTexture, new Rect(2, 66, 60, 28), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType
            );

        itsToggle[0] = Sprite.Create
            (
                itsBaseTexture, new Rect(180, 44, 32, 32), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType
            );

        itsToggle[1] = Sprite.Create
            (
                itsBaseTexture, new Rect(228, 52, 16, 16), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType
            );

        // A 12-pixel border on every side lets the frame and slider sprites be nine-sliced, so
        // only their centre stretches.
        Vector4 theBorder = new Vector4(12, 12, 12, 12);

        itsSlider[0] = Sprite.Create
            (
                itsBaseTexture, new Rect(178, 2, 36, 36), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType, theBorder
            );
        // The second slider slot reuses the first sprite instead of cutting a new one, so both
        // slots refer to one object.
        itsSlider[1] = itsSlider[0];
        itsSlider[2] = Sprite.Create
            (
                itsBaseTexture, new Rect(220, 4, 32, 32), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType
            );

        Rect theTabFrameRect;
        // Five 28 by 28 tab frames lie in one row on a 32-pixel pitch, so i = 0 starts at x = 2
        // and i = 4 at x = 130.
        for (int i = 0; i < 5; i++)
        {
            theTabFrameRect = new Rect(2 + (i * 32), 2, 28, 28);
            itsTabFrame[i] = Sprite.Create
            (
                itsBaseTexture, theTabFrameRect, thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType, theBorder
            );
        }

        itsUiFrame = Sprite.Create
            (
                itsBaseTexture, new Rect(226, 98, 28, 28), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType, theBorder
            );

        itsPlane = Sprite.Create
            (
                itsBaseTexture, new Rect(2, 34, 28, 28), thePivot, thePixelsPerUnit, theExtrudeEdges, theMeshType, theBorder
            );
    }

    static public Sprite GetWinSizeLabel() { return itsWinSizeLabel; }
    static public Sprite GetAudioLabel() { return itsAudioLabel; }
    static public Sprite[] GetToggle() { return itsToggle; }
    static public Sprite[] GetSlider() { return itsSlider; }
    static public Sprite[] GetTabFrame() { return itsTabFrame; }

    static public Sprite GetUiFrame() { return itsUiFrame; }
    static public Sprite GetPlane() { return itsPlane; }
}
