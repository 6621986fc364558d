using System.Collections;
using System.Collections.Generic;
using Bone2D;
using UnityEngine;

/// <summary>
/// Remembers the dress-up choices (hot slots: key → picture, part, slot type, parent) in
/// PlayerPrefs and puts them on an armature in a later scene.
/// </summary>
public class GameManager
{
    public class HotSlot
    {
        public enum SlotType
        {
            SpriteRenderer,
            SpriteMesh
        }

        public string url;
        public string partName;
        public SlotType type;
        /// <summary>
        /// Empty when no parent was given; otherwise it tells apart parts of the same name.
        /// </summary>
        public string parentName;
    }

    private static GameManager m_instance;

    public static GameManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GameManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// The keys by the scene that records them, named as C.cs names the scenes: makeup is Module4
    /// (Kylie), dress-up is Module5 (Alex), and "face" is recorded by both.
    /// </summary>
    public static string[] makeupKeys = { "brow", "cloth_body", "cloth_arm_l", "cloth_arm_r", "jeans_hip", "jeans_leg_l", "jeans_leg_r", "jeans_foreleg_l", "jeans_foreleg_r", "shoes_lS", "shoes_rS", "hair", "hairblow" };
    public static string[] dressKeys = { "shoes_l", "shoes_r", "socks_foot_l", "socks_foot_r", "cloth", "cloth_r", "cloth_l", "hip_0", "leg_r_0", "leg_l_0" };
    public static string[] commonKeys = { "face" };

    /// <summary>
    /// One line per slot: key|url|part|type|parent.
    /// </summary>
    private const string PREFS_KEY = "HotSlots";

    public void FillHotSlot(string key, string url, Transform target, HotSlot.SlotType type, Transform parent = null)
    {
        Dictionary<string, HotSlot> slots = Load();
        slots[key] = new HotSlot { url = url, partName = target.name, type = type, parentName = parent ? parent.name : string.Empty };
        Save(slots);
    }

    /// <summary>
    /// Puts every recorded picture whose part is under the armature (inactive parts too) on it.
    /// </summary>
    public IEnumerator FillTextures(Armature armature)
    {
        foreach (HotSlot slot in Load().Values)
        {
            Component part = FindPart(armature, slot);
            if (!part)
            {
                continue;
            }
            if (slot.type == HotSlot.SlotType.SpriteRenderer)
            {
                yield return SpriteLoader.LoadTexture(SpriteLoader.ResourceType.StreamingAssets, slot.url, part.gameObject, null);
            }
            else
            {
                ResManager.Asset asset = new ResManager.Asset(slot.url, ResManager.AssetType.Texture2D, ResManager.AssetPath.StreamingAssets);
                yield return ResManager.Load(asset, loaded => armature.ChangeSpriteMesh(part.name, loaded.texture, Resources.Load<Material>("ChangeSet")));
            }
        }
    }

    public void ClearHotSlot(string[] keys)
    {
        Dictionary<string, HotSlot> slots = Load();
        foreach (string key in keys)
        {
            slots.Remove(key);
        }
        Save(slots);
    }

    public void ResetAll()
    {
        PlayerPrefs.DeleteKey(PREFS_KEY);
        PlayerPrefs.Save();
    }

    private Component FindPart(Armature armature, HotSlot slot)
    {
        Component[] parts;
        if (slot.type == HotSlot.SlotType.SpriteRenderer)
        {
            parts = armature.GetComponentsInChildren<SpriteRenderer>(true);
        }
        else
        {
            parts = armature.GetComponentsInChildren<SpriteMesh>(true);
        }
        foreach (Component part in parts)
        {
            if (part.name == slot.partName && (slot.parentName == string.Empty || (part.transform.parent && part.transform.parent.name == slot.parentName)))
            {
                return part;
            }
        }
        return null;
    }

    private Dictionary<string, HotSlot> Load()
    {
        Dictionary<string, HotSlot> slots = new Dictionary<string, HotSlot>();
        foreach (string line in PlayerPrefs.GetString(PREFS_KEY).Split('\n'))
        {
            string[] fields = line.Split('|');
            if (fields.Length == 5)
            {
                slots[fields[0]] = new HotSlot { url = fields[1], partName = fields[2], type = (HotSlot.SlotType)System.Enum.Parse(typeof(HotSlot.SlotType), fields[3]), parentName = fields[4] };
            }
        }
        return slots;
    }

    private void Save(Dictionary<string, HotSlot> slots)
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, HotSlot> pair in slots)
        {
            HotSlot slot = pair.Value;
            lines.Add(pair.Key + "|" + slot.url + "|" + slot.partName + "|" + slot.type + "|" + slot.parentName);
        }
        PlayerPrefs.SetString(PREFS_KEY, string.Join("\n", lines.ToArray()));
        PlayerPrefs.Save();
    }
}
