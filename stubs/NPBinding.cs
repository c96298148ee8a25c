// Stand-in for the native sharing plug-in: the share sheet is not opened; what it would receive,
// the message and the image's size, is printed.
using System;
using UnityEngine;

public static class NPBinding
{
    public static SharingService Sharing { get; } = new SharingService();

    public class SharingService
    {
        public void ShareImage(string message, Texture2D texture, string[] excludedOptions, Action<bool> onCompletion)
        {
            Debug.Log("Share: " + message.Replace("\n", " ") + " [image " + (texture ? texture.width + "x" + texture.height : "none") + "]");
        }
    }
}
