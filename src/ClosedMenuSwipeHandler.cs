/*
 * Opens the navigation menu on a right swipe that starts on this object while input is allowed,
 * with the swipe raycaster limited to this object's layer and its camera.
 */
using UnityEngine;

public class ClosedMenuSwipeHandler : MonoBehaviour
{
    public SwipeRecognizer swipeRecognizer;
    public ScreenRaycaster raycaster;

    void Awake()
    {
        if (!swipeRecognizer) swipeRecognizer = GetComponent<SwipeRecognizer>();
        swipeRecognizer.OnGesture += HandleOnSwipe;

        if (!raycaster) raycaster = GetComponent<ScreenRaycaster>();
        var layer = gameObject.layer;
        raycaster.Cameras = new Camera[] { NGUITools.FindCameraForLayer(layer) };
        // Ignoring every layer except the object's own means swipe selections come only from that
        // layer; for layer 8 only bit 8 is left clear in the mask.
        raycaster.IgnoreLayerMask = ~(1 << layer);
    }

    void HandleOnSwipe(SwipeGesture gesture)
    {
        if (!InputController.IsAllowed()) return;
        if (gesture.StartSelection != gameObject) return;
        if (gesture.Direction != FingerGestures.SwipeDirection.Right) return;

        NavigationController.ShowMenu();
    }
}
