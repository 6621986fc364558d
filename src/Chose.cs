/*
 * Runs the end-of-round result panel for the football mini-game, which lives on this object and is
 * shown and hidden by scaling it between 0 and 1. Update polls the shared time text, and when it
 * reads "-1" calls ShowScores to scale the panel in and cache the score from hitfootball.
 * OnclicYes resets the shared counters and texts, hides the panel and plays a 3-2-1 countdown.
 * OnclicNo may store an unlock in PlayerPrefs, then resets the counters and plays a short Alex
 * animation sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
public class Chose : MonoBehaviour {
	public Text scores;
	public Text time;
	public Text sis;
	public Text bro;
	public Text counttime;
	public Transform Aircount;
	public Transform mask;
	public Transform bg;
	public Transform overG;
	public Bone2D.Armature Alex;
	public ParticleSystem overP;
	private string finalScore;
	public ToolIconButton over;
	void Update(){		
		// Once the panel has finished scaling in to exactly 1, sis is rewritten with the cached
		// score every frame.
		if(transform.localScale.x==1){
			  sis.text=finalScore;	
		
		}
	       // "-1" marks the timer's end; setting time back to "30" in the same block stops
	       // ShowScores from firing again next frame.
	       if(time.text=="-1"){
			ShowScores();
			sis.text=finalScore;
            time.text = "30";		
		  }
		
		
	}
	
	
	public void ShowScores() {
		transform.DOScale(1, 0.3f);
        // Example: scores 12 and bro "08" give "Your scores is 12 /08,try again?".
        scores.text = "Your scores is " + hitfootball.scores.ToString()+" /"+bro.text+",try again?";
		finalScore=hitfootball.scores.ToString();
    }
	
    public void OnclicYes() {
		counttime.text="3";
		counttime.transform.gameObject.SetActive(true);	
		hitfootball.brocount=0;
		print(hitfootball.brocount);
		hitfootball.mycount=0;
		hitfootball.c = 0;
		sis.text="00";
		bro.text="00";
			time.text = "30";
        transform.DOScale(0, 0.3f);
		StartCoroutine(reduce());
    }
	public void OnclicNo(){
				if(hitfootball.scores>= 20)
			{			
				PlayerPrefs.SetInt("lv2", 1);
					// The += updates the static sixrateus before saving, so each qualifying call
					// raises the stored value by one.
					PlayerPrefs.SetInt("rateus", UnlockManager.sixrateus+=1);
					PlayerPrefs.Save();
			}
		hitfootball.c = 0;
		hitfootball.brocount=0;
		hitfootball.mycount=0;
		time.text = "30";
		StartCoroutine(LoadScence());	
		AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0f);
		mask.gameObject.SetActive(false);
		bg.gameObject.SetActive(false);
		overG.gameObject.SetActive(true);
	}
	/// <summary>
	/// Each of the three 1-second steps plays a sound, sets the digit, snaps Aircount back to scale
	/// 1 and tweens it to 0, so the digit appears to shrink away; counttime is hidden after about 3
	/// seconds.
	/// </summary>
	private IEnumerator reduce(){
		AudioManager.Instance.PlaySoundEffect("football/3", 1f, 0f);
		Aircount.transform.DOScale(0,1);
		yield return new WaitForSeconds(1);
		counttime.text="2";
		AudioManager.Instance.PlaySoundEffect("football/2", 1f, 0f);
		Aircount.transform.localScale=new Vector3(1,1,1);
		Aircount.DOScale(0,1);
		yield return new WaitForSeconds(1);
		AudioManager.Instance.PlaySoundEffect("football/1", 1f, 0f);
		counttime.text="1";
		Aircount.transform.localScale=new Vector3(1,1,1);
		Aircount.DOScale(0,1);
		yield return new WaitForSeconds(1);
		counttime.text="0";
		counttime.transform.gameObject.SetActive(false);
		Aircount.transform.localScale=new Vector3(1,1,1);
	}
	public void loadScence(){
		 StartCoroutine(Particleloadscence());
		
	}
	IEnumerator Particleloadscence(){
		
		over.enabled = false;
		overP.Play();
			AudioManager.Instance.PlaySoundEffect("UI/blink", 1f, 0f);
		yield return new WaitForSeconds(1);		
		sis.text="00";
		bro.text="00";
		Loading loading= Instantiate(Resources.Load<Loading>("Loading"));
		loading.nextScene = "Map";
	
	}
	IEnumerator LoadScence(){
			// Steps through animIndex 9, 8 and 11 at 1-second intervals, then waits 1.5 seconds;
			// nothing runs after that final wait.
			Alex.animIndex=9;					
					yield return new WaitForSeconds(1);
			Alex.animIndex=8;
			AudioManager.Instance.PlaySoundEffect("Tools/lv.2/使用毛巾", 1f, 0f);
					yield return new WaitForSeconds(1);
              Alex.animIndex=11;
			  yield return new WaitForSeconds(1.5f);		
	}
}
