/*
 * Shares the current target image. The button is disabled, the image is loaded from streaming
 * assets and written as a PNG to the cache storage path, the share chooser opens, and then the
 * button is enabled again.
 */
using ApplicationAnalytics;
using System.Collections;
using System.IO;
using UnityEngine;

public class TargetEmailButton : MonoBehaviour
{
    private UIButton button;

    private void Awake()
    {
        button = GetComponent<UIButton>();
    }

    private void OnClick()
    {
        ApplicationManager.analyticsWrapper.LogButtonPressed("Email", "menu_button_pressed");
        Fabric.Run(EmailTargetImage());
    }

    private IEnumerator EmailTargetImage()
    {
        button.isEnabled = false;

        // Load target image
        WWW www = new WWW(Path.Combine(Application.streamingAssetsPath, TargetBroker.instance.sourcePath));
        // On Android, streaming assets sit inside the package, so they are read through WWW rather
        // than File.
        yield return www;

        // Write to filesystem where we can share it
        string filename = Path.Combine(AndroidShare.GetCacheStoragePath(), TargetBroker.instance.filename + ".png");

        byte[] bytes = www.bytes;

        yield return new FabricRunInBackground();

        // Only the file write sits between the background and foreground yields; the share call
        // comes after the switch back.
        File.WriteAllBytes(filename, bytes);

        yield return new FabricRunInForeground();

        // Launch the intent chooser
        AndroidShare.ShareImage(filename, "Share target");

        yield return new FabricRunInForeground();

        button.isEnabled = true;
    }
}
