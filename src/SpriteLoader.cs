/*
 * Both LoadTexture overloads hand Load a setter for their target. Load asks ResManager for the
 * texture and, in the completion callback, builds a sprite over it, applies it with the setter and
 * then passes it to the optional callback. The IEnumerator returned is the one ResManager.Load
 * gives back, so the caller decides how it is run.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Loads a picture from streaming assets as a sprite (100 pixels per unit, centred pivot) onto a
/// GameObject's SpriteRenderer or onto an Image.
/// </summary>
public class SpriteLoader
{
    public enum ResourceType
    {
        StreamingAssets
    }

    public static IEnumerator LoadTexture(ResourceType type, string path, GameObject target, Action<Sprite> callback)
    {
        // GetComponent runs only when the sprite arrives, so the object needs its SpriteRenderer
        // by then, not when LoadTexture is called.
        return Load(path, sprite => target.GetComponent<SpriteRenderer>().sprite = sprite, callback);
    }

    public static IEnumerator LoadTexture(ResourceType type, string path, Image target, Action<Sprite> callback)
    {
        return Load(path, sprite => target.sprite = sprite, callback);
    }

    static IEnumerator Load(string path, Action<Sprite> show, Action<Sprite> callback)
    {
        ResManager.Asset asset = new ResManager.Asset(path, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets);
        return ResManager.Load(asset, loaded =>
        {
            Texture2D texture = loaded.texture;
            // The rect covers the whole texture and the pivot is given as a fraction of it: a
            // 200×100 texture gives a sprite 2×1 world units in size at 100 pixels per unit,
            // pivoted at its centre.
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            show(sprite);
            // show always runs first, so the target already displays the sprite when callback
            // receives it; a null callback is simply skipped.
            if (callback != null)
            {
                callback(sprite);
            }
        });
    }
}
