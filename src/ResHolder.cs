/*
 * A static lookup that loads the ResHolder prefab once and forwards sprite and material requests
 * by name to its ResHolderScript.
 */
using UnityEngine;
using System;
public class ResHolder {
	private static GameObject resGameObject;
	private static ResHolderScript resHolder;

	public static Sprite GetSprite(String spriteName) {
		// Both fields are filled on first use and reused; if the prefab can't be loaded, the next
		// line throws.
		if (resGameObject == null) {
			resGameObject = Resources.Load<GameObject> ("ResHolder");
		}
		if (resHolder == null) {
			resHolder = resGameObject.GetComponent<ResHolderScript> ();	
		}
		return resHolder.GetSprite (spriteName);
	}

	public static Material GetMaterial(String matName) {
		if (resGameObject == null) {
			resGameObject = Resources.Load<GameObject> ("ResHolder");
		}
		if (resHolder == null) {
			resHolder = resGameObject.GetComponent<ResHolderScript> ();	
		}
		return resHolder.GetMaterial (matName);
	}
}
