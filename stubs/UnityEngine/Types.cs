// A stand-in for the Unity engine, which can't run here: Mathf, Random and the value types that the
// scripts use, with the members that they call.
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        /// <summary>
        /// Math.Clamp throws when min exceeds max, whereas Unity's Mathf.Clamp returns a value
        /// without throwing.
        /// </summary>
        public static float Clamp(float theValue, float theMin, float theMax) { return Math.Clamp(theValue, theMin, theMax); }
        public static int Clamp(int theValue, int theMin, int theMax) { return Math.Clamp(theValue, theMin, theMax); }
        public static float Clamp01(float theValue) { return Math.Clamp(theValue, 0f, 1f); }
        public static int RoundToInt(float theValue) { return (int)Math.Round(theValue, MidpointRounding.ToEven); }
        public static int FloorToInt(float theValue) { return (int)Math.Floor(theValue); }
        public static float Log(float theValue, float theBase) { return (float)Math.Log(theValue, theBase); }
        public static float Pow(float theValue, float thePower) { return (float)Math.Pow(theValue, thePower); }
        public static float Max(float theA, float theB) { return Math.Max(theA, theB); }
        public static float Min(float theA, float theB) { return Math.Min(theA, theB); }
    }

    public static class Random
    {
        static System.Random itsRandom = new System.Random();

        // max는 포함하지 않음
        public static int Range(int theMin, int theMax) { return theMin < theMax ? itsRandom.Next(theMin, theMax) : theMin; }
        /// <summary>
        /// Uses System.Random, so a seed gives a different sequence from Unity's for the same
        /// calls.
        /// </summary>
        public static void InitState(int theSeed) { itsRandom = new System.Random(theSeed); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float theR, float theG, float theB, float theA)
        {
            r = theR; g = theG; b = theB; a = theA;
        }

        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }

        public static Color Lerp(Color theA, Color theB, float theRate)
        {
            float t = Mathf.Clamp01(theRate);
            return new Color(theA.r + (theB.r - theA.r) * t, theA.g + (theB.g - theA.g) * t,
                             theA.b + (theB.b - theA.b) * t, theA.a + (theB.a - theA.a) * t);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte theR, byte theG, byte theB, byte theA)
        {
            r = theR; g = theG; b = theB; a = theA;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float theX, float theY)
        {
            x = theX; y = theY;
        }

        public static implicit operator Vector2(Vector3 theVector) { return new Vector2(theVector.x, theVector.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float theX, float theY, float theZ)
        {
            x = theX; y = theY; z = theZ;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public static Vector3 operator +(Vector3 theA, Vector3 theB) { return new Vector3(theA.x + theB.x, theA.y + theB.y, theA.z + theB.z); }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float theX, float theY, float theZ, float theW)
        {
            x = theX; y = theY; z = theZ; w = theW;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float theX, float theY, float theWidth, float theHeight)
        {
            x = theX; y = theY; width = theWidth; height = theHeight;
        }
    }
}
