using UnityEngine;

/// <summary>
/// Simple component to hide mesh renderer (Plane) objects at run time while still allowing the
/// application to interact with the objects at design time.
/// </summary>
public class TurnOffBehaviour : TurnOffAbstractBehaviour
{
    #region UNITY_MONOBEHAVIOUR_METHODS

    /// <summary>
    /// Done in Awake so the plane is removed before it is first drawn. Without QCAR it stays
    /// visible for editing.
    /// </summary>
    void Awake()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            MeshRenderer _GO_MeshRenderer = GetComponent<MeshRenderer>();
            Destroy(_GO_MeshRenderer);

            MeshFilter _GO_MeshFilter = GetComponent<MeshFilter>();
            Destroy(_GO_MeshFilter);
        }
    }

    #endregion // UNITY_MONOBEHAVIOUR_METHODS
}
