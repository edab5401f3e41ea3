/*
 * Plays the assigned clip at the inspector volume and pitch when OnClick2 is invoked; the Range
 * attributes limit those inspector sliders.
 */
using UnityEngine;

public class UIPlaySoundPublic2 : MonoBehaviour
{
	public AudioClip audioClip;
	[Range(0f, 1f)]
	public float volume = 1f;
	[Range(0f, 2f)]
	public float pitch = 1f;

	public void OnClick2()
	{
		NGUITools.PlaySound(audioClip, volume, pitch);
	}
}
