/*
 * Builds a 20 by 20 grid of cells, generates a random maze on each start, and plays a run from
 * cell 380 (x 0, y 19) to cell 19 (x 19, y 0). The cell index is y * 20 + x, and directions 0 to 3
 * move the index by +20, +1, -20, -1. The runner calls RunnerMove before each step and RunnerStop
 * after it. Reaching the goal, or WhiteFlag, hands control back through the goal delegate.
 */
using System;
using System.Collections;

using UnityEngine;

public class MazeManager : MonoBehaviour
{
    [SerializeField]
    private UiButtonSwitcher itsFlagButton;

    [SerializeField]
    private GoalMarkAction itsGoalMark;

    /// <summary>
    /// Cell 0 is the prefab object itself; the other cells are copies of it.
    /// </summary>
    MazeCellController[] itsMazeCell = new MazeCellController[400];

    MazeRunnerController itsMazeRunner;

    GameTimer itsTimer;

    enum enumMazePhase { INIT, READY, RUN, GOAL }
    enumMazePhase itsPhase;

    /// <summary>
    /// Index of the cell the runner occupies or is moving into; RunnerMove updates it as soon as a
    /// step begins.
    /// </summary>
    int itsCurrentCell;
    int itsStepCount;
    int itsRevisitCount;

    Action itsGoalSignal;

    void Start()
    {
        Transform theMazeCells = transform.Find("MazeCells");
        Transform theRunner = theMazeCells.Find("MazeRunner");
        GameObject thePrefab = theMazeCells.Find("MazeCell").gameObject;
        GameObject theObject;
        Vector3 thePosition = Vector3.zero;

        // The cell sprites must be handed over before any SetupCell call reads them.
        MazeCellController.Setup(GameSpriteProvider.GetCell());

        thePrefab.name = "MazeCell_0000";
        itsMazeCell[0] = thePrefab.GetComponent<MazeCellController>();
        itsMazeCell[0].SetupCell();

        for (int i = 1; i < 400; i++)
        {
            int thePosX = i % 20;
            int thePosY = i / 20;
            thePosition.x = thePosX;
            thePosition.y = thePosY;
            theObject = Instantiate(thePrefab, theMazeCells);
            theObject.transform.localPosition = thePosition;
            // Names encode x * 100 + y in four digits, so i = 43 is x 3, y 2 and is named
            // MazeCell_0302.
            theObject.name = "MazeCell_" + (thePosX * 100 + thePosY).ToString("D4");
            itsMazeCell[i] = theObject.GetComponent<MazeCellController>();
            itsMazeCell[i].SetupCell();
        }

        theRunner.GetComponent<SpriteRenderer>().sprite = GameSpriteProvider.GetRunner();
        itsMazeRunner = theRunner.GetComponent<MazeRunnerController>();
        itsMazeRunner.SetDelegate(RunnerMove, RunnerStop);
        itsTimer = GetComponent<GameTimer>();
        itsPhase = enumMazePhase.READY;
    }

    public void StartMaze()
    {
        if (itsPhase == enumMazePhase.GOAL || itsPhase == enumMazePhase.READY)
        {
            itsPhase = enumMazePhase.RUN;
            StartCoroutine("StartMazeSequence");
        }
    }

    IEnumerator StartMazeSequence()
    {
        itsStepCount = 0;
        itsRevisitCount = 0;
        itsTimer.TimerReset();

        itsMazeRunner.ReplaceRunner();
        itsFlagButton.SetInteractable(false);
        foreach (MazeCellController c in itsMazeCell)
        {
            c.ResetCell();
        }
        MakeMaze();
        yield return new WaitForSeconds(0.9f);
        foreach (MazeCellController c in itsMazeCell)
        {
            c.FixCell();
        }
        yield return new WaitForSeconds(0.1f);

        // Marking the start cell as passed keeps a return to it from being missed as a revisit.
        itsCurrentCell = 380;
        itsMazeCell[itsCurrentCell].SetPass();
        itsMazeRunner.PlaceRunner(0, 19);
        SetVisible(itsCurrentCell, itsCurrentCell);

        itsTimer.TimerStart();
        itsGoalMark.SetActive(true);
        yield return new WaitForSeconds(0.5f);

        itsFlagButton.SetInteractable(true);
    }

