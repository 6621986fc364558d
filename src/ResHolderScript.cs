/*
 * Finds sprites or materials by name in lists filled in the inspector.
 */
using UnityEngine;
using System;

public class ResHolderScript : MonoBehaviour {
	public Sprite[] Sprites;
	public Material[] Mats;

	public Sprite GetSprite(String spriteName) {
		for (int i = 0; i < Sprites.Length; i++) {
			Sprite item = Sprites [i];
			if (item == null) {
				continue;
			}
			// A linear scan: the first entry with a matching name wins, null entries are skipped,
			// and no match returns null.
			if (item.name == spriteName) {
				return item;
			}
		}
		return null;
	}

	public Material GetMaterial(String matName) {
		for (int i = 0; i < Mats.Length; i++) {
			Material item = Mats [i];
			if (item == null) {
				continue;
			}
			if (item.name == matName) {
				return item;
			}
		}
		return null;
	}
}
