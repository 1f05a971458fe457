/*
 * Cuts sixteen maze cell sprites and one runner sprite from a whitened copy of the alpha texture
 * during Awake and serves them through static getters.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour
{
    [SerializeField]
    private Texture2D itsAlphaTexture;

    static private Sprite[] itsCell = new Sprite[16];
    static private Sprite itsRunner;

    void Awake()
    {
        Texture2D theWhiteTexture = AlphaTextureUtil.MakeWhiteTexture(itsAlphaTexture);

        Vector2 thePivot = new Vector2(0.5f, 0.5f);
        // With 48 pixels per unit and 48-pixel rectangles, each sprite is one world unit wide,
        // which matches the one-unit cell spacing.
        float thePixelPerUnit = 48;
        uint theExtrudeEdges = 0;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;
        Rect theRect = new Rect(0, 0, 48, 48);


        // Cells lie on a 4 by 4 grid with a 50-pixel pitch and a 2-pixel margin, so index 9 is x =
        // 1, y = 2, at pixel (52, 102).
        for (int y = 0; y < 4; y++)
        {
            theRect.y = 2 + (y * 50);
            for (int x = 0; x < 4; x++)
            {
                theRect.x = 2 + (x * 50);
                itsCell[(y * 4) + x] = Sprite.Create
                    (
                        theWhiteTexture, theRect, thePivot, thePixelPerUnit, theExtrudeEdges, theMeshType
                    );
            }
        }

        theRect.x = 202;
        theRect.y = 2;
        itsRunner = Sprite.Create
            (
                theWhiteTexture, theRect, thePivot, thePixelPerUnit, theExtrudeEdges, theMeshType
            );
    }

    static public Sprite[] GetCell() { return itsCell; }
    static public Sprite GetRunner() { return itsRunner; }
}
