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
        Sprite sprite = null;
        yield return Load(path, s => sprite = s);
        if (sprite)
        {
            target.GetComponent<SpriteRenderer>().sprite = sprite;
            if (callback != null)
            {
                callback(sprite);
            }
        }
    }

    public static IEnumerator LoadTexture(ResourceType type, string path, Image target, Action<Sprite> callback)
    {
        Sprite sprite = null;
        yield return Load(path, s => sprite = s);
        if (sprite)
        {
            target.sprite = sprite;
            if (callback != null)
            {
                callback(sprite);
            }
        }
    }

    static IEnumerator Load(string path, Action<Sprite> loaded)
    {
        WWW www = new WWW(ResManager.streamingAssetPath + path);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(www.error + " " + path);
        }
        else
        {
            Texture2D texture = www.texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            loaded(sprite);
        }
        www.Dispose();
    }
}
