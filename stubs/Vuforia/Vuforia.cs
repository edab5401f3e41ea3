// Stand-in for the AR camera SDK (a device SDK): plain stand-in; the host reports init result and tracker status.
using System.Collections.Generic;
using UnityEngine;

public static class QCARUnity
{
    public enum InitError
    {
        INIT_SUCCESS,
        INIT_ERROR,
        INIT_DEVICE_NOT_SUPPORTED,
        INIT_NO_CAMERA_ACCESS,
        INIT_LICENSE_ERROR_MISSING_KEY
    }

    /// <summary>Host side: what the device's init reports.</summary>
    public static InitError DeviceInitError = InitError.INIT_SUCCESS;

    /// <summary>
    /// Returns whatever DeviceInitError holds, which the host sets directly; unlike the real SDK,
    /// no device or camera is queried to produce the result.
    /// </summary>
    public static InitError CheckInitializationError()
    {
        return DeviceInitError;
    }
}

public static class QCARRuntimeUtilities
{
    public static bool IsQCAREnabled()
    {
        return QCARUnity.CheckInitializationError() == QCARUnity.InitError.INIT_SUCCESS;
    }
}

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public abstract class TrackableBehaviour : MonoBehaviour
{
    public enum Status { UNKNOWN, NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

    readonly List<ITrackableEventHandler> mHandlers = new List<ITrackableEventHandler>();
    string mTrackableName;

    public Status CurrentStatus { get; private set; }

    public string TrackableName
    {
        get { return mTrackableName ?? name; }
        set { mTrackableName = value; }
    }

    public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        mHandlers.Add(handler);
    }

    public bool UnregisterTrackableEventHandler(ITrackableEventHandler handler)
    {
        return mHandlers.Remove(handler);
    }

    /// <summary>Host side: the tracker's report for this target; handlers hear of a change.</summary>
    public void OnTrackerUpdate(Status newStatus)
    {
        Status previous = CurrentStatus;
        if (previous == newStatus) return;
        CurrentStatus = newStatus;
        foreach (ITrackableEventHandler handler in mHandlers.ToArray())
            handler.OnTrackableStateChanged(previous, newStatus);
    }
}

public class AndroidUnityPlayer { }

public abstract class QCARAbstractBehaviour : MonoBehaviour
{
    protected AndroidUnityPlayer mAndroidUnityPlayer;
}

public abstract class MaskOutAbstractBehaviour : MonoBehaviour
{
    public Material maskMaterial;
}

public abstract class BGRenderingAbstractBehaviour : MonoBehaviour { }
public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
public abstract class TurnOffAbstractBehaviour : MonoBehaviour { }
public abstract class SetBGCameraLayerAbstractBehaviour : MonoBehaviour { }
public abstract class TextRecoAbstractBehaviour : MonoBehaviour { }
public abstract class UserDefinedTargetBuildingAbstractBehaviour : MonoBehaviour { }
public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour { }
public abstract class WebCamAbstractBehaviour : MonoBehaviour { }
public abstract class WordAbstractBehaviour : TrackableBehaviour { }
public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }

public interface IBehaviourComponentFactory
{
    MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject);
    VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject);
    TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject);
    ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject);
    MarkerAbstractBehaviour AddMarkerBehaviour(GameObject gameObject);
    MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject);
    CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject);
    WordAbstractBehaviour AddWordBehaviour(GameObject gameObject);
}

/// <summary>The factory the app installs; the host adds targets' behaviours through it.</summary>
public static class BehaviourComponentFactory
{
    public static IBehaviourComponentFactory Instance { get; set; }
}
