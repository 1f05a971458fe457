// A stand-in for the Unity engine, which can't run here: Application, PlayerPrefs (kept in a file in
// the data folder), Screen, and the 2D colliders with Physics2D.OverlapPoint.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static string version { get { return "1.0"; } }

        // 호스트가 정하는 데이터 폴더
        public static string persistentDataPath { get; set; }

        public static void Quit()
        {
            // Only clears isRunning for the host loop to read, whereas Unity ends the application.
            EngineLoop.isRunning = false;
        }
    }

    public static class PlayerPrefs
    {
        static string FilePath() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }

        static Dictionary<string, int> Read()
        {
            Dictionary<string, int> thePrefs = new Dictionary<string, int>();
            if (File.Exists(FilePath()))
            {
                foreach (string theLine in File.ReadAllLines(FilePath()))
                {
                    string[] theParts = theLine.Split('=');
                    thePrefs[theParts[0]] = int.Parse(theParts[1]);
                }
            }
            return thePrefs;
        }

        public static int GetInt(string theKey, int theDefault)
        {
            return Read().TryGetValue(theKey, out int theValue) ? theValue : theDefault;
        }

        public static void SetInt(string theKey, int theValue)
        {
            Dictionary<string, int> thePrefs = Read();
            thePrefs[theKey] = theValue;
            List<string> theLines = new List<string>();
            foreach (KeyValuePair<string, int> thePair in thePrefs)
            {
                theLines.Add(thePair.Key + "=" + thePair.Value);
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath(), theLines);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int theWidth, int theHeight, bool theFullScreen)
        {
            // The full-screen flag is ignored.
            width = theWidth;
            height = theHeight;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public static class Physics2D
    {
        // 점을 품는 켜진 collider 중 가장 앞(z가 가장 작은) 것
        public static Collider2D OverlapPoint(Vector2 thePoint)
        {
            Collider2D theFront = null;
            // Only box colliders count, centred on the transform's position, unlike Unity, which
            // also applies the box's offset, rotation and scale.
            foreach (BoxCollider2D theBox in EngineLoop.Live<BoxCollider2D>())
            {
                Vector3 theCenter = theBox.transform.position;
                if (System.Math.Abs(thePoint.x - theCenter.x) <= theBox.size.x / 2 &&
                    System.Math.Abs(thePoint.y - theCenter.y) <= theBox.size.y / 2 &&
                    (theFront == null || theCenter.z < theFront.transform.position.z))
                {
                    theFront = theBox;
                }
            }
            return theFront;
        }
    }
}
