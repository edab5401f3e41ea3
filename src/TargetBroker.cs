/*
 * Holds the current target's printable texture, output file name, streaming-assets source path and
 * gallery album in a static instance that the save and email buttons read while it is enabled.
 */
using UnityEngine;

public class TargetBroker : MonoBehaviour
{
    public static TargetBroker instance;

    public Texture2D printTexture;

    public string filename;

    public string sourcePath;

    public string galleryAlbum = "Anatomy 4D";

    private void OnEnable()
    {
        instance = this;
    }

    private void OnDisable() {
        if (instance == this) {
            instance = null;
        }
    }
}