    void MakeMaze()
    {
        // Returns the index one step in direction theLink, or -1 if that step leaves the grid, so
        // rows never wrap.
        int NeighbourCell(int theCell, int theLink)
        {
            int theValue = -1;
            int thePosX = theCell % 20;
            int thePosY = theCell / 20;

            switch (theLink)
            {
                case 0: { if (thePosY < 19) { theValue = theCell + 20; } break; }
                case 1: { if (thePosX < 19) { theValue = theCell + 1; } break; }
                case 2: { if (0 < thePosY) { theValue = theCell - 20; } break; }
                case 3: { if (0 < thePosX) { theValue = theCell - 1; } break; }
            }
            return theValue;
        }

        // Cell states: 0 means not yet in the maze, 1 means in the maze with at least one state-0
        // neighbour, and 2 means in the maze with none left.
        int[] theCellTable = new int[400];

        // Moves the neighbour of theCell to state 2 once it is in state 1 and has no state-0
        // neighbour left, so the state-1 list holds only cells that can still grow.
        void TestOpenCell(int theCell, int theLink) 
        {
            int theNeighbour = NeighbourCell(theCell, theLink);
            if ((0 <= theNeighbour) && (theCellTable[theNeighbour] == 1))
            {
                int theNeighbour2;
                bool theFlag = true;
                for (int i = 0; i < 4; i++)
                {
                    theNeighbour2 = NeighbourCell(theNeighbour, i);

                    if ((0 <= theNeighbour2) && (theCellTable[theNeighbour2] == 0))
                    {
                        theFlag = false;
                    }
                }
                if (theFlag)
                {
                    theCellTable[theNeighbour] = 2;
                }
            }

        } 

        int[] theCellSelect = new int[400];
        int theCurrentCell;
        int theSelectCount;
        bool[] theLinkFlag;
        int[] theLinkSelect = new int[4];
        int theLinkCount;
        int theNeighbourCell;
        int theNextLink;

        for (int i = 0; i < 400; i++) { theCellTable[i] = 0; }

        theCellTable[380] = 1;
        theCurrentCell = 380;
        itsMazeCell[theCurrentCell].CellOpen(-1);

        // Each of the 399 passes joins one new cell by one link, so all 400 cells form a tree with
        // exactly one path between any two of them.
        for (int theCount = 1; theCount < 400; theCount++)
        {
            theSelectCount = 0;
            for (int i = 0; i < 400; i++)
            {
                if (theCellTable[i] == 1)
                {
                    theCellSelect[theSelectCount] = i;
                    theSelectCount++;
                }
            }
            if (theSelectCount == 1)
            {
                theCurrentCell = theCellSelect[0];
            }
            else
            {
                theCurrentCell = theCellSelect[UnityEngine.Random.Range(0, theSelectCount)];
            }

            theLinkFlag = itsMazeCell[theCurrentCell].RefLink();

            theLinkSelect[0] = -1;
            theLinkSelect[1] = -1;
            theLinkSelect[2] = -1;
            theLinkSelect[3] = -1;
            theLinkCount = 0;

            // Collects the directions to state-0 neighbours; a state-1 cell has at least one, so
            // theLinkCount is never zero.
            for (int i = 0; i < 4; i++)
            {
                if (!theLinkFlag[i])
                {
                    theNeighbourCell = NeighbourCell(theCurrentCell, i);
                    if ((0 <= theNeighbourCell) && (theCellTable[theNeighbourCell] == 0))
                    {
                        theLinkSelect[theLinkCount] = i;
                        theLinkCount++;
                    }
                }
            }
            if (theLinkCount == 1)
            {
                theNextLink = theLinkSelect[0];
            }
            else
            {
                theNextLink = theLinkSelect[UnityEngine.Random.Range(0, theLinkCount)];
            }
            theNeighbourCell = NeighbourCell(theCurrentCell, theNextLink);
            itsMazeCell[theCurrentCell].CellStep(theNextLink);
            // The new cell's back link points the opposite way, so stepping with link 1 (+x) opens
            // the neighbour with link 3.
            itsMazeCell[theNeighbourCell].CellOpen( (theNextLink + 2) % 4);

            theCellTable[theNeighbourCell] = 1;

            // Only cells next to the two changed cells can lose their last state-0 neighbour, so
            // only those cells are rechecked.
            for (int i = 0; i < 4; i++)
            {
                TestOpenCell(theCurrentCell, i);
                TestOpenCell(theNeighbourCell, i);
            }
        }
    }

