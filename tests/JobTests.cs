/*
 * Each test plays one job the way a player would, by sending MazeScene the same command strings
 * the example reads from standard input and by letting simulated time pass with Run. Results are
 * read from the text that Show returns, split into rows by Play.Screen, so every assertion names a
 * row of that text. Most tests start from Play.Opened or Play.Started, and each scene gets its own
 * data folder so saved records and settings never carry over between tests.
 */
using System.IO;
using UnityEngine.UI;
using Xunit;

// One test a job, as the player would see it.
public class JobTests
{
    [Fact]
    public void OpeningMakesTheButtonsClickableAndDispatchesClicksOnlyThen()
    {
        MazeScene theScene = new MazeScene(Play.NewDataPath());
        // The opening is still running here, so this click is ignored and nothing is listed as
        // clickable.
        theScene.Command("click HelpButton");
        Assert.Equal("clickable:", Play.Screen(theScene)[22]);

        // One and a half seconds is enough for the opening to finish, the same wait Play.Opened
        // uses.
        theScene.Run(1.5f);
        string[] theScreen = Play.Screen(theScene);
        Assert.Equal("clickable: StartButton QuitButton HelpButton AudioButton WinSizeButton", theScreen[22]);
        Assert.Equal("panel: none", theScreen[23]);
    }

    [Fact]
    public void StartMakesANewMazeWithTheRunnerAtTheTopLeft()
    {
        MazeScene theScene = Play.Opened();
        theScene.Command("click StartButton");
        // After 1.1 seconds the runner has been placed and the timer has begun, so it reads 0.x.
        theScene.Run(1.1f);

        string[] theScreen = Play.Screen(theScene);
        Assert.Equal('@', theScreen[0][0]);
        Assert.Matches(@"^timer:    0\.\d$", theScreen[20]);
        Assert.Equal("clickable: HelpButton AudioButton WinSizeButton", theScreen[22]);
        // Sampling every frame for 0.6 seconds should see the goal mark both enabled and disabled,
        // meaning it blinks.
        Assert.Equal(2, Play.Seen(theScene, () => theScene["GoalMark"].GetComponent<Image>().enabled.ToString(), 0.6f).Count);
    }

    [Fact]
    public void ArrowKeysMoveTheRunnerAlongOpenLinksOnly()
    {
        MazeScene theScene = Play.Started();
        // A cell's link indices follow the order Up, Right, Down, Left. Only link 1 (Right) or
        // link 2 (Down) can leave the top-left cell, so the test picks Right when it is open and
        // Down otherwise.
        int theOpen = Play.Cells(theScene)[0, 19].TestLink(1) ? 1 : 2;

        // With void held, the move is expected to be ignored, and Up from the top row has nowhere
        // to go, so the runner stays put.
        theScene.Command("key void " + Play.itsKeys[theOpen]);
        theScene.Command("key Up");
        Assert.Equal('@', Play.Screen(theScene)[0][0]);

        theScene.Command("key " + Play.itsKeys[theOpen]);
        string[] theScreen = Play.Screen(theScene);
        // A cell the runner has left is drawn as '#'.
        Assert.Equal('#', theScreen[0][0]);
        Assert.Equal('@', theOpen == 1 ? theScreen[0][1] : theScreen[1][0]);
    }

    [Fact]
    public void TimerCountsTenthsWithTheCountSoundEachSecond()
    {
        MazeScene theScene = Play.Started();
        // This Show call discards the sounds gathered so far, so the sounds row afterwards covers
        // only the next two seconds.
        theScene.Show();
        theScene.Run(2f);

        string[] theScreen = Play.Screen(theScene);
        Assert.Matches(@"^timer:    2\.\d$", theScreen[20]);
        Assert.Equal("sounds: count*2", theScreen[26]);
    }

    [Fact]
    public void GoalStopsTheTimerAndSavesTheTimeAmongTheRecords()
    {
        string thePath = Play.NewDataPath();
        MazeScene theScene = Play.Started(thePath);
        // Pressing the keys of the path found by Play.PathToGoal takes the runner from the
        // top-left cell to the bottom-right one.
        foreach (int theDirection in Play.PathToGoal(theScene))
        {
            theScene.Command("key " + Play.itsKeys[theDirection]);
        }
        theScene.Run(4f);

        string[] theScreen = Play.Screen(theScene);
        // The timer text keeps its padding, for example "  12.3", so it can be compared directly
        // with the records row.
        string theTime = theScreen[20].Substring("timer: ".Length);
        Assert.Equal('@', theScreen[19][19]);
        Assert.StartsWith("records: 1:" + theTime + " 2:       ", theScreen[21]);
        Assert.Contains("StartButton", theScreen[22]);
        Assert.EndsWith(" goal", theScreen[26]);
        HighScoreTable theSaved = new HighScoreTable(8);
        theSaved.LoadByteArrey(File.ReadAllBytes(Path.Combine(thePath, "Records.dat")), 17);
        // The saved score is 100000 minus the time in tenths: "  12.3" becomes 123 and is stored
        // as 99877. int.Parse accepts the leading spaces.
        Assert.Equal(100000 - int.Parse(theTime.Replace(".", "")), theSaved[0]);
    }

