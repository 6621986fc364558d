/*
 * Controls the pump tool. Every seventh frame it checks whether tt is within 0.5 units of the
 * ball; on contact it disables dragging, swaps Tip for Tip2, moves tool2tag with trigger and
 * enables tap input. A tap on "daqi" runs DOTweentodo: a 2-second animation with a looping sound,
 * followed by fun. fun picks the ball's next sprite from the name of its current one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
public class Tool3controller : MonoBehaviour {
    int m_FrameCount;
	public Transform ball;
	public Transform Tip;
	public Transform Tip2;
	public Transform tt;
	public Transform ok2;
	public Transform mask;
	public Transform tool2R;
	private UGUIDrag drag;
	public Sprite ballqi;
	public Sprite ballnew;
	public UGUIDrag toweldrag;
	public DOTweenAnimation mydt;
	public ParticleSystem over;
	public RectTransform tool2tag;
    void Start () {
	    drag=GetComponent<UGUIDrag>();
	}
    void Update () {
	if (m_FrameCount % 7 == 0)
        {
            float distance = Vector2.Distance(tt.position,ball.transform.position);
					if (ball && ball.gameObject.activeSelf&& distance<=0.5f&&drag.enabled)
					{
						drag.enabled=false;
						Tip.gameObject.SetActive(false);
						Tip2.gameObject.SetActive(true);
						trigger();
						GetComponent<SpriteLayerInputManager>().enabled =true;
					}
					// While Tip is shown, tool 2 no longer takes raycasts and ok2 is still hidden,
					// the ball and Tip are drawn on the "UI" sorting layer; fun moves them back to
					// "Default".
					if(Tip.gameObject.activeSelf&&!tool2R.GetComponent<Image>().raycastTarget&&!ok2.gameObject.activeSelf)

					{
					   ball.GetComponent<SpriteRenderer>().sortingLayerName="UI";
				       Tip.GetComponent<SpriteRenderer>().sortingLayerName="UI";
					}
        }
        m_FrameCount++;
    }
	public void fun(){
	  // The two checks compare exact sprite asset names, and a sprite matching neither name leaves
	  // every state unchanged. The "ball_2" branch finishes the step: it shows ok2, enables the
	  // towel drag and turns this tool's raycasting off.
	  if(ball.GetComponent<SpriteRenderer>().sprite.name=="ball_2")
		{
		ball.GetComponent<SpriteRenderer>().sprite=ballnew;
		ball.GetComponent<SpriteRenderer>().sortingLayerName="Default";
			Tip.GetComponent<SpriteRenderer>().sortingLayerName="Default";
		ball.GetChild(1).transform.gameObject.SetActive(true);
		over.Play();
			AudioManager.Instance.PlaySoundEffect("UI/blink", 1f, 0f);
		ok2.gameObject.SetActive(true);
		mask.GetComponent<Image>().color=new Color(1,1,1,1f);
		toweldrag.enabled=true;
			AudioManager.Instance.PlaySoundEffect("Tools/lv.1/毛巾", 1f, 0.5f);
		drag.BackPosition();
		GetComponent<Image>().raycastTarget=false;
			Tip2.gameObject.SetActive(false);
		GetComponent<SpriteLayerInputManager>().enabled =false;
		}
	 if(ball.GetComponent<SpriteRenderer>().sprite.name=="ball_3")
		{
		ball.GetComponent<SpriteRenderer>().sprite=ballqi;
			toweldrag.enabled=false;
		GetComponent<Image>().raycastTarget=true;
		}
    }
	public void trigger(){
		// Places tool2tag at a fixed anchored position, rotated -50 degrees around z.
		tool2tag.anchoredPosition=new Vector2(-353.57f,86.86f);
		tool2tag.localEulerAngles=new Vector3(0,0,-50);
	}
	/// <summary>
	/// Any press starts the swab loop and disables input, but only a press on "daqi" starts the
	/// tween.
	/// </summary>
	void OnClick(SpriteLayerInputManager.TouchEvent evt) {
			AudioManager.Instance.PlayMusic("Tools/lv.1/swab", 1f, true, false);
		Tip2.gameObject.SetActive(false);
		GetComponent<SpriteLayerInputManager>().enabled=false;
		if(evt.pressObject.name=="daqi")
		{		
		StartCoroutine(DOTweentodo());
		}
	
	}
	public IEnumerator DOTweentodo(){
		mydt.DOPlay();
		yield return new WaitForSeconds(2);
		mydt.DOPause();
			AudioManager.Instance.StopMusicByPath("Tools/lv.1/swab");
		// Input and Tip2 are turned back on before fun runs; the "ball_2" branch of fun then turns
		// them off again.
		GetComponent<SpriteLayerInputManager>().enabled=true;
		Tip2.gameObject.SetActive(true);
		fun();
	}

}
