/*
 * Level-selection screen driven by PlayerPrefs. Awake may show a rate prompt and copies the saved
 * lv2–lv7 flags into statics, where a stored 1 means unlocked. Start sets colliders, lock covers
 * and highlights from those flags and runs Biger to pop in D1–D6 one after another. Reset clears
 * the saved flags and hot slots, then loads home.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MylockScence : MonoBehaviour {

	/// <summary>
	/// Awake only ever sets these to true, so a flag stays true until Reset clears it.
	/// </summary>
	public static bool lv2=false;
	public static bool lv3=false;
	public static bool lv4=false;
	public static bool lv5=false;
	public static bool lv6=false;
	public static bool lv7=false;

	public BoxCollider2D two;
	public BoxCollider2D three;
	public BoxCollider2D four;
	public BoxCollider2D five;
	public BoxCollider2D six;

	public Transform dk2;
	public Transform dk3;
	public Transform dk4;
	public Transform dk5;
	public Transform dk6;

	public Transform D1;
	public Transform D2;
	public Transform D3;
	public Transform D4;
	public Transform D5;
	public Transform D6;

	public Transform yellow1;
	public Transform yellow2;
	public Transform yellow3;
	public Transform yellow4;
	public Transform yellow5;
	public Transform yellow6;

	void Awake () {
		AudioManager.Instance.volume = 1f;
	
		// The prompt shows when the stored "rateus" count is a non-zero multiple of 6 (6, 12, ...)
		// and no rating has been recorded; a missing key reads as 0 and skips the prompt.
		if(PlayerPrefs.GetInt("rateus")%6 ==0&&PlayerPrefs.GetInt("rateus")!=0&& !UnlockManager.instance.GetRateused()){
			
            AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1.0f, 0);
            RateUsPopUp rateUs = Instantiate(Resources.Load<RateUsPopUp>("RateUsPopUp"));
			rateUs.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
			rateUs.transform.localScale = Vector3.one;
			rateUs.transform.localPosition = Vector3.zero;
		}

		if(PlayerPrefs.GetInt("lv2")==1){
			lv2=true;
		}
		if(PlayerPrefs.GetInt("lv3")==1){
			lv3=true;
		}
		if(PlayerPrefs.GetInt("lv4")==1){
			lv4=true;
		}
		if(PlayerPrefs.GetInt("lv5")==1){
			lv5=true;
		}
		if(PlayerPrefs.GetInt("lv6")==1){
			lv6=true;
		}
		if(PlayerPrefs.GetInt("lv7")==1){
			lv7=true;
		}
	}

	// Use this for initialization
	void Start () {

		StartCoroutine (Biger ());

		// Colliders and dk covers follow lv2–lv6 in order, while yellowN follows lv(N+1), so
		// yellow6 follows lv7.
		two.enabled = lv2;
		three.enabled = lv3;
		four.enabled = lv4;
		five.enabled = lv5;
		six.enabled = lv6;

		dk2.gameObject.SetActive (!lv2);
		dk3.gameObject.SetActive (!lv3);
		dk4.gameObject.SetActive (!lv4);
		dk5.gameObject.SetActive (!lv5);
		dk6.gameObject.SetActive (!lv6);

		yellow1.gameObject.SetActive (lv2);
		yellow2.gameObject.SetActive (lv3);
		yellow3.gameObject.SetActive (lv4);
		yellow4.gameObject.SetActive (lv5);
		yellow5.gameObject.SetActive (lv6);
		yellow6.gameObject.SetActive (lv7);

		// The banner-tagged object is moved only if it exists, and its position is set in local
		// coordinates.
		if(GameObject.FindGameObjectWithTag("banner")!=null){
			GameObject.FindGameObjectWithTag("banner").transform.localPosition = new Vector3(20, -1, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Reset(){

		PlayerPrefs.SetInt ("rateus", 0);

		PlayerPrefs.SetInt ("lv2", 0);
		PlayerPrefs.SetInt ("lv3", 0);
		PlayerPrefs.SetInt ("lv4", 0);
		PlayerPrefs.SetInt ("lv5", 0);
		PlayerPrefs.SetInt ("lv6", 0);
		PlayerPrefs.SetInt ("lv7", 0);
		PlayerPrefs.Save ();
		lv2=false;
		lv3=false;
		lv4=false;
		lv5=false;
		lv6=false;
		lv7=false;

		GameManager.Instance.ClearHotSlot (GameManager.dressKeys);
		GameManager.Instance.ClearHotSlot (GameManager.makeupKeys);
		GameManager.Instance.ClearHotSlot (GameManager.commonKeys);

		Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
        loading.nextScene = "home";
    }


	/// <summary>
	/// Every 0.5 seconds another D scales to 1 with a sound. D1's DOTweenAnimation always plays,
	/// while D2–D6 play theirs one step after appearing, and only if lv2–lv6 is set. The timing
	/// runs D1 at 2 s, D6 at 4.5 s and the last check at 5 s.
	/// </summary>
	IEnumerator Biger(){
		yield return new WaitForSeconds (2f);
		D1.DOScale (1f, 0.5f);
		AudioManager.Instance.PlaySoundEffect("UI/show", 1.0f, 0);
		yield return new WaitForSeconds (0.5f);
		D1.GetComponent<DOTweenAnimation> ().DOPlay ();
		D2.DOScale (1f, 0.5f);
		AudioManager.Instance.PlaySoundEffect("UI/show", 1.0f, 0);
		yield return new WaitForSeconds (0.5f);
		AudioManager.Instance.PlaySoundEffect("UI/show", 1.0f, 0);
		D3.DOScale (1f, 0.5f);
		if(lv2){
			D2.GetComponent<DOTweenAnimation> ().DOPlay ();
		}

		yield return new WaitForSeconds (0.5f);
		AudioManager.Instance.PlaySoundEffect("UI/show", 1.0f, 0);
		D4.DOScale (1f, 0.5f);
		if(lv3){
			D3.GetComponent<DOTweenAnimation>().DOPlay();
		}
		yield return new WaitForSeconds (0.5f);
		AudioManager.Instance.PlaySoundEffect("UI/show", 1.0f, 0);
		D5.DOScale (1f, 0.5f);
		if(lv4){
			D4.GetComponent<DOTweenAnimation>().DOPlay();
		}
		yield return new WaitForSeconds (0.5f);
		AudioManager.Instance.PlaySoundEffect("UI/show", 1.0f, 0);
		D6.DOScale (1f, 0.5f);
		if(lv5){
			D5.GetComponent<DOTweenAnimation>().DOPlay();
		}

		yield return new WaitForSeconds (0.5f);
		if(lv6){
			D6.GetComponent<DOTweenAnimation>().DOPlay();
		}



	}
}
