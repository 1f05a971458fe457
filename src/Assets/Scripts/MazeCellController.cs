/*
 * Holds one maze cell's four links (0 = +y, 1 = +x, 2 = -y, 3 = -x), its visibility, and whether
 * the runner has passed it. MazeManager sets the links while it generates the maze and calls
 * FixCell afterwards; during play it uses the visibility and pass calls.
 */
using UnityEngine;

public class MazeCellController : MonoBehaviour
{
    SpriteRenderer itsCellRenderer;
    SpriteRenderer itsGuideRenderer;

    bool[] itsLinkFlag = new bool[4];

    bool itsVisibleFlag;
    bool itsOpenFlag;
    bool itsPassFlag;

    static Sprite[] itsSprite;

    public void SetupCell()
    {
        itsCellRenderer = GetComponent<SpriteRenderer>();
        itsCellRenderer.sprite = itsSprite[0];
        // Requires a child named MazeGuide and the shared sprites supplied by Setup.
        itsGuideRenderer = transform.Find("MazeGuide").GetComponent<SpriteRenderer>();
        itsGuideRenderer.sprite = itsSprite[0];

        ResetCell();
    }

    public void ResetCell()
    {
        itsLinkFlag[0] = false;
        itsLinkFlag[1] = false;
        itsLinkFlag[2] = false;
        itsLinkFlag[3] = false;

        itsOpenFlag = false;
        itsPassFlag = false;
        itsVisibleFlag = false;

        itsCellRenderer.color = Color.black;
        itsGuideRenderer.enabled = false;
    }

    public void FixCell()
    {
        int i = 0;
        // The links form a four-bit mask, so links 0 and 3 give 1 + 8 = 9 and select sprite 9.
        if (itsLinkFlag[0]) { i += 1; }
        if (itsLinkFlag[1]) { i += 2; }
        if (itsLinkFlag[2]) { i += 4; }
        if (itsLinkFlag[3]) { i += 8; }
        itsGuideRenderer.sprite = itsSprite[i];
    }

    public void CellOpen(int theLink)
    {
        if (!itsOpenFlag)
        {
            // A negative link opens the cell without any link, as for the start cell; a second
            // open on the same cell only logs a message.
            if (0 <= theLink) { itsLinkFlag[theLink] = true; }
            itsOpenFlag = true;
        }
        else
        {
            print("Duplicate open");
        }
    }

    public void CellStep(int theLink)
    {
        itsLinkFlag[theLink] = true;
    }

    public void ShowGuide(bool theValue)
    {
        itsGuideRenderer.enabled = theValue;
    }

    public bool[] RefLink() { return itsLinkFlag; }

    public bool TestLink( int theDirection )
    {
        return itsLinkFlag[theDirection];
    }

    public void SetVisible( bool theValue )
    {
        itsVisibleFlag = theValue;
        itsCellRenderer.color = itsVisibleFlag ? Color.white : Color.black;
    }

    public bool TestVisible( int theDirection ) 
    {
        // Returns false for a cell that is already visible, so a sight line stops there; otherwise
        // it reveals the cell and reports whether the line continues in that direction.
        if (itsVisibleFlag) { return false; }

        itsVisibleFlag = true;
        itsCellRenderer.color = itsVisibleFlag ? Color.white : Color.black;

        return itsLinkFlag[theDirection];
    }

    public bool SetPass()
    {
        // Returns the previous pass flag, so true means the cell had already been visited.
        bool theValue = itsPassFlag;
        itsPassFlag = true;
        return theValue;
    }

    public void ResetPass() { itsPassFlag = false; }

    public static void Setup(Sprite[] theSprite) { itsSprite = theSprite; }
}