    /// <summary>
    /// Called by the runner before a step. It refuses the step when the cell has no link that way;
    /// otherwise it moves itsCurrentCell to the neighbour at once and reveals sight lines from both
    /// cells while the runner is between them.
    /// </summary>
    bool RunnerMove(int thePosX, int thePosY, int theDirection)
    {
        bool theFlag = itsMazeCell[PosToIndex(thePosX, thePosY)].TestLink(theDirection);
        if (theFlag)
        {
            int theOldCell = itsCurrentCell;
            switch (theDirection)
            {
                case 0: { itsCurrentCell = (thePosY * 20) + thePosX + 20; break; }
                case 1: { itsCurrentCell = (thePosY * 20) + thePosX +  1; break; }
                case 2: { itsCurrentCell = (thePosY * 20) + thePosX - 20; break; }
                case 3: { itsCurrentCell = (thePosY * 20) + thePosX -  1; break; }
                    
            }
            SetVisible(itsCurrentCell, theOldCell);
        }
        return theFlag;
    }

    /// <summary>
    /// Called after a step finishes. It reveals sight lines from the arrival cell alone, counts the
    /// step, counts a revisit if the cell was passed before, and ends the run at cell 19 during
    /// RUN.
    /// </summary>
    void RunnerStop()
    {
        SetVisible(itsCurrentCell, itsCurrentCell);

        itsStepCount += 1;

        if (itsMazeCell[itsCurrentCell].SetPass()) { itsRevisitCount += 1; } 

        if ((itsCurrentCell == 19) && (itsPhase == enumMazePhase.RUN))
        {
            itsPhase = enumMazePhase.GOAL;
            itsTimer.TimerStop();
            itsGoalMark.SetActive(false);
            StartCoroutine("GoalSequence");
        }
    }

    IEnumerator GoalSequence()
    {
        yield return new WaitForSeconds(0.2f);
        AudioClipPlayer.PlayGoal();
        itsGoalSignal();
    }

    /// <summary>
    /// Hides every cell except the current and old ones, then casts a sight line along each linked
    /// direction from both. A line reveals at most seven cells down a straight corridor (depth 6 to
    /// 0); it stops at a cell that is already visible, or after a cell with no onward link.
    /// </summary>
    void SetVisible(int theCurrentCell, int theOldCell)
    {
        int[] theNeighbourOffset = { 20, 1, -20, -1 };

        void SetVisibleSub(int theCell, int theDirection, int theDepth)
        {
            if (itsMazeCell[theCell].TestVisible(theDirection))
            {
                if (0 < theDepth) 
                {
                    SetVisibleSub(theCell + theNeighbourOffset[theDirection], theDirection, theDepth - 1);
                }
            }
        }
        
        for (int i = 0; i < 400; i++)
        {
            itsMazeCell[i].SetVisible((i == theCurrentCell) || (i == theOldCell));
        }

        for (int i = 0; i < 4; i++)
        {
            if (itsMazeCell[theCurrentCell].TestLink(i))
            {
                SetVisibleSub(theCurrentCell + theNeighbourOffset[i], i, 6);
            }
            if (itsMazeCell[theOldCell].TestLink(i))
            {
                SetVisibleSub(theOldCell + theNeighbourOffset[i], i, 6);
            }
        }
    }

    /// <summary>
    /// Gives up the run. In RUN it aborts the timer and signals the goal delegate; in any phase it
    /// shows every cell's guide, which reveals the whole maze.
    /// </summary>
    public void WhiteFlag()
    {
        itsFlagButton.SetInteractable(false);
        if (itsPhase == enumMazePhase.RUN)
        {
            itsPhase = enumMazePhase.GOAL;
            itsTimer.TimerAbort();
            itsGoalMark.SetActive(false);
            AudioClipPlayer.PlayFlag();
            itsFlagButton.SetInteractable(false);
            itsGoalSignal();
        }
        foreach (MazeCellController c in itsMazeCell)
        {
            c.ShowGuide(true);
        }
    }

    int PosToIndex(int thePosX, int thePosY) { return ((thePosY * 20) + thePosX); }

    public void SetDelegate(Action theGoalSignal)
    {
        itsGoalSignal = theGoalSignal;
    }
}
