using UnityEngine;

[RequireComponent(typeof(Camera))]
public class QCARBehaviour : QCARAbstractBehaviour
{    
    #region PRIVATE_METHODS

    // private constructor to enforce usage of singleton pattern
    QCARBehaviour()
        : base()
    {
        // Set in the constructor, so the base has it before Awake runs.
        mAndroidUnityPlayer = new AndroidUnityPlayer();
    }

    #endregion // PRIVATE_METHODS
}
