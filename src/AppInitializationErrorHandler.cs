/*
 * Checks at startup whether QCAR initialized; on any error it logs the error code and makes this
 * camera clear to a solid color.
 */
using UnityEngine;

public class AppInitializationErrorHandler : MonoBehaviour
{
    void Start()
    {
        QCARUnity.InitError error = QCARUnity.CheckInitializationError();
        if (error != QCARUnity.InitError.INIT_SUCCESS)
        {
            Debug.LogError("Failed to initialize QCAR with error " + error);
            camera.clearFlags = CameraClearFlags.SolidColor;
        }
    }
}
