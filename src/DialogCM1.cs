/*
 * Plays a scripted five-line opening dialogue between Alex and Kylie, then reveals the map and
 * photo buttons and the ball, slides Alex2 in and destroys itself. PlayDialog runs the lines in
 * order, each guarded by one of the takl flags. Tapping a line's bubble mask makes OnClick stop
 * the coroutine, clear the flags for that line and every earlier one, hide the bubble and stop its
 * audio, then restart PlayDialog. The restarted run skips the finished lines and continues with
 * the next line. Skipping the last line jumps straight to the reveal.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class DialogCM1 : MonoBehaviour {
	public Bone2D.Armature Alex;
	public Bone2D.Armature Kylie;
	public Bone2D.Armature Alex2;
	public Transform A1;
	public Transform A2;
	public Transform A3;
	public Transform K1;
	public Transform K2;
	public Transform ball;
	public Transform mapbutton;
	public Transform photobutton;
	private bool takl1=true;
	private bool takl2=true;
	private bool takl3=true;
	private bool takl4=true;
	private bool takl5=true;
	void Start(){
		// Started by its string name because the StopCoroutine("PlayDialog") calls in OnClick can
		// only stop a coroutine that was started by name.
		StartCoroutine("PlayDialog");
	}
	void Update(){
	}
	IEnumerator PlayDialog(){
		// Only the first line carries the initial 3-second delay, so skipping it also removes that
		// delay on the restart.
		if(takl1){
		yield return new  WaitForSeconds(3);
		Alex.transform.DOLocalMoveX(13.4f,1f,false);
       	yield return new  WaitForSeconds(0.5f);
      	A1.gameObject.SetActive(true);
		A1.DOScale(1, 0.5f);
		yield return new  WaitForSeconds(0.5f);
		AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.1/1 - Hey, Kylie!", 1f, 0);
		Alex.animIndex = 12;
		yield return new  WaitForSeconds(1f);
		Alex.animIndex = 13;
		AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.1/2 - Seems I have no choice but ask you for help", 1f, 0);
		yield return new  WaitForSeconds(2f);
		// -1 is the same animIndex value OnClick assigns to Alex when this line is skipped, so
		// played and skipped lines leave Alex in the same state.
		Alex.animIndex = -1;
		A1.gameObject.SetActive(false);
		}
		if(takl2){
		// Kylie's entrance slide is part of her first line, so skipping Alex's opening lines still
		// brings her on stage.
		Kylie.transform.DOLocalMoveX(-18.04f,1f,false);
		yield return new  WaitForSeconds(0.5f);
		K1.gameObject.SetActive(true);
		K1.DOScale(1, 0.5f);
		yield return new  WaitForSeconds(0.5f);
		AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.1/1 - Er...Help on what", 1f, 0f);
		Kylie.animIndex = 14;
        yield return new  WaitForSeconds(2f);
		K1.gameObject.SetActive(false);
		// Kylie goes back to animIndex 0 here, the same value OnClick sets when her lines are
		// skipped.
		Kylie.animIndex = 0;
		}
		if(takl3){
        A2.gameObject.SetActive(true);
		 A2.DOScale(1, 0.5f);
		
        yield return new  WaitForSeconds(0.3f);
        Alex.animIndex = 14;
        AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.1/3 - I need to practice soccer this afternoon", 1f, 0);
        yield return new  WaitForSeconds(1.9f);
        A2.gameObject.SetActive(false);
        Alex.animIndex = -1;
		}
		if(takl4){
	   	K2.gameObject.SetActive(true);
		K2.DOScale(1, 0.5f);
		yield return new  WaitForSeconds(0.5f);
		AudioManager.Instance.PlaySoundEffect("Story/Kylie/lv.1/2 - Oh... And afterward you can't bother me anymore, ok", 1f, 0f);
		Kylie.animIndex = 15;
		// Her second line is held for 4 seconds before the bubble hides, longer than the other
		// lines.
		yield return new  WaitForSeconds(4f);
		K2.gameObject.SetActive(false);
		
		}
		if(takl5){
	    A3.gameObject.SetActive(true);
		A3.DOScale(1, 0.5f);
		  
		yield return new  WaitForSeconds(0.3f);
		Alex.animIndex = 15;
		AudioManager.Instance.PlaySoundEffect("Story/Alex/lv.1/4 - Deal", 1f, 0);
       yield return new  WaitForSeconds(2);		
		}
		// This point is reached both when every line plays through and when mask3 clears all the
		// flags.
		mapbutton.gameObject.SetActive(true);
		photobutton.gameObject.SetActive(true);
		ball.gameObject.SetActive(true);
		Alex2.transform.DOLocalMoveX(-0.55f,0.5f,false);
      
		AudioManager.Instance.PlaySoundEffect("Tools/Lv.1/足球弹窗小游戏", 1f, 1);
		
		
		// Destroying this object ends the coroutine and this component, so OnClick can no longer
		// restart the dialogue.
		Destroy(gameObject);
		
		
	}
    /// <summary>
    /// Each mask name matches one line, and a press clears the flag for that line and every flag
    /// before it. Example: tapping "Smask1" during Kylie's first line clears takl1 and takl2, so
    /// the restarted PlayDialog begins at takl3 with bubble A2. StopCoroutine does not kill DOTween
    /// tweens that are already running, so a slide or scale-in that has started still completes.
    /// </summary>
    void OnClick(SpriteLayerInputManager.TouchEvent evt) {
		if(evt.pressObject.name=="mask1")	
		{
			StopCoroutine("PlayDialog");
			takl1=false;
			A1.gameObject.SetActive(false);
			Alex.animIndex = -1;
			AudioManager.Instance.StopSoundEffect("Story/Alex/lv.1/1 - Hey, Kylie!");
		    AudioManager.Instance.StopSoundEffect("Story/Alex/lv.1/2 - Seems I have no choice but ask you for help");
			StartCoroutine("PlayDialog");	
		}
		if(evt.pressObject.name=="Smask1")	
		{
			StopCoroutine("PlayDialog");
			takl1=false;
			takl2=false;
			K1.gameObject.SetActive(false);
			Kylie.animIndex = 0;
		    AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.1/1 - Er...Help on what");
			StartCoroutine("PlayDialog");	
		}
	   if(evt.pressObject.name=="mask2")	
		{
			StopCoroutine("PlayDialog");
			takl1=false;
			takl2=false;
			takl3=false;
			A2.gameObject.SetActive(false);
			Alex.animIndex = -1;
		    AudioManager.Instance.StopSoundEffect("Story/Alex/lv.1/3 - I need to practice soccer this afternoon");
			StartCoroutine("PlayDialog");	
		}
	   if(evt.pressObject.name=="Smask2")	
		{
			StopCoroutine("PlayDialog");
			takl1=false;
			takl2=false;
			takl3=false;
			takl4=false;
			K2.gameObject.SetActive(false);
			Kylie.animIndex = 0;
		    AudioManager.Instance.StopSoundEffect("Story/Kylie/lv.1/2 - Oh... And afterward you can't bother me anymore, ok");
			StartCoroutine("PlayDialog");	
		}
	   if(evt.pressObject.name=="mask3")	
		{
			StopCoroutine("PlayDialog");
			takl1=false;
			takl2=false;
			takl3=false;
			takl4=false;
			// All five flags are cleared, so the restart goes directly to the final reveal and
			// self-destruct.
			takl5=false;
			A3.gameObject.SetActive(false);
			Alex.animIndex = -1;
		    AudioManager.Instance.StopSoundEffect("Story/Alex/lv.1/4 - Deal");
			StartCoroutine("PlayDialog");	
		}
	
	}
	
}
