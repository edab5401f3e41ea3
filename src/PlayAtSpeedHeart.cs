/*
 * At start, sets every animation state on the object to play at 3.5 times normal speed.
 */
using UnityEngine;

public class PlayAtSpeedHeart : MonoBehaviour
{
	private float animSpeed = 3.5f;

	private void Start() {
		foreach (AnimationState animationState in animation)
		{
			animationState.speed = animSpeed;
		}
	}
}
