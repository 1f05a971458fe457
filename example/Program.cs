// Starts the game as the Unity player would: loads the scene and reads one command a line from
// standard input (key, click, slide, wait, show) until the input ends or the game quits.
// An optional argument seeds Random; MAZE_DATA_PATH sets the data folder (records, PlayerPrefs).
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] theArgs)
    {
        string theDataPath = Environment.GetEnvironmentVariable("MAZE_DATA_PATH");
        if (string.IsNullOrEmpty(theDataPath))
        {
            theDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".maze-game");
        }
        if (0 < theArgs.Length)
        {
            UnityEngine.Random.InitState(int.Parse(theArgs[0]));
        }

        MazeScene theScene = new MazeScene(theDataPath);
        string theLine;
        while (theScene.isRunning && (theLine = Console.ReadLine()) != null)
        {
            Console.Write(theScene.Command(theLine));
        }
        if (!theScene.isRunning)
        {
            Console.WriteLine("quit");
        }
    }
}
