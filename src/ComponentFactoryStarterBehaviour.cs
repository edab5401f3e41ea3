using UnityEngine;

/// <summary>
/// This MonoBehaviour instantiates a VuforiaBehaviourComponentFactory.
/// This Component must be added to a Prefab that will be present in every Scene (Generally AR Camera prefab for ease of use).
/// </summary>
public class ComponentFactoryStarterBehaviour : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so the factory exists before any Start method in the scene runs.
    /// </summary>
    void Awake()
    {
        BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
    }
}
