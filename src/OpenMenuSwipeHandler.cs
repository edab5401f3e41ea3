/*
 * Handles swipes while the menu is open: a left swipe starting on anything but a menu item hides
 * the menu, and a right swipe on a menu item acts as a click on it. The raycaster is limited to
 * this object's layer and camera.
 */
using UnityEngine;

public class OpenMenuSwipeHandler : MonoBehaviour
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
        raycaster.IgnoreLayerMask = ~(1 << layer);
    }
    
    void HandleOnSwipe(SwipeGesture gesture)
    {
        if (!InputController.IsAllowed()) return;

        GameObject go = gesture.StartSelection;
        if (!go) return;

        NavigationMenuItem menuItem = go.GetComponent<NavigationMenuItem>();

        switch (gesture.Direction)
        {
            case FingerGestures.SwipeDirection.Left:
                if (!menuItem)
                {
                    NavigationController.HideMenu();
                }
                break;
            case FingerGestures.SwipeDirection.Right:
                if (menuItem)
                {
                    // BroadcastMessage reaches every OnClick on the item and its children, so both
                    // the NavigationButton navigation and the NavigationMenuItem analytics run.
                    go.BroadcastMessage("OnClick");
                }
                break;
        }
    }
}
