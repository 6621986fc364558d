/*
 * Animates the title screen. Start finds the characters and play button by object name, then runs
 * three independent coroutines. The logo drops at 3 s and the title button is enabled again at 6.9
 * s; Kylie arrives at 3 s and the button at 5 s, and each then changes state in its tween
 * callback.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class DTController : MonoBehaviour {



	GameObject Kyile;
	GameObject Alex;
	GameObject PlayButton;
	public ToolIconButton title;

	void Start () {
		// GameObject.Find returns null for a missing name, and the coroutines below would then
		// throw.
		Alex = GameObject.Find ("Alex_Air");
		Kyile = GameObject.Find ("Kylie_Air");
		PlayButton = GameObject.Find ("Play_Button");

		StartCoroutine (LogoDown());
		StartCoroutine (KyileAndAlexMove ());
		StartCoroutine (ButtonMove ());
	}
	IEnumerator LogoDown(){


		yield return new WaitForSeconds (3f);
		transform.DOLocalMoveY (-200, 1.5f, false); 
		yield return new WaitForSeconds (1.5f);
		AudioManager.Instance.PlaySoundEffect ("title");
		yield return new WaitForSeconds(2.4f);
		title.enabled = true;
	}
	IEnumerator KyileAndAlexMove(){
		Kyile.transform.DOLocalMove (new Vector3 (0.6f, -1.26f, 0f), 3f, false).OnComplete (()=>{
			Kyile.transform.GetChild(0).GetComponent<Bone2D.Armature>().animIndex = 1;
		}); yield return null;
	}
	IEnumerator ButtonMove(){

		yield return new WaitForSeconds (3f);;
		PlayButton .transform.DOLocalMove (new Vector3 (99f,-81f,0), 2f, false ).OnComplete(()=>{
			PlayButton.transform.GetChild(0).gameObject.SetActive(true ) ;
		}); 
		yield return null;
	}
}
