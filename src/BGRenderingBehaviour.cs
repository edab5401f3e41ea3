/*
 * Adds no members; all behaviour comes from the base class it extends.
 */
using UnityEngine;

public class BGRenderingBehaviour : BGRenderingAbstractBehaviour
{
}
