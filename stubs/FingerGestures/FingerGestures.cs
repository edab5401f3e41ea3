// Stand-in for the FingerGestures library (a small working replacement): swipes from the pointer, picked through a screen raycaster.
using System;
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up, Down }
}

public class SwipeGesture
{
    public FingerGestures.SwipeDirection Direction;
    /// <summary>The object under the pointer at the press.</summary>
    public GameObject StartSelection;
}

/// <summary>Press, move past MinDistance pixels, release: a swipe along the dominant axis.</summary>
public class SwipeRecognizer : MonoBehaviour
{
    public float MinDistance = 50f;
    public ScreenRaycaster Raycaster;
    public event Action<SwipeGesture> OnGesture;

    bool pressed;
    Vector2 startPos;
    GameObject startSelection;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressed = true;
            startPos = Input.mousePosition;
            startSelection = null;
            if (!Raycaster) Raycaster = GetComponent<ScreenRaycaster>();
            if (Raycaster) Raycaster.Raycast(startPos, out startSelection);
        }
        else if (pressed && Input.GetMouseButtonUp(0))
        {
            pressed = false;
            Vector2 move = (Vector2)Input.mousePosition - startPos;
            if (move.magnitude < MinDistance || OnGesture == null) return;
            SwipeGesture gesture = new SwipeGesture { StartSelection = startSelection };
            if (Mathf.Abs(move.x) >= Mathf.Abs(move.y))
                gesture.Direction = move.x > 0 ? FingerGestures.SwipeDirection.Right : FingerGestures.SwipeDirection.Left;
            else
                gesture.Direction = move.y > 0 ? FingerGestures.SwipeDirection.Up : FingerGestures.SwipeDirection.Down;
            OnGesture(gesture);
        }
    }
}

/// <summary>Finds the collider box under a screen point, seen through one of Cameras; the nearest one wins.</summary>
public class ScreenRaycaster : MonoBehaviour
{
    public Camera[] Cameras;
    public int IgnoreLayerMask;

    public bool Raycast(Vector2 screenPos, out GameObject hit)
    {
        hit = null;
        float nearest = float.MaxValue;
        if (Cameras == null) return false;
        foreach (Camera cam in Cameras)
        {
            if (!cam) continue;
            foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (IgnoreLayerMask & (1 << c.gameObject.layer)) != 0) continue;
                Vector3 centre = c.transform.TransformPoint(c.center);
                Vector3 half = Vector3.Scale(c.size, c.transform.lossyScale) * 0.5f;
                Vector3 a = cam.WorldToScreenPoint(centre - half);
                Vector3 b = cam.WorldToScreenPoint(centre + half);
                if (screenPos.x < Mathf.Min(a.x, b.x) || screenPos.x > Mathf.Max(a.x, b.x)) continue;
                if (screenPos.y < Mathf.Min(a.y, b.y) || screenPos.y > Mathf.Max(a.y, b.y)) continue;
                float depth = Mathf.Min(a.z, b.z);
                if (depth < nearest)
                {
                    nearest = depth;
                    hit = c.gameObject;
                }
            }
        }
        return hit != null;
    }
}
