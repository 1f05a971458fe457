// A stand-in for the Unity engine, which can't run here: textures, sprites and audio. There is no
// renderer and no sound device: a sprite only keeps its texture and rect, and an AudioSource plays
// nothing but keeps the names of the clips that it was asked to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { RGBA32 }

    public enum SpriteMeshType { FullRect, Tight }

    public class Texture2D : Object
    {
        private Color32[] itsPixels;

        public int width { get; }
        public int height { get; }

        public Texture2D(int theWidth, int theHeight)
        {
            width = theWidth;
            height = theHeight;
            itsPixels = new Color32[theWidth * theHeight];
        }

        public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool theMipChain) : this(theWidth, theHeight)
        {
        }

        public Color32[] GetPixels32() { return (Color32[])itsPixels.Clone(); }
        public void SetPixels32(Color32[] thePixels) { itsPixels = (Color32[])thePixels.Clone(); }
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit,
                                    uint theExtrude, SpriteMeshType theMeshType)
        {
            return new Sprite { texture = theTexture, rect = theRect };
        }

        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit,
                                    uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder)
        {
            return Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioClip : Object
    {
        public AudioClip(string theName)
        {
            name = theName;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        // 재생 요청된 클립 이름 (호스트가 읽고 비움)
        public List<string> played { get; } = new List<string>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip theClip, float theVolume)
        {
            played.Add(theClip.name);
        }
    }
}
