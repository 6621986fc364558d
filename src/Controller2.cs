/*
 * Plays the second comic. It fills static caches from StreamingAssets the same way Controller
 * does, and when the last download lands it assigns ten sprites to nine panels, two of them to
 * comic9's first two children. ShowComics runs in parallel with the downloads. It steps the panels
 * in with move and scale tweens and sound effects, then ends with Aylie sliding in. No scene
 * change happens here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class Controller2 : MonoBehaviour {


	/// <summary>
	/// These are statics of Controller2 and separate from Controller's caches, so the two comics
	/// share no entries.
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
	private string streamingAssetPath { 
		get {
			return Application.streamingAssetsPath + "/";
		}
	}

	void Start () {

		// As in Controller, every entry loads and the sequence starts once.
		foreach (Asset asset in preLoadTextures) {
			StartCoroutine (Load (asset));
		}
		StartCoroutine (ShowComics ());
	}

	private Transform m_Comic1;
	private Transform m_Comic2;
	private Transform m_Comic4;


	/// <summary>
	/// Works like Controller.Load: each key read below must be the path of some preLoadTextures
	/// entry, or the lookup throws when the last download completes.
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

			comic1.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/1.png"];
			comic2.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/2.png"];
			comic3.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/3.png"];
			comic4.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/4.png"];
			comic5.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/5.png"];
			comic6.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/6.png"];
			comic7.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/7.png"];
			comic8.GetComponentInChildren<SpriteRenderer>().sprite = cacheSprite["comic2/8.png"];
			// comic9 needs at least two children, each with a SpriteRenderer, in this order.
			comic9.GetChild(0).GetComponent<SpriteRenderer>().sprite = cacheSprite["comic2/9.png"];
			comic9.GetChild(1).GetComponent<SpriteRenderer>().sprite = cacheSprite["comic2/9_2.png"];

		}
	}



	public Transform comic1;
	public Transform comic2;
	public Transform comic3;
	public Transform comic4;
	public Transform comic5;
	public Transform comic6;
	public Transform comic7;
	public Transform comic8;
	public Transform comic9;
	public Transform Aylie;
	private int loadedCount;
	/// <summary>
	/// Timeline: comic1 at 0 s, comic2 at 1 s, comic3 at 2 s, comic4 at 3 s, comic6 at 4 s, comic5
	/// at 5.2 s, comic7 at 6.4 s, comic8 at 7.9 s, comic9 at 9.9 s and Aylie at 10.9 s.
	/// </summary>
	IEnumerator ShowComics(){
		
		comic1.DOLocalMove(new Vector3(-2.66f, 3.52f, 0), 1f, false) ;
		yield return new WaitForSeconds (1f);

		AudioManager.Instance.PlaySoundEffect ("comic 2/comic 2-1",0.3f);
		comic2.DOLocalMove (new Vector3(-1.12f, 3.44f, 0), 1f, false);
		yield return new WaitForSeconds (1f);
		comic3.DOLocalMove (new Vector3 (-6.67f, 3.64f, 0), 1f, false);
		yield return new WaitForSeconds (1f);

		AudioManager.Instance.PlaySoundEffect ("comic 2/comic 2-2",0.3f);
		comic4.DOLocalMove (new Vector3(1.8f, 3.59f, 0f), 0.5f, false);

		yield return new WaitForSeconds (1f);
		// X and Y are tweened separately to reach a non-uniform scale of 0.38 by 0.45.
		comic6.DOScaleX (0.38f, 0.75f);
		comic6.DOScaleY (0.45f, 0.75f);
		yield return new WaitForSeconds (1.2f);

		AudioManager.Instance.PlaySoundEffect ("comic 2/comic 2-3",0.3f);
		comic5.DOScaleX (0.35f, 0.75f);
		comic5.DOScaleY (0.4f, 0.75f);
		yield return new WaitForSeconds (1.2f);

		comic7.DOScale (0.35f, 0.75f);
		AudioManager.Instance.PlaySoundEffect ("comic 2/comic 2-4",0.3f);
		yield return new WaitForSeconds (1.5f);

		comic8.DOLocalMove (new Vector3(-1.48f, -3.82f, 0f), 0.5f,false);

		yield return new WaitForSeconds (2f);
		AudioManager.Instance.PlaySoundEffect ("comic 2/comic 2-5",0.3f);
		comic9.DOLocalMove (new Vector3(1.01f, -2.84f, 0f), 0.5f, false);
		yield return new WaitForSeconds (1f);
		Aylie.DOLocalMove (new Vector3 (0.96f, -5.34f, 0f), 0.5f,false);

	}

	#endregion
}
