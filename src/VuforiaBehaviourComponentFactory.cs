/*
 * Maps each abstract behaviour type requested through IBehaviourComponentFactory to its concrete
 * subclass, which is added to the given game object. ComponentFactoryStarterBehaviour installs an
 * instance as BehaviourComponentFactory.Instance in Awake.
 */
using UnityEngine;

/// <summary>
/// Vuforia implementation of the IBehaviourComponentFactory.
/// </summary>
public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
{
    #region IBehaviourComponentFactory Methods

    public MaskOutAbstractBehaviour AddMaskOutBehaviour(GameObject gameObject)
    {
        // Each method returns the component AddComponent created, typed as its base class, so
        // callers never name the concrete classes.
        return gameObject.AddComponent<MaskOutBehaviour>();
    }

    public VirtualButtonAbstractBehaviour AddVirtualButtonBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<VirtualButtonBehaviour>();
    }

    public TurnOffAbstractBehaviour AddTurnOffBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<TurnOffBehaviour>();
    }

    public ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<ImageTargetBehaviour>();
    }

    public MarkerAbstractBehaviour AddMarkerBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<MarkerBehaviour>();
    }

    public MultiTargetAbstractBehaviour AddMultiTargetBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<MultiTargetBehaviour>();
    }

    public CylinderTargetAbstractBehaviour AddCylinderTargetBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<CylinderTargetBehaviour>();
    }

    public WordAbstractBehaviour AddWordBehaviour(GameObject gameObject)
    {
        return gameObject.AddComponent<WordBehaviour>();
    }
    #endregion // IBehaviourComponentFactory Methods
}
