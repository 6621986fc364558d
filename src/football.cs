/*
 * Picks a random target from Vc, which must not be empty, and moves ball there over 1 second while
 * its first child grows to scale 4.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
public class football : MonoBehaviour {
	public Vector3[] Vc;
	public GameObject ball;
	private int targetIndex;
	public bool check=true;
	// Use this for initialization
	void Start () {
		targetIndex=Random.Range(0,Vc.Length);
		StartCoroutine(Move());
	}
		
	
	// Update is called once per frame
	void Update () {
	}
	IEnumerator  Move(){
		ball.transform.GetChild(0).DOScale(4,1f);
		// check is read when the move finishes, so clearing it during the flight keeps this object
		// alive.
		ball.transform.DOLocalMove(Vc[targetIndex],1f,false).OnComplete(()=>{ if(check){Destroy(gameObject);}});
		yield return null;
		
	
	}
	
}
