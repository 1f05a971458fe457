/*
 * Helpers that open and start scenes, read the text from Show, and explore the maze through each
 * cell's links. Direction index d is shared by the key names, the offset tables and
 * MazeCellController.TestLink, in the order Up, Right, Down, Left. Grid y grows upward, so cell
 * (0,19) is the top-left start and (19,0) is the bottom-right goal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The example's scene and commands, as a player would use them.
public static class Play
{
    public static readonly string[] itsKeys = { "Up", "Right", "Down", "Left" };
    public static readonly int[] itsOffsetX = { 0, 1, 0, -1 };
    /// <summary>
    /// Up adds 1 to y because y=19 is the top row.
    /// </summary>
    public static readonly int[] itsOffsetY = { 1, 0, -1, 0 };

    public static string NewDataPath()
    {
        // A fresh temporary folder for each scene keeps saved records and settings separate.
        return Path.Combine(Path.GetTempPath(), "maze-test-" + Guid.NewGuid().ToString("N"));
    }

    //오프닝이 끝난 장면
    public static MazeScene Opened(string theDataPath = null)
    {
        MazeScene theScene = new MazeScene(theDataPath ?? NewDataPath());
        theScene.Run(1.5f);
        return theScene;
    }

    //Enter로 새 미로를 시작하고 러너가 놓일 때까지
    public static MazeScene Started(string theDataPath = null)
    {
        MazeScene theScene = Opened(theDataPath);
        // Submit is the Enter key, which starts a new maze.
        theScene.Command("key Submit");
        theScene.Run(1.1f);
        return theScene;
    }

    //show의 줄: 0~19 미로 (y=19 위), 20 timer, 21 records, 22 clickable, 23 panel, 24 slider, 25 window, 26 sounds
    public static string[] Screen(MazeScene theScene)
    {
        return theScene.Show().Split('\n');
    }

    public static HashSet<string> Seen(MazeScene theScene, Func<string> theRead, float theSeconds)
    {
        HashSet<string> theSeen = new HashSet<string>();
        // The scene advances one frame at a time, and each distinct reading is kept. Two readings
        // show that something blinked.
        for (float t = 0; t < theSeconds; t += MazeScene.itsFrameTime)
        {
            theScene.Run(MazeScene.itsFrameTime);
            theSeen.Add(theRead());
        }
        return theSeen;
    }

    public static MazeCellController[,] Cells(MazeScene theScene)
    {
        MazeCellController[,] theCells = new MazeCellController[20, 20];
        Transform theParent = theScene["MazeCells"].transform;
        for (int i = 0; i < theParent.childCount; i++)
        {
            MazeCellController theCell = theParent.GetChild(i).GetComponent<MazeCellController>();
            if (theCell)
            {
                // Cells are indexed by their local position, so x and y must each lie in 0..19.
                // Children without a MazeCellController are skipped.
                theCells[(int)theCell.transform.localPosition.x, (int)theCell.transform.localPosition.y] = theCell;
            }
        }
        return theCells;
    }

    //(0,19)에서 열린 link를 따라 닿는 칸마다 (이전 칸, 방향)
    public static Dictionary<(int, int), (int, int, int)> Walk(MazeCellController[,] theCells)
    {
        // A breadth-first search from the start cell. The start maps to itself with direction -1,
        // which PathToGoal never reads.
        Dictionary<(int, int), (int, int, int)> theFrom = new Dictionary<(int, int), (int, int, int)> { [(0, 19)] = (0, 19, -1) };
        Queue<(int, int)> theQueue = new Queue<(int, int)>();
        theQueue.Enqueue((0, 19));
        while (0 < theQueue.Count)
        {
            (int x, int y) = theQueue.Dequeue();
            for (int d = 0; d < 4; d++)
            {
                (int, int) theNext = (x + itsOffsetX[d], y + itsOffsetY[d]);
                // TryAdd fails for a cell already reached, so each cell is queued once and keeps
                // the first link that reached it.
                if (theCells[x, y].TestLink(d) && theFrom.TryAdd(theNext, (x, y, d)))
                {
                    theQueue.Enqueue(theNext);
                }
            }
        }
        return theFrom;
    }

    public static List<int> PathToGoal(MazeScene theScene)
    {
        Dictionary<(int, int), (int, int, int)> theFrom = Walk(Cells(theScene));
        List<int> thePath = new List<int>();
        // Walks the previous-cell entries back from the goal to the start. Inserting each
        // direction at the front yields the moves in start-to-goal order.
        for ((int x, int y) theCell = (19, 0); theCell != (0, 19);)
        {
            (int x, int y, int d) = theFrom[theCell];
            thePath.Insert(0, d);
            theCell = (x, y);
        }
        return thePath;
    }
}
