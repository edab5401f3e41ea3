using UnityEngine;

/// <summary>
/// Concrete type the component factory adds for cylinder targets.
/// </summary>
public class CylinderTargetBehaviour : CylinderTargetAbstractBehaviour
{
}
