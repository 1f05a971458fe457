/*
 * Builds a new same-size RGBA32 texture without mipmaps whose pixels are all white, with each
 * alpha taken as the inverse of the source pixel's red channel, then uploads it with Apply.
 */
using UnityEngine;


public class AlphaTextureUtil
{
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
    {
        Texture2D theWhiteTexture = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, 
                                                TextureFormat.RGBA32, false);

        var thePixels = theAlphaTexture.GetPixels32();
        var arraySize = thePixels.Length;
        var pixelConvert = new Color32(255, 255, 255, 255);

        for (int i = 0; i < arraySize; i++)
        {
            // Red 0 gives alpha 255; red 255 gives alpha 0.
            pixelConvert.a = (byte)(255 - thePixels[i].r);
            thePixels[i] = pixelConvert;
        }

        theWhiteTexture.SetPixels32(thePixels);
        theWhiteTexture.Apply();

        return theWhiteTexture;
    }
}
