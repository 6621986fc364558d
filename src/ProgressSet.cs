/*
 * Each frame, shows the Progess bar only while the towel's Image is not a raycast target.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ProgressSet : MonoBehaviour {
	public UGUIDrag towel;
	public Transform Progess;
	void Start(){
	}
	// Update is called once per frame
	void Update()
	{
		if(!towel.transform.GetComponent<Image>().raycastTarget)
		{
			Progess.gameObject.SetActive(!towel.transform.GetComponent<Image>().raycastTarget);
		}
		if(towel.transform.GetComponent<Image>().raycastTarget)
		{
		   Progess.gameObject.SetActive(!towel.transform.GetComponent<Image>().raycastTarget);	
		}
		// The first child's fill tracks the towel's ScribbleCleanTool.Progress; Unity clamps
		// fillAmount to the range 0 to 1.
		Progess.GetChild(0).GetComponent<Image>().fillAmount = (towel.transform.GetComponent<ScribbleCleanTool> ().Progress);

	}
	public void VO(){
	}
}
