/*
 * Loads comic panel images from StreamingAssets into shared static caches, plays the first comic
 * as a timed run of tweens and sound effects, then runs a character dialog and hands off to the
 * Map scene through a Loading prefab. Start launches one Load coroutine per preLoadTextures entry
 * alongside ShowComics, so the panels can start moving before their sprites arrive; the last Load
 * to finish assigns all five sprites at once. ShowComics ends by starting DialogB, which triggers
 * the scene change. A second loader, StartPreLoad with LoadAsset, handles both Resources and
 * StreamingAssets entries and reports completion through the overridable PreLoadComplete.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class Controller : MonoBehaviour {


	/// <summary>
	/// Static, so every instance shares these caches. Keys are asset paths, except for Sprites
	/// entries, which are keyed by sprite name.
	/// </summary>
	public static Dictionary<string,Sprite> cacheSprite = new Dictionary<string, Sprite> ();
	public static Dictionary<string,Texture2D> cacheTexture2D = new Dictionary<string, Texture2D> ();
	public static Dictionary<string, AssetBundle> assetbundles = new Dictionary<string, AssetBundle> ();
	public static Dictionary<string, object> sharedData = new Dictionary<string, object> ();

	#region Preload
	public enum AssetPath : int {
		StreamingAssets = 0,
		Resources = 1,
	}

	public enum AssetType : int {
		Sprite = 0,
		Texture2D = 1,
		Sprites = 2,
		AssetBundle = 3,
	}

	[System.Serializable]
	public class Asset {
		public string path;
		public AssetPath folder;
		public AssetType type;
		public bool readable;
		public string description;
		public SpriteMeshType meshType = SpriteMeshType.FullRect;
		public Vector2 pivot = Vector2.one * 0.5f;
	}

	public Asset[] preLoadTextures;
	/// <summary>
	/// Prefix for WWW requests; asset.path is appended as is, so an entry of comic1/1.png becomes
	/// the streaming folder plus "/comic1/1.png".
	/// </summary>
	private string streamingAssetPath { 
		get {
			return Application.streamingAssetsPath + "/";
		}
	}

	void Awake(){
		
	}

	/// <summary>
	/// Loads every preload entry and starts the comic sequence once.
	/// </summary>
	void Start () {

		foreach (Asset asset in preLoadTextures) {
			StartCoroutine (Load (asset));
		}
		StartCoroutine (ShowComics ());
	}
	/// <summary>
	/// Hides the dialog and mutes audio before Loading swaps to the Map scene; the map's page sets
	/// the AudioManager volume back to 1 when it opens.
	/// </summary>
	public void tomap(){
		Dialog.gameObject.SetActive (false);
		AudioManager.Instance.StopAll ();
		AudioManager.Instance.volume = 0f;
		// Instantiating a Loading prefab and setting nextScene is how the scene changes; DialogB
		// does the same.
		Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
		loading.nextScene = "Map";


	}

	private Transform m_Comic1;
	private Transform m_Comic2;
	private Transform m_Comic4;
	public Transform dialog1;
	public Transform dialog2;
	public Transform dialog3;
	public Transform dialog4;
	public Transform skip;
	public Transform Dialog;
	private bool takl1 = true;
	private bool takl2 = true;
	public Bone2D.Armature sis;
	private int loadindex;

	/// <summary>
	/// Downloads one image and caches it as a texture and as a sprite at 100 pixels per unit under
	/// its path, then counts the completion. Only the completion that brings loadedCount to the
	/// array length assigns the panel sprites, so each key read below must match some entry's path
	/// or the dictionary lookup throws.
	/// </summary>
	IEnumerator Load(Asset asset){
		WWW www = new WWW(streamingAssetPath + asset.path);
		yield return www;

		Texture2D t = www.texture;
		t.wrapMode = TextureWrapMode.Clamp;
		t.filterMode = FilterMode.Bilinear;
		cacheTexture2D [asset.path] = t;
		cacheSprite [asset.path]  = Sprite.Create (t, new Rect (0, 0, t.width, t.height), asset.pivot, 100, 0, asset.meshType);
		www.Dispose ();

		++loadedCount;

		if (loadedCount == preLoadTextures.Length) {

			comic1.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic1/1.png"];
			comic2.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic1/2.png"];
			comic3.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic1/3.png"];
			comic4.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic1/4.png"];
			comic5.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic1/5.png"];

		}
	}



public Transform comic1;
public Transform comic2;
public Transform comic3;
public Transform comic4;
public Transform comic5;
private int loadedCount;
public Transform Aylie;
	/// <summary>
	/// Timeline from Start: comic1 slides in at 0 s and shows skip when its 1 s tween ends, comic2
	/// at 3 s, comic3 pops to 0.8 scale at 7 s, comic4 at 11 s, comic5 at 13 s, and DialogB starts
	/// at 13.5 s. Tweens are not awaited; only the WaitForSeconds calls set the pace.
	/// </summary>
	IEnumerator ShowComics(){
		AudioManager.Instance.PlaySoundEffect ("UI/Tools/fly",0.8f);
		AudioManager.Instance.PlaySoundEffect ("comic 1/comic 1-1",0.8f,0.5f);
		comic1.DOLocalMove (new Vector3 (-1.71f, 2.79f, 0f), 1f, false).OnComplete (()=>{
			skip.gameObject.SetActive(true);})
			;

		yield return new WaitForSeconds (3f);
		AudioManager.Instance.PlaySoundEffect ("UI/Tools/fly",1f);
		AudioManager.Instance.PlaySoundEffect ("comic 1/comic 1-2",0.8f,0.5f);
		comic2.DOLocalMove (new Vector3 (1.14f, 2.79f, 0f), 1f, false);

		yield return new WaitForSeconds (4f);
		AudioManager.Instance.PlaySoundEffect ("UI/Tools/fly",1f);
		AudioManager.Instance.PlaySoundEffect ("comic 1/comic 1-3",0.8f,0.5f);
		comic3.DOScale (0.8f, 0.75f).SetEase (Ease.OutBack);

		yield return new WaitForSeconds (4f);
		AudioManager.Instance.PlaySoundEffect ("UI/Tools/fly",0.8f);
		AudioManager.Instance.PlaySoundEffect ("comic 1/comic 1-4",0.8f,0.5f);
		comic4.DOLocalMove (new Vector3(-0.22f, -3.01f, 0f), 0.5f, false);

		yield return new WaitForSeconds (2f);
		comic5.DOScale (0.8f, 0.75f);
		yield return new WaitForSeconds (0.5f);
		// Started by name, so it can also be stopped by name with StopCoroutine("DialogB").
		StartCoroutine ("DialogB");
	}
/// <summary>
/// Slides Aylie in, then steps through the dialog bubbles with matching sis animations and voice
/// clips. With both flags set, the bubbles appear at 0.5 s, 1.5 s, 4.5 s and 8 s, and the slide-out
/// ends at 11.5 s, just before the Map load.
/// </summary>
IEnumerator DialogB(){
	if (takl1) {
		Aylie.DOLocalMove (new Vector3 (2.15f, -4.16f, 0f), 0.5f,false);
		yield return new WaitForSeconds (0.5f);
		dialog1.gameObject.SetActive (true);
		sis.animIndex = 12;
		AudioManager.Instance.PlaySoundEffect("Story/Kylie/story comic 1",0.8f);
		yield return new WaitForSeconds (1f);
		dialog1.gameObject.SetActive (false);
		dialog2.gameObject.SetActive (true);
		yield return new WaitForSeconds (3f);
		dialog2.gameObject.SetActive (false);
		dialog3.gameObject.SetActive (true);
		yield return new WaitForSeconds (3.5f);
	}
	if (takl2) {
		// All earlier bubbles are hidden here because this block can run without the first one.
		dialog1.gameObject.SetActive (false);
		dialog2.gameObject.SetActive (false);
		dialog3.gameObject.SetActive (false);
		dialog4.gameObject.SetActive (true);
		sis.animIndex = 13;
		AudioManager.Instance.PlaySoundEffect("Story/Kylie/story comic 1-2",0.8f);
		yield return new WaitForSeconds (3f);
	}

	dialog4.gameObject.SetActive (false);
	Aylie.DOLocalMove (new Vector3(-4.78f, -4.16f, 0f), 0.5f,false);
	yield return new WaitForSeconds (0.5f);
	// Guards against a second Map load if DialogB is started again.
	if (loadindex == 0) {
		loadindex++;
		Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
		loading.nextScene = "Map";
	}
}

	#endregion

	#region Preload Resources
	/// <summary>
	/// Records the entry count as the target, then starts LoadAsset for every entry in parallel.
	/// With a null or empty array nothing starts, so PreLoadComplete is not called from here.
	/// </summary>
	public virtual void StartPreLoad(){
		int index;
		Asset asset;

		if (preLoadTextures != null && preLoadTextures.Length > 0) {
			m_loadTotal = preLoadTextures.Length;
			for (index = 0; index < preLoadTextures.Length; index ++) {
				asset = preLoadTextures [index];
				StartCoroutine (LoadAsset (asset));
			}
		}    
	}

	int m_loadIndex;
	int m_loadTotal;

	IEnumerator LoadAsset(Asset asset) {

		// Resources loads are synchronous; the end-of-frame yields spread the work across frames.
		// An entry whose type has no case here still counts as loaded.
		if (asset.folder == AssetPath.Resources) {
			switch (asset.type) {
			case AssetType.Texture2D:
				cacheTexture2D [asset.path] = Resources.Load<Texture2D> (asset.path);
				yield return new WaitForEndOfFrame ();
				yield return new WaitForEndOfFrame ();
				break;
			case AssetType.Sprite:
				cacheSprite [asset.path] = Resources.Load<Sprite> (asset.path);
				yield return new WaitForEndOfFrame ();              
				yield return new WaitForEndOfFrame ();
				break;
			case AssetType.Sprites:
				// Each sprite in the sheet is cached under its own name, so a same-named sprite
				// from another sheet overwrites it.
				Sprite[] sprites = Resources.LoadAll<Sprite> (asset.path);
				yield return new WaitForEndOfFrame ();
				int i;
				for (i = 0; i < sprites.Length; i ++) {
					cacheSprite [sprites [i].name] = sprites [i];
				}              
				yield return new WaitForEndOfFrame ();
				break;
			}
			m_loadIndex += 1;
		} else {
			
			WWW www = new WWW (streamingAssetPath + asset.path);
			yield return www;

			// A failed request is printed but still counted, so one bad path does not block
			// PreLoadComplete.
			if (www.error == null || www.error.Length == 0) {
				switch (asset.type) {
				case AssetType.Texture2D:
				case AssetType.Sprite:
					Texture2D t = null;
					if (asset.readable) {
						t = www.texture;
					} else {
						t = www.textureNonReadable;
					}
					t.wrapMode = TextureWrapMode.Clamp;
					t.filterMode = FilterMode.Bilinear;
					cacheTexture2D [asset.path] = t;
					if (asset.type == AssetType.Sprite) {
						cacheSprite [asset.path]  = Sprite.Create (t, new Rect (0, 0, t.width, t.height), asset.pivot, 100, 0, asset.meshType);
					}
					break;
				case AssetType.AssetBundle:
					assetbundles [asset.path] = www.assetBundle;
					break;
				}
			} else {
				print (www.error);
			}
			www.Dispose ();
			m_loadIndex += 1;
		}

		// Only the coroutine whose increment reaches the total calls PreLoadComplete, after a 0.1
		// s pause.
		if (m_loadIndex == m_loadTotal) {
			yield return new WaitForSeconds (0.1f);
			PreLoadComplete ();
		}
	}

	/// <summary>
	/// Hook for subclasses; empty here.
	/// </summary>
	protected virtual void PreLoadComplete(){
	}
	#endregion
}
