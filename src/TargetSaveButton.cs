/*
 * Saves the current target image into an album folder under picture storage and registers it with
 * the gallery, keeping the button disabled while the file is copied.
 */
using ApplicationAnalytics;
using System.Collections;
using System.IO;
using UnityEngine;

public class TargetSaveButton : MonoBehaviour
{
    private UIButton button;
    private string androidSuccess = "Target saved to Gallery!";
    private string alreadySaved = "Target Image already saved. Do you want to save again?";

    private string iOSSuccess = "Target saved to Photos!";
    private string failSettings = "Please go to iOS Setting > Privacy > Photos to allow this target to be saved";
    private string failSave = "Could not save Image";
    private string failAlbum = "Could not create Album in Photos";

    private void Awake()
    {
        button = GetComponent<UIButton>();
    }

    private void OnClick()
    {
        ApplicationManager.analyticsWrapper.LogButtonPressed("Save", "menu_button_pressed");
        Fabric.Run(SaveTargetImage());
    }

    private IEnumerator SaveTargetImage()
    {
        button.isEnabled = false;

        // Example: album "Targets" and filename "hand" give the picture storage path plus
        // "Targets/hand.png".
        string filename = Path.Combine(AndroidShare.GetPictureStoragePath(), TargetBroker.instance.galleryAlbum + "/" + TargetBroker.instance.filename + ".png");

        // Load target image
        WWW www = new WWW(Path.Combine(Application.streamingAssetsPath, TargetBroker.instance.sourcePath));
        yield return www;

        byte[] bytes = www.bytes;

        yield return new FabricRunInBackground();

        // The album folder may not exist yet, and File.WriteAllBytes does not create missing
        // directories.
        Directory.CreateDirectory(Path.GetDirectoryName(filename));
        File.WriteAllBytes(filename, bytes);

        yield return new FabricRunInForeground();

        // The success toast is shown through AddGalleryFile's callback, not directly here.
        AndroidShare.AddGalleryFile(filename, delegate() {
            Toast.Show(androidSuccess);
        });

        button.isEnabled = true;

        yield break;
    }

    /// <summary>
    /// Shows the given message text as a toast.
    /// </summary>
    public void ImageSavedCallback(string message)
    {
        Toast.Show(message);
    }
}
