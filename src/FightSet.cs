/*
 * Runs a connect-the-points minigame on a board that Showbg opens and closebz closes, in two
 * stages chosen by whether AirD is active. For each drag, OnDown and OnMove highlight the pressed
 * point and the next one with a light material. OnUp then checks which point was pressed and which
 * one the drag was released on, and uses DOTween to move a pen object along that segment while an
 * arrow Image fills. A segment can start only once the previous arrow's fillAmount is exactly 1,
 * which happens when its fill tween ends, so points must be joined in order and one at a time.
 * Finishing the first stage's last segment swaps AirW for AirD, and finishing the second stage's
 * last segment shows ok6 and closes the board.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Progress is not kept in fields but in the scene objects themselves: arrow fillAmount, point
/// material and point localScale, which every handler reads back.
/// </summary>
public class FightSet : MonoBehaviour {
	/// <summary>
	/// OnMove's name-based dark-stage highlights need beizhan to be active; Showbg and closebz
	/// switch it on and off.
	/// </summary>
	public RectTransform beizhan;
	/// <summary>
	/// When darkpen is active, Showbg shows twoplane in place of oneplane.
	/// </summary>
	public RectTransform darkpen;
	public Transform oneplane;
	public Transform twoplane;
	/// <summary>
	/// Both pens move in local space; every first-stage segment ends by sending AirWpen back to
	/// (276,-408).
	/// </summary>
	public Transform AirWpen;
	public Transform AirDpen;
	/// <summary>
	/// In every handler, AirD being active selects the dark stage; the first stage's final segment
	/// hides AirW and shows AirD.
	/// </summary>
	public Transform AirW;
	public Transform AirD;
	public Transform ok6;
	public Transform beizhan2;
	public Transform beizhanTip;
	/// <summary>
	/// Warrow2 to Warrow4 gate first-stage segments: releasing on cloth_3, cloth_4 or cloth_5
	/// requires the arrow before it to have fillAmount exactly 1.
	/// </summary>
	public Image Warrow1;
	public Image Warrow2;
	public Image Warrow3;
	public Image Warrow4;
	public Image Warrow5;
	/// <summary>
	/// Darrow1 to Darrow4 gate the dark stage the same way in OnMove and in OnUp's name path;
	/// Darrow5 filling is the final step.
	/// </summary>
	public Image Darrow1;
	public Image Darrow2;
	public Image Darrow3;
	public Image Darrow4;
	public Image Darrow5;
	/// <summary>
	/// First-stage points for cloth_1 to cloth_5; setting the material to light marks a highlight,
	/// and null clears it.
	/// </summary>
	public Image Wcloth1;
	public Image Wcloth2;
	public Image Wcloth3;
	public Image Wcloth4;
	public Image cloth5;
	/// <summary>
	/// Dark-stage points: Dcloth1 to Dcloth5 follow cloth_1 to cloth_5, and Dcloth6 stands for
	/// cloth_d, the starting point.
	/// </summary>
	public Image Dcloth1;
	public Image Dcloth2;
	public Image Dcloth3;
	public Image Dcloth4;
	public Image Dcloth5;
	public Image Dcloth6;
	/// <summary>
	/// light2 is used only for the fifth point, and light for all the others.
	/// </summary>
	public Material light;
	public Material light2;
	/// <summary>
	/// Showbg shows these sprites and closebz hides them; Clothd is also hidden when the dark stage
	/// finishes.
	/// </summary>
	public SpriteRenderer Cloth1;
	public SpriteRenderer Cloth2;
	public SpriteRenderer Cloth3;
	public SpriteRenderer Cloth4;
	public SpriteRenderer Cloth5;
	public SpriteRenderer Clothd;
	/// <summary>
	/// In OnUp's scale path, starting segment n hides tip n, and finishing segments 1 to 4 shows
	/// the next tip.
	/// </summary>
	public Transform tip1;
	public Transform tip2;
	public Transform tip3;
	public Transform tip4;
	public Transform tip5;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Prints 1 to the console when the press lands on cloth_1 and changes no state.
	/// </summary>
	void OnClick(SpriteLayerInputManager.TouchEvent evt){
		if (evt.pressObject.name=="cloth_1") {
			print (1);
		}
	}
	/// <summary>
	/// Decides on release which segment, if any, to animate by comparing the press object with the
	/// object under the pointer, and reads the fill amounts and point scales that the other
	/// handlers and earlier tweens left behind.
	/// </summary>
	void OnUp(SpriteLayerInputManager.TouchEvent evt){
		if (AirD.gameObject.activeSelf==false) {
			// Every first-stage release drops the highlights set by OnDown and OnMove, whether or
			// not a segment starts.
			Wcloth1.material=null;
			Wcloth2.material=null;
			Wcloth3.material=null;
			Wcloth4.material=null;
			cloth5.material=null;
			if (evt.pressObject!=null&&evt.pointerOnObject!=null) {
				if (evt.pointerOnObject.name=="cloth_2"&&evt.pressObject.name=="cloth_1") {
					// The first segment fills two arrows in a chain: Warrow1 starts after the 0.5
					// s approach and Warrow2 starts after Warrow1's 1 s fill, so Warrow2 reaches 1
					// and unlocks cloth_3 about 2.5 s after release. Meanwhile the pen strokes for
					// 2 s and then returns to its rest point.
					AirWpen.DOLocalMove(new Vector3(192f,-147f,0f),0.5f).OnComplete(()=>{
						Warrow1.DOFillAmount(1f,1f).OnComplete(()=>{
							Warrow2.DOFillAmount(1f,1f);
						});
						AirWpen.DOLocalMove(new Vector3(-109f,27f,0f),2f).OnComplete(()=>{
							AirWpen.DOLocalMove(new Vector3(276f,-408f,0f),0.5f);
						});
					});
				}
				// The fillAmount test is exact, so releasing on cloth_3 while Warrow2 is still
				// filling does nothing and the drag must be repeated.
				if (evt.pointerOnObject.name=="cloth_3"&&evt.pressObject.name=="cloth_2"&&Warrow2.fillAmount==1f) {
					AirWpen.DOLocalMove(new Vector3(-109f,27f,0f),0.5f).OnComplete(()=>{
						Warrow3.DOFillAmount(1f,1f);
						AirWpen.DOLocalMove(new Vector3(-66f,162f,0f),1f).OnComplete(()=>{
							AirWpen.DOLocalMove(new Vector3(276f,-408f,0f),0.5f);
						});
					});
				}
				// Same pattern one point further: the pen moves to the segment start, Warrow4
				// fills over 1 s while the pen strokes for 1 s, and then the pen returns to rest.
				if (evt.pointerOnObject.name=="cloth_4"&&evt.pressObject.name=="cloth_3"&&Warrow3.fillAmount==1f) {
					AirWpen.DOLocalMove(new Vector3(-66f,162f,0f),0.5f).OnComplete(()=>{
						Warrow4.DOFillAmount(1f,1f);
						AirWpen.DOLocalMove(new Vector3(170f,126f,0f),1f).OnComplete(()=>{
							AirWpen.DOLocalMove(new Vector3(276f,-408f,0f),0.5f);
						});
					});
				}
				// The last segment ends the stage: after 0.5 + 1 + 0.5 s of pen travel, AirW is
				// hidden and AirD shown, so later events run the dark-stage branches.
				if (evt.pointerOnObject.name=="cloth_5"&&evt.pressObject.name=="cloth_4"&&Warrow4.fillAmount==1f) {
					AirWpen.DOLocalMove(new Vector3(170f,126f,0f),0.5f).OnComplete(()=>{
						Warrow5.DOFillAmount(1f,1f);
						AirWpen.DOLocalMove(new Vector3(33f,283f,0f),1f).OnComplete(()=>{
							AirWpen.DOLocalMove(new Vector3(276f,-408f,0f),0.5f).OnComplete(()=>{
								AirW.gameObject.SetActive(false);
								AirD.gameObject.SetActive(true);
							});
						});
					});
				}
			}
		}
		if (AirD.gameObject.activeSelf==true) {
			// A point counts as pressed when its localScale.x is exactly 1.5; OnDown and OnMove
			// set that value. Each block pairs the previous point with the next one, so dragging
			// cloth_d to cloth_1 starts segment one. drawn records that one of them ran.
			bool drawn=false;
			if (Dcloth6.transform.localScale.x==1.5f) {
				if (Dcloth1.transform.localScale.x==1.5f) {
					tip1.gameObject.SetActive(false);
					// Putting the later point back to scale 1 inside the block stops the next
					// block from using it as its start on this release; a block further on can
					// still run if both of its own points are at 1.5.
					Dcloth1.transform.localScale=new Vector3(1f,1f,1f);
					drawn=true;
					AirDpen.DOLocalMove(new Vector3(188f,-26f,0f),0.5f).OnComplete(()=>{
						Darrow1.DOFillAmount(1f,1f);
						// The pen sound loops while the pen strokes the segment and is stopped by
						// its path on arrival, before the pen eases to a point near the segment
						// end.
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(192f,-147f,0f),2f).OnComplete(()=>{
							// tip2 appears when the 2 s stroke ends; by then Darrow1, whose 1 s
							// fill began with the stroke, is already full.
							tip2.gameObject.SetActive(true);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							AirDpen.DOLocalMove(new Vector3(158f,-177f,0f),0.5f);
						});
					});
				}
			}
			if (Dcloth1.transform.localScale.x==1.5f) {
				if (Dcloth2.transform.localScale.x==1.5f) {
					tip2.gameObject.SetActive(false);
					Dcloth2.transform.localScale=new Vector3(1f,1f,1f);
					drawn=true;
					AirDpen.DOLocalMove(new Vector3(192f,-147f,0f),0.5f).OnComplete(()=>{
						Darrow2.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(-109f,27f,0f),2f).OnComplete(()=>{
							AirDpen.DOLocalMove(new Vector3(-127f,4f,0f),0.5f);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							tip3.gameObject.SetActive(true);
						});
					});
				}
			}
			// Same pattern as the blocks above, with a 1 s stroke in place of 2 s.
			if (Dcloth2.transform.localScale.x==1.5f) {
				if (Dcloth3.transform.localScale.x==1.5f) {
					tip3.gameObject.SetActive(false);
					Dcloth3.transform.localScale=new Vector3(1f,1f,1f);
					drawn=true;
					AirDpen.DOLocalMove(new Vector3(-109f,27f,0f),0.5f).OnComplete(()=>{
						Darrow3.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(-66f,162f,0f),1f).OnComplete(()=>{
							AirDpen.DOLocalMove(new Vector3(-105f,186f,0f),0.5f);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							tip4.gameObject.SetActive(true);
						});
					});
				}
			}
			if (Dcloth3.transform.localScale.x==1.5f) {
				if (Dcloth4.transform.localScale.x==1.5f) {
					tip4.gameObject.SetActive(false);
					Dcloth4.transform.localScale=new Vector3(1f,1f,1f);
					drawn=true;
					AirDpen.DOLocalMove(new Vector3(-66f,162f,0f),0.5f).OnComplete(()=>{
						Darrow4.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(170f,126f,0f),1f).OnComplete(()=>{
							AirDpen.DOLocalMove(new Vector3(172f,186f,0f),0.5f);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							tip5.gameObject.SetActive(true);
						});
					});
				}
			}
			if (Dcloth4.transform.localScale.x==1.5f) {
				if (Dcloth5.transform.localScale.x==1.5f) {
					tip5.gameObject.SetActive(false);
					Dcloth5.transform.localScale=new Vector3(1f,1f,1f);
					drawn=true;
					AirDpen.DOLocalMove(new Vector3(170f,126f,0f),0.5f).OnComplete(()=>{
						Darrow5.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(33f,283f,0f),1f).OnComplete(()=>{
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							// Finishing the last segment completes the minigame: it plays the
							// blink sound, shows ok6, closes the board through closebz and hides
							// Clothd.
							AirDpen.DOLocalMove(new Vector3(23f,283f,0f),0.5f).OnComplete(()=>{
								AudioManager.Instance.PlaySoundEffect("UI/blink",1f);
								ok6.gameObject.SetActive(true);
								closebz();
								Clothd.gameObject.SetActive(false);
							});
						});
					});
				}
			}

			// This reset runs after all the checks because they read the 1.5 scales; clearing here
			// means a press or drag mark lasts only until the release that follows it.
			Dcloth1.material=null;
			Dcloth2.material=null;
			Dcloth3.material=null;
			Dcloth4.material=null;
			Dcloth5.material=null;
			Dcloth6.material=null;
			Dcloth1.transform.localScale=new Vector3(1f,1f,1f);
			Dcloth2.transform.localScale=new Vector3(1f,1f,1f);
			Dcloth3.transform.localScale=new Vector3(1f,1f,1f);
			Dcloth4.transform.localScale=new Vector3(1f,1f,1f);
			Dcloth5.transform.localScale=new Vector3(1f,1f,1f);
			Dcloth6.transform.localScale=new Vector3(1f,1f,1f);
			// This second path works by object names instead of scale. It runs only when no scale
			// check above started a segment on this release, so a pen tween never starts twice.
			if (!drawn&&evt.pressObject!=null&&evt.pointerOnObject!=null) {
				// Unlike the scale path, this path leaves tip1 to tip5 alone; its first segment
				// needs no fill check, as in the first scale block.
				if (evt.pointerOnObject.name=="cloth_1"&&evt.pressObject.name=="cloth_d") {
					Dcloth1.transform.localScale=new Vector3(1f,1f,1f);
					AirDpen.DOLocalMove(new Vector3(188f,-26f,0f),0.5f).OnComplete(()=>{
						Darrow1.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(192f,-147f,0f),2f).OnComplete(()=>{
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							AirDpen.DOLocalMove(new Vector3(158f,-177f,0f),0.5f);
						});
					});
				}
				if (evt.pointerOnObject.name=="cloth_2"&&evt.pressObject.name=="cloth_1"&&Darrow1.fillAmount==1f) {
					Dcloth2.transform.localScale=new Vector3(1f,1f,1f);
					AirDpen.DOLocalMove(new Vector3(192f,-147f,0f),0.5f).OnComplete(()=>{
						Darrow2.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(-109f,27f,0f),2f).OnComplete(()=>{
							AirDpen.DOLocalMove(new Vector3(-127f,4f,0f),0.5f);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
						});
					});
				}
				if (evt.pointerOnObject.name=="cloth_3"&&evt.pressObject.name=="cloth_2"&&Darrow2.fillAmount==1f) {
					Dcloth3.transform.localScale=new Vector3(1f,1f,1f);
					AirDpen.DOLocalMove(new Vector3(-109f,27f,0f),0.5f).OnComplete(()=>{
						Darrow3.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(-66f,162f,0f),1f).OnComplete(()=>{
							AirDpen.DOLocalMove(new Vector3(-105f,186f,0f),0.5f);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
						});
					});
				}
				if (evt.pointerOnObject.name=="cloth_4"&&evt.pressObject.name=="cloth_3"&&Darrow3.fillAmount==1f) {
					Dcloth4.transform.localScale=new Vector3(1f,1f,1f);
					AirDpen.DOLocalMove(new Vector3(-66f,162f,0f),0.5f).OnComplete(()=>{
						Darrow4.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(170f,126f,0f),1f).OnComplete(()=>{
							AirDpen.DOLocalMove(new Vector3(172f,186f,0f),0.5f);
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
						});
					});
				}
				// Ends the same way as the last scale block, showing ok6 and closing the board.
				if (evt.pointerOnObject.name=="cloth_5"&&evt.pressObject.name=="cloth_4"&&Darrow4.fillAmount==1f) {
					Dcloth5.transform.localScale=new Vector3(1f,1f,1f);
					AirDpen.DOLocalMove(new Vector3(170f,126f,0f),0.5f).OnComplete(()=>{
						Darrow5.DOFillAmount(1f,1f);
						AudioManager.Instance.PlayMusic("SFX/纹身笔使用",1,true);
						AirDpen.DOLocalMove(new Vector3(33f,283f,0f),1f).OnComplete(()=>{
							AudioManager.Instance.StopMusicByPath("SFX/纹身笔使用");
							AirDpen.DOLocalMove(new Vector3(23f,283f,0f),0.5f).OnComplete(()=>{
								AudioManager.Instance.PlaySoundEffect("UI/blink",1f);
								ok6.gameObject.SetActive(true);
								closebz();
								Clothd.gameObject.SetActive(false);
							});
						});
					});
				}
			}
		}
	}
	/// <summary>
	/// Highlights a newly pressed point if its segment is unlocked; in the dark stage it also sets
	/// the point's scale to 1.5 so OnUp can read the point as pressed.
	/// </summary>
	void OnDown(SpriteLayerInputManager.TouchEvent evt){
		if (AirD.transform.gameObject.activeSelf==false) {
			if (evt.pressObject.name=="cloth_1") {
				Wcloth1.material=light;
			}
			if (evt.pressObject.name=="cloth_2"&&Warrow2.fillAmount==1f) {
				Wcloth2.material=light;
			}
			if (evt.pressObject.name=="cloth_3"&&Warrow3.fillAmount==1f) {
				Wcloth3.material=light;
			}
			if (evt.pressObject.name=="cloth_4"&&Warrow4.fillAmount==1f) {
				Wcloth4.material=light;
			}
			if (evt.pressObject.name=="cloth_5"&&Warrow4.fillAmount==1f) {
				cloth5.material=light2;
			}
		}
		if (AirD.transform.gameObject.activeSelf==true) {
			// cloth_d starts the chain, so it needs no fill check.
			if (evt.pressObject.name=="cloth_d") {
				Dcloth6.material=light;
				Dcloth6.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
			if (evt.pressObject.name=="cloth_1") {
				Dcloth1.material=light;
				Dcloth1.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
			if (evt.pressObject.name=="cloth_2"&&Darrow2.fillAmount==1f) {
				Dcloth2.material=light;
				Dcloth2.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
			if (evt.pressObject.name=="cloth_3"&&Darrow3.fillAmount==1f) {
				Dcloth3.material=light;
				Dcloth3.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
			if (evt.pressObject.name=="cloth_4"&&Darrow4.fillAmount==1f) {
				Dcloth4.material=light;
				Dcloth4.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
			if (evt.pressObject.name=="cloth_5"&&Darrow4.fillAmount==1f) {
				Dcloth5.material=light2;
				Dcloth5.transform.localScale=new Vector3(1.5f,1.5f,1.5f);
			}
		}
	}
	/// <summary>
	/// Highlights the next point while dragging as the pointer reaches it, so the player can see
	/// which release will count.
	/// </summary>
	void OnMove(SpriteLayerInputManager.TouchEvent evt){
		if (AirD.transform.gameObject.activeSelf==false) {
			if (evt.pointerOnObject!=null) {
				if (evt.pressObject.name=="cloth_1"&&evt.pointerOnObject.name=="cloth_2") {
					Wcloth2.material=light;
				}
				if (evt.pressObject.name=="cloth_2"&&evt.pointerOnObject.name=="cloth_3"&&Warrow2.fillAmount==1f) {
					Wcloth3.material=light;
				}
				if (evt.pressObject.name=="cloth_3"&&evt.pointerOnObject.name=="cloth_4"&&Warrow3.fillAmount==1f) {
					Wcloth4.material=light;
				}
				if (evt.pressObject.name=="cloth_4"&&evt.pointerOnObject.name=="cloth_5"&&Warrow4.fillAmount==1f) {
					cloth5.material=light2;
				}
			}
		}
		if (AirD.transform.gameObject.activeSelf==true) {
			// This branch also requires beizhan to be active, so it does nothing while the board
			// is closed.
			if (evt.pointerOnObject!=null&&evt.pressObject!=null&&beizhan.gameObject.activeSelf==true) {
				if (evt.pressObject.name=="cloth_d"&&evt.pointerOnObject.name=="cloth_1") {
					Dcloth1.material=light;
					// The z scale stays 1 here, unlike the 1.5 set in OnDown; OnUp reads only x.
					Dcloth1.transform.localScale=new Vector3(1.5f,1.5f,1f);
				}
				if (evt.pressObject.name=="cloth_1"&&evt.pointerOnObject.name=="cloth_2"&&Darrow1.fillAmount==1f) {
					Dcloth2.material=light;
					Dcloth2.transform.localScale=new Vector3(1.5f,1.5f,1f);
				}
				if (evt.pressObject.name=="cloth_2"&&evt.pointerOnObject.name=="cloth_3"&&Darrow2.fillAmount==1f) {
					Dcloth3.material=light;
					Dcloth3.transform.localScale=new Vector3(1.5f,1.5f,1f);
				}
				if (evt.pressObject.name=="cloth_3"&&evt.pointerOnObject.name=="cloth_4"&&Darrow3.fillAmount==1f) {
					Dcloth4.material=light;
					Dcloth4.transform.localScale=new Vector3(1.5f,1.5f,1f);
				}
				if (evt.pressObject.name=="cloth_4"&&evt.pointerOnObject.name=="cloth_5"&&Darrow4.fillAmount==1f) {
					Dcloth5.material=light2;
					Dcloth5.transform.localScale=new Vector3(1.5f,1.5f,1f);
				}
			}
		}
		// This block runs in the dark stage only and has no press-object check, so any drag over a
		// dark point marks it with scale 1.5. OnUp may then treat that as a pressed point.
		if (evt.pointerOnObject!=null&&AirD.gameObject.activeSelf) {
			if (evt.pointerOnObject.name=="cloth_d") {
				Dcloth6.material=light;
				Dcloth6.transform.localScale=new Vector3(1.5f,1.5f,1f);
			}
			if (evt.pointerOnObject.name=="cloth_1") {
				Dcloth1.material=light;
				Dcloth1.transform.localScale=new Vector3(1.5f,1.5f,1f);
			}
			if (Darrow1.fillAmount==1f&&evt.pointerOnObject.name=="cloth_2") {
				Dcloth2.material=light;
				Dcloth2.transform.localScale=new Vector3(1.5f,1.5f,1f);
			}
			if (Darrow2.fillAmount==1f&&evt.pointerOnObject.name=="cloth_3") {
				Dcloth3.material=light;
				Dcloth3.transform.localScale=new Vector3(1.5f,1.5f,1f);
			}
			if (Darrow3.fillAmount==1f&&evt.pointerOnObject.name=="cloth_4") {
				Dcloth4.material=light;
				Dcloth4.transform.localScale=new Vector3(1.5f,1.5f,1f);
			}
			if (Darrow4.fillAmount==1f&&evt.pointerOnObject.name=="cloth_5") {
				Dcloth5.material=light2;
				Dcloth5.transform.localScale=new Vector3(1.5f,1.5f,1f);
			}
		}
	}
	/// <summary>
	/// Opens the board: shows the point sprites, places child 6 of beizhan2 at a fixed local
	/// position, plays the opening sound and activates beizhan and beizhan2. oneplane is shown
	/// first and then swapped for twoplane if darkpen is already active.
	/// </summary>
	public void Showbg(){
		Cloth1.transform.gameObject.SetActive(true);
		Cloth2.transform.gameObject.SetActive(true);
		Cloth3.transform.gameObject.SetActive(true);
		Cloth4.transform.gameObject.SetActive(true);
		Cloth5.transform.gameObject.SetActive(true);
		Clothd.transform.gameObject.SetActive(true);
		beizhan2.GetChild (6).localPosition = new Vector3 (0.28f, 1.26f, 0);
		
		AudioManager.Instance.PlaySoundEffect("Tools/lv.5/备战图连线小游戏弹窗",1,0);
		beizhan.gameObject.SetActive(true);
		beizhan2.gameObject.SetActive(true);
		oneplane.gameObject.SetActive(true);
		if (darkpen.gameObject.activeSelf) {
			oneplane.gameObject.SetActive(false);
			twoplane.gameObject.SetActive(true);
		}

	}
	/// <summary>
	/// Walks beizhanTip through five points; each wait equals the tween before it, so the moves run
	/// back to back, about 3.5 s counting the first 0.5 s delay. At the end it hides the tip and
	/// moves it to (0.06,1.26) over 0.5 s.
	/// </summary>
	IEnumerator BeizhanTip(){
		yield return new WaitForSeconds (0.5f);
		beizhanTip.gameObject.SetActive(true);
		beizhanTip.DOLocalMove (new Vector3 (0.06f, 0.11f, 0), 0.5f);
		yield return new WaitForSeconds (0.5f);
		beizhanTip.DOLocalMove (new Vector3 (-2.84f, 1.78f, 0), 1);
		yield return new WaitForSeconds (1);
		beizhanTip.DOLocalMove (new Vector3 (-2.4f, 3.2f, 0), 0.5f);
		yield return new WaitForSeconds (0.5f);
		beizhanTip.DOLocalMove (new Vector3 (-0.02f, 2.79f, 0), 0.5f);
		yield return new WaitForSeconds (0.5f);
		beizhanTip.DOLocalMove (new Vector3 (-1.44f, 4.27f, 0), 0.5f);
		yield return new WaitForSeconds (0.5f);
		beizhanTip.gameObject.SetActive(false);
		beizhanTip.DOLocalMove (new Vector3 (0.06f, 1.26f, 0), 0.5f);

	}
	/// <summary>
	/// Reverses Showbg: hides the point sprites, beizhan, beizhan2 and both planes, and plays the
	/// close sound. Arrow fills and the AirW/AirD state are left unchanged.
	/// </summary>
	public void closebz(){
		Cloth1.transform.gameObject.SetActive(false);
		Cloth2.transform.gameObject.SetActive(false);
		Cloth3.transform.gameObject.SetActive(false);
		Cloth4.transform.gameObject.SetActive(false);
		Cloth5.transform.gameObject.SetActive(false);
		Clothd.transform.gameObject.SetActive(false);
		beizhan2.gameObject.SetActive(false);
		AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
		beizhan.gameObject.SetActive(false);
		oneplane.gameObject.SetActive(false);
		twoplane.gameObject.SetActive(false);
	}
}