    [Fact]
    public void WhiteFlagGivesUpAndShowsEveryGuide()
    {
        MazeScene theScene = Play.Started();
        theScene.Run(0.5f);
        theScene.Command("click FlagButton");

        string[] theScreen = Play.Screen(theScene);
        // Once the player gives up, every cell shows a hex digit except the runner's, so no '.' or
        // '#' cell is left.
        Assert.Matches("^[0-9a-f]*@[0-9a-f]*$", string.Concat(theScreen[0..20]));
        Assert.Contains("StartButton", theScreen[22]);
        Assert.EndsWith(" flag", theScreen[26]);
        // After giving up, the timer blinks between dashes and a blank.
        Assert.True(Play.Seen(theScene, () => Play.Screen(theScene)[20], 0.6f).SetEquals(new[] { "timer: ----.-", "timer:       " }));
    }

    [Fact]
    public void SavedRecordsAreShownAtStart()
    {
        string thePath = Play.NewDataPath();
        HighScoreTable theTable = new HighScoreTable(8);
        theTable.TestScore(100000 - 456);
        // A higher score ranks first, so 100000 - 123 (12.3 seconds) comes before 100000 - 456
        // (45.6 seconds).
        theTable.TestScore(100000 - 123);
        Directory.CreateDirectory(thePath);
        File.WriteAllBytes(Path.Combine(thePath, "Records.dat"), theTable.MakeByteArrey(17));

        MazeScene theScene = new MazeScene(thePath);
        theScene.Run(0.1f);
        Assert.Equal("records: 1:  12.3 2:  45.6 3:       4:       5:       6:       7:       8:      ", Play.Screen(theScene)[21]);
    }

    [Fact]
    public void HelpOpensSwitchesPagesAndCloses()
    {
        MazeScene theScene = Play.Opened();
        theScene.Command("click HelpButton");
        theScene.Run(1f);
        Assert.Equal("panel: help, page 1", Play.Screen(theScene)[23]);

        theScene.Command("click PageButton3");
        string[] theScreen = Play.Screen(theScene);
        Assert.Equal("panel: help, page 3", theScreen[23]);
        // The page buttons offered exclude the page being shown.
        Assert.EndsWith("PageButton1 PageButton2 PageButton4 CloseButton", theScreen[22]);

        theScene.Command("click CloseButton");
        theScene.Run(1f);
        Assert.Equal("panel: none", Play.Screen(theScene)[23]);
    }

    [Fact]
    public void AudioVolumeFollowsTheSliderAndIsKeptForTheNextStart()
    {
        string thePath = Play.NewDataPath();
        MazeScene theScene = Play.Opened(thePath);
        theScene.Command("click AudioButton");
        theScene.Command("slide AudioVolumeSlider 400");
        string[] theScreen = Play.Screen(theScene);
        Assert.Equal("panel: audio volume", theScreen[23]);
        Assert.Equal("slider: 400, text 40, volume 0.053", theScreen[24]);
        Assert.Equal("sounds: test (test playing)", theScreen[26]);

        theScene.Run(1f);
        // Closing the panel ends the test sound, so the sounds row is empty.
        theScene.Command("click CloseButtonA");
        theScreen = Play.Screen(theScene);
        Assert.Equal("panel: none", theScreen[23]);
        Assert.Equal("sounds:", theScreen[26]);

        // A new scene on the same data folder reads back the saved slider value.
        theScene = new MazeScene(thePath);
        theScene.Run(0.1f);
        Assert.Equal("slider: 400, text 40, volume 0.053", Play.Screen(theScene)[24]);
    }

    [Fact]
    public void WindowSizeToggleSetsTheWindowSize()
    {
        MazeScene theScene = Play.Opened();
        Assert.Equal("window: 1280x720, on: Size1280x720", Play.Screen(theScene)[25]);
        theScene.Command("click WinSizeButton");
        theScene.Command("click Size640x360");
        string[] theScreen = Play.Screen(theScene);
        Assert.Equal("panel: window size", theScreen[23]);
        Assert.Equal("window: 640x360, on: Size640x360", theScreen[25]);

        theScene.Command("click CloseButtonW");
        Assert.Equal("panel: none", Play.Screen(theScene)[23]);
    }

    [Fact]
    public void QuitFadesOutAndEndsTheProgram()
    {
        MazeScene theScene = Play.Opened();
        theScene.Command("click QuitButton");
        // Quitting fades out first, so the scene keeps running until the fade ends within the next
        // two seconds.
        Assert.True(theScene.isRunning);
        theScene.Run(2f);
        Assert.False(theScene.isRunning);
    }
}
