/*
 * Sets the renderer's materials to swapToMaterial one second after being enabled, and restores
 * swapFromMaterials when disabled.
 */
using UnityEngine;
using System.Collections;

public class SwapMaterials : MonoBehaviour {
	
	public Material[] swapFromMaterials;
	public Material[] swapToMaterial;
	
	private float timer = 1.0f;
	
	void OnEnable() {
			SwapMaterialsNow();
	}
	
	void OnDisable() {
		gameObject.renderer.materials = swapFromMaterials;
	}
	
	/// <summary>
	/// Each call starts its own delayed swap; earlier pending swaps are not stopped.
	/// </summary>
	public void SwapMaterialsNow () {
		StartCoroutine(SwapAllMaterials());
	}
	
	IEnumerator SwapAllMaterials() {
		yield return new WaitForSeconds(timer);
		gameObject.renderer.materials = swapToMaterial;
	}
}
