/*
 * Tests for the rules the jobs depend on: that the maze is a spanning tree, how input is gated,
 * how the high score table orders and stores scores, and how the number display formats values.
 * They use the same scene and text helpers as the job tests, and they also call HighScoreTable and
 * NumberDisplay directly.
 */
using System.Collections.Generic;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void TheMazeJoinsAll400CellsWith399Links()
    {
        MazeCellController[,] theCells = Play.Cells(Play.Started());
        int theLinks = 0;
        for (int x = 0; x < 20; x++)
        {
            for (int y = 0; y < 20; y++)
            {
                for (int d = 0; d < 4; d++)
                {
                    if (theCells[x, y].TestLink(d))
                    {
                        theLinks++;
                        // Every open link must be open from the neighbouring cell too; (d + 2) % 4
                        // is the opposite direction, so Right (1) pairs with Left (3).
                        Assert.True(theCells[x + Play.itsOffsetX[d], y + Play.itsOffsetY[d]].TestLink((d + 2) % 4));
                    }
                }
            }
        }
        // Counting both ends gives 2 × 399 links, and reaching all 400 cells from the start means
        // the maze is a tree with no loops and no cut-off part.
        Assert.Equal(2 * 399, theLinks);
        Assert.Equal(400, Play.Walk(theCells).Count);
    }

    [Fact]
    public void EnterDoesNotStartWhileVoidIsHeldOrTheHelpPanelCoversStart()
    {
        MazeScene theScene = Play.Opened();
        // Holding void suppresses Enter, so no runner '@' appears.
        theScene.Command("key void Submit");
        theScene.Run(1.2f);
        Assert.DoesNotContain("@", theScene.Show());

        theScene.Command("click HelpButton");
        theScene.Run(1f);
        // With the help panel open over Start, Enter also does not start a maze.
        theScene.Command("key Submit");
        theScene.Run(1.2f);
        Assert.DoesNotContain("@", theScene.Show());
    }

    [Fact]
    public void AClickOnAButtonThatIsNotClickableDoesNothing()
    {
        MazeScene theScene = Play.Opened();
        // The flag button is not clickable in the opening menu, so the maze stays empty and no
        // sound plays.
        theScene.Command("click FlagButton");
        string[] theScreen = Play.Screen(theScene);
        Assert.Equal(new string('.', 20), theScreen[0]);
        Assert.Equal("sounds:", theScreen[26]);
    }

    [Fact]
    public void HighScoreTableInsertsInRankOrderAndDropsTheLast()
    {
        HighScoreTable theTable = new HighScoreTable(8);
        theTable.ClearTable();
        Assert.True(theTable.TestScore(500));
        Assert.True(theTable.TestScore(700));
        // GetUpdate().Item1 is the index where the last score went: 700 went to rank 0, which
        // pushes 500 down to index 1.
        Assert.Equal((0, 500), (theTable.GetUpdate().Item1, theTable[1]));
        Assert.True(theTable.TestScore(600));
        // 600 goes in between 700 and 500, at index 1.
        Assert.Equal(1, theTable.GetUpdate().Item1);
        for (int s = 100; s < 600; s += 100)
        {
            Assert.True(theTable.TestScore(s));
        }
        Assert.Equal(new[] { 700, 600, 500, 500, 400, 300, 200, 100 }, Scores(theTable));

        // Once the table is full, a score equal to the last one (100) is rejected, while 650 goes
        // in at index 1 and pushes the last 100 out.
        Assert.False(theTable.TestScore(100));
        Assert.True(theTable.TestScore(650));
        Assert.Equal(new[] { 700, 650, 600, 500, 500, 400, 300, 200 }, Scores(theTable));
    }

    [Fact]
    public void HighScoreTableBytesAreReadBackThroughBitArreyUtil()
    {
        HighScoreTable theTable = new HighScoreTable(8);
        theTable.ClearTable();
        theTable.TestScore(100000);
        theTable.TestScore(12345);
        byte[] theData = theTable.MakeByteArrey(17);
        // Eight scores fit in the 17 bytes that were asked for.
        Assert.Equal(17, theData.Length);

        HighScoreTable theRead = new HighScoreTable(8);
        theRead.LoadByteArrey(theData, 17);
        // Slots that were never filled read back as 0.
        Assert.Equal(new[] { 100000, 12345, 0, 0, 0, 0, 0, 0 }, Scores(theRead));
    }

    [Fact]
    public void NumberDisplayBlanksLeadingZerosAndShowsDashes()
    {
        MazeScene theScene = new MazeScene(Play.NewDataPath());
        NumberDisplay theDisplay = theScene["TimerDisplay"].GetComponent<NumberDisplay>();
        string[] theShown = new string[4];
        // Values are tenths of a second: 5 is shown as 0.5, and 90000 as 9000.0, with leading
        // zeros blanked.
        theDisplay.SetValue(5);
        theShown[0] = Play.Screen(theScene)[20];
        theDisplay.SetValue(90000);
        theShown[1] = Play.Screen(theScene)[20];
        // CancelValue shows dashes and ResetValue shows a blank display.
        theDisplay.CancelValue(3);
        theShown[2] = Play.Screen(theScene)[20];
        theDisplay.ResetValue();
        theShown[3] = Play.Screen(theScene)[20];
        Assert.Equal(new[] { "timer:    0.5", "timer: 9000.0", "timer: ----.-", "timer:       " }, theShown);
    }

    /// <summary>
    /// Lists all eight ranks in order, for comparison as one array.
    /// </summary>
    static int[] Scores(HighScoreTable theTable)
    {
        List<int> theScores = new List<int>();
        for (int i = 0; i < 8; i++)
        {
            theScores.Add(theTable[i]);
        }
        return theScores.ToArray();
    }
}
