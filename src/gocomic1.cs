/*
 * Handles the play and title buttons. Play fires particles and a sound, disables itself, and loads
 * Comic1 after 1.5 s. Title stays disabled for 2.4 s while its sound plays.
 */
using UnityEngine;
using System.Collections;

public class gocomic1 : MonoBehaviour {

	public ParticleSystem playP;
	public ToolIconButton play;
	public ToolIconButton title;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Onclick(){
		StartCoroutine (load ());
		playP.Play ();
		AudioManager.Instance.PlaySoundEffect ("UI/blink");
		play.enabled = false;
	}
	public void OnclickTitle(){
		StartCoroutine(Title());
	}
	IEnumerator Title(){

		title.enabled = false;
		AudioManager.Instance.PlaySoundEffect ("title");
		yield return new WaitForSeconds(2.4f);
		title.enabled = true;
	}
	IEnumerator load(){
		yield return new WaitForSeconds (1.5f);
		Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
		loading.showLoadingAlways = false;
		loading.nextScene = "Comic1";
	}

}
