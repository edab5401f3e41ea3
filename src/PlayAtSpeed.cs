/*
 * At start, sets every animation state on the object to play at five times normal speed.
 */
using UnityEngine;

public class PlayAtSpeed : MonoBehaviour
{
	private float animSpeed = 5f;

	private void Start() {
		foreach (AnimationState animationState in animation)
		{
			animationState.speed = animSpeed;
		}
	}
}
