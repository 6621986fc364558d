/*
 * Controls a dragged tool that, every seventh frame, checks whether point tt is within 0.5 units
 * of the ball. On contact it disables dragging, plays a DOTweenAnimation and a looping sound, and
 * schedules fun to run 2 seconds later. fun sends the tool back and moves the ball one step
 * through its child-object states.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Tool2controller : BaseTool {
	public SpriteRenderer ball;
	public Transform tt;
	public Sprite ball2;
    int m_FrameCount;
    private UGUIDrag drag;
	public UGUIDrag tool3U;
	private DOTweenAnimation mydt;
	public Transform layer;
	public Transform Tip;
	public Transform ok1;
	public Transform tool3part1;
	public Transform tool3part2;
	public ParticleSystem over;
    void Start () {
	  drag = GetComponent<UGUIDrag>();
	  mydt=GetComponent<DOTweenAnimation>();
   }
	
    void Update () {
	if (m_FrameCount % 7 == 0)
        {
            float distance = Vector2.Distance(tt.position,ball.transform.position);
					// Requiring drag.enabled means contact fires only once until fun turns
					// dragging back on by re-enabling raycasting.
					if (ball && ball.gameObject.activeSelf&& distance<=0.5f&&drag.enabled)
					{
						
						drag.enabled=false;
						mydt.DOPlay();
						Tip.gameObject.SetActive(false);
						
						 AudioManager.Instance.PlayMusic("UI/Tools/acneneedle_pick", 1f, true, false);
						Invoke("fun",2);
					}
        }
        m_FrameCount++;
    }
	
	public void fun(){
	mydt.DOPause();
	    drag.BackPosition();
	   // The three checks advance one step per call. With both children inactive, the sprite
	   // becomes ball2 and child 0 appears. With child 0 active, it is swapped for child 1. With
	   // child 1 active, it is destroyed and tool 3 is unlocked. Destroy takes effect at the end
	   // of the frame, so the last check still sees child 1 as active.
	   if(ball.transform.GetChild(1).gameObject.activeSelf)
		{
			Destroy(ball.transform.GetChild(1).gameObject);
			over.Play();
			AudioManager.Instance.PlaySoundEffect("UI/blink", 1f, 0f);
			ok1.gameObject.SetActive(true);
			GetComponent<Image>().raycastTarget=false;
			tool3part1.GetComponent<Image>().color=new Color(1,1,1,1f);
			tool3part2.GetComponent<Image>().color=new Color(1,1,1,1f);
			tool3U.enabled=true;
			
			
		}
	   if(ball.transform.GetChild(0).gameObject.activeSelf){
		  ball.transform.GetChild(0).gameObject.SetActive(false);
		  ball.transform.GetChild(1).gameObject.SetActive(true);
		  
		  GetComponent<Image>().raycastTarget=true;
	   }
	   if(!ball.transform.GetChild(1).gameObject.activeSelf){
		ball.sprite=ball2;
		ball.transform.GetChild(0).gameObject.SetActive(true);
		GetComponent<Image>().raycastTarget=true;
		}
		AudioManager.Instance.StopMusicByPath("UI/Tools/acneneedle_pick");
	}
}
