/*
 * Controls the towel tool that wipes away scribble. Update swaps two child towel images, and turns
 * the UGUIDrag off or on depending on the child count and on whether the ok markers are shown.
 * Check runs every frame: once the scribble progress reaches 1 while the countdown text is hidden,
 * it plays effects, sends the tool back, shrinks away the objects tagged "close" and shows hittip.
 * Onclickhittip then shows the countdown, and reduce reveals LeftTop, RightTop and Alex after
 * about 3 seconds.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

using DG.Tweening;
public class Tool1controller : MonoBehaviour {
    public ParticleSystem particle;
    GameObject towel;
    GameObject towel1;
    public Vector3 tf;
    ScribbleCleanTool scribble;
    public Transform ball;
    public Transform Aircount;
    public Transform LeftTop;
    public Transform RightTop;
    public Transform Alex;
    public Transform closeT;
    public Transform AirhitAlex;
	public Transform photobutton;
	public Transform ok1;
	public Transform ok2;
	public Transform hittip;
    GameObject[] closeObjects;
    private Text countText;
    private UGUIDrag drag;
	private Image image;
	private bool towelVo=true;
    void Start () {
       // Expects child 0 and child 1 to be the two towel images; tf keeps towel1's starting scale,
       // which Update compares against each frame.
       towel = this.transform.GetChild(0).gameObject;
       towel1= this.transform.GetChild(1).gameObject;
       tf = towel1.GetComponent<RectTransform>().localScale;
       scribble = GetComponent<ScribbleCleanTool>();
        // Collected once at Start; FindGameObjectsWithTag returns only active objects, so objects
        // that are inactive or tagged later are not included.
        closeObjects = GameObject.FindGameObjectsWithTag("close");
        countText = Aircount.GetChild(0).GetComponent<Text>();
        drag = GetComponent<UGUIDrag>();
		image=GetComponent<Image>();
    }
	
    void Update () {
        Check();
        // These checks run in sequence within one frame, so a later block can override what an
        // earlier one set.
        if (towel.activeSelf)
        {
            towel1.SetActive(false);
        }
        if (!transform.GetComponent<Image>().raycastTarget)
        {
            towel1.SetActive(true);
            towel.SetActive(false);

        }
        if (tf == towel1.GetComponent<RectTransform>().localScale)
        {
            towel.SetActive(true);
		}
		// Drag is turned off while a fourth child exists and turned back on only with three
		// children and both ok markers visible. Any other child count leaves it as it was.
		if (this.transform.GetChildCount() == 4)
		{
			drag.enabled = false;
		}
		if(this.transform.GetChildCount() == 3 && ok1.gameObject.activeSelf && ok2.gameObject.activeSelf)
		{
			drag.enabled = true;
		}
	
    }
	public void Check(){
		// A hidden countText means no countdown is running.
		if (scribble.Progress >= 1 && !countText.transform.gameObject.activeSelf)
		{

			particle.Play();
			// particle.Play repeats while the condition holds, but towelVo lets the blink sound
			// play only once for this component.
			if(towelVo)
			{
			AudioManager.Instance.PlaySoundEffect("UI/blink", 1f, 0f);
			towelVo=false;
			}

			AirhitAlex.gameObject.SetActive(false); ;
			closeT.gameObject.SetActive(false);
			if (image.raycastTarget)
			{
	
			   // Resetting Progress to 0 makes the outer condition false again, so this one-time
			   // completion work does not repeat on the next frame.
			   scribble.Progress = 0;
			   image.raycastTarget = true;

			   drag.BackPosition();
			   for (int i = 0; i < closeObjects.Length; i++)
			   {
				   GameObject target = closeObjects[i];
				   // target is declared inside the loop, so each OnComplete callback deactivates
				   // its own object.
				   target.transform.DOScale(0, 0.5f).OnComplete(() =>{target.SetActive(false);});
				
			   }

			   photobutton.gameObject.SetActive(false);
			
			   hittip.DOScale(0.3f,1);
			}

		}
	}
	public void Onclickhittip(){
		
		Aircount.GetChild(0).gameObject.SetActive(true);
		
		StartCoroutine(reduce());
		
		hittip.gameObject.SetActive(false);
		
	}
	
    public  void fun(){

        towel.SetActive(true);
    }
		
	
	
    public void close()
    {
		   AudioManager.Instance.PlaySoundEffect("UI/pop_up_close", 1f, 0f);
          ball.gameObject.SetActive(true);
          closeT.gameObject.SetActive(false);
          for (int i = 0; i < closeObjects.Length; i++)
          {
              GameObject target = closeObjects[i];
              target.transform.DOScale(0, 0.5f).OnComplete(() => { target.SetActive(false); });
				
          }
    }
	
	
	public void ChoseYESorNO(){
		StartCoroutine(reduce());
	}
	
	/// <summary>
	/// countText shows 2 and then 1, one second apart; at the end it is set to "3" and hidden, so
	/// the next run starts from 3.
	/// </summary>
	private IEnumerator reduce(){
		AudioManager.Instance.PlaySoundEffect("football/3", 1f, 0f);
		Aircount.transform.DOScale(0,1);
		yield return new WaitForSeconds(1);
		countText.text="2";
		AudioManager.Instance.PlaySoundEffect("football/2", 1f, 0f);
		Aircount.transform.localScale=new Vector3(1,1,1);
		Aircount.DOScale(0,1);
		yield return new WaitForSeconds(1);
		countText.text="1";
		Aircount.transform.localScale=new Vector3(1,1,1);
		Aircount.DOScale(0,1);
		AudioManager.Instance.PlaySoundEffect("football/1", 1f, 0f);
		yield return new WaitForSeconds(1);
		countText.text="3";
		countText.transform.gameObject.SetActive(false);
		LeftTop.gameObject.SetActive(true);
		RightTop.gameObject.SetActive(true);
		Alex.gameObject.SetActive(true);
	}
}
