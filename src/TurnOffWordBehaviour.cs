using UnityEngine;

/// <summary>
/// Simple component to hide word objects at run time while still allowing the
/// application to interact with the objects at design time.
/// </summary>
public class TurnOffWordBehaviour : MonoBehaviour
{
    #region UNITY_MONOBEHAVIOUR_METHODS

    /// <summary>
    /// Done in Awake so the word is removed before it is first drawn. Without QCAR it stays visible
    /// for editing.
    /// </summary>
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer _GO_MeshRenderer = GetComponent<MeshRenderer>();
            Destroy(_GO_MeshRenderer);

            // The text is a child of this object.
            Transform textChild = transform.FindChild("Text");
            // A missing Text child is skipped, and only the renderer is removed.
            if (textChild != null)
            {
                Destroy(textChild.gameObject);
            }
        }
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS
}
