using UnityEngine;

public class AlexAnim : MonoBehaviour {
    public SpriteRenderer foram_r;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void StartAnim()
    {
        // A higher sorting order draws this sprite above siblings while the animation plays, and
        // EndtAnim sends it back behind them.
        foram_r.sortingOrder = -1;
    }
    public void EndtAnim()
    {
        foram_r.sortingOrder = -5;
    }
}
