/*
 * Loops an armature's play-ball animation during a 30-second round and restarts the round when
 * counttime reads "0". Update polls both Text fields every frame and sets the static flags on
 * hitfootball, while AnimPlayball sets animIndex 9 once a second for as long as hitfootball.myflag
 * and hitfootball.isplay both hold.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class AnimEvent1 : MonoBehaviour {
    private Transform Air;
    public Text counttime;
    public Text time;
    public Bone2D.Armature Alxe;

    // Use this for initialization
    void Start () {
        time.text = "30";
        StartCoroutine(AnimPlayball(Alxe));
    }
	
	// Update is called once per frame
	void Update () {
        // Once the count drops below 1 the round ends, and clearing isplay makes AnimPlayball stop
        // at its next check.
        if (int.Parse(time.text) < 1)
        {
            time.enabled = false;
            hitfootball.isplay = false;
        }
        if (counttime.text == "0")
        {
            time.enabled = true;
            time.text = "30";
            hitfootball.b = 0;
            hitfootball.c = 0;
            hitfootball.isplay = true;
            StartCoroutine(AnimPlayball(Alxe));
            // Setting "3" keeps this branch from firing again on the next frame.
            counttime.text = "3";
        }
    }
    public void PlayAndCreatball()
    {
        StartCoroutine(AnimPlayball(Alxe));
    }

    public void Standby()
    {
        this.transform.GetComponent<Bone2D.Armature>().animIndex = 7;
    }

    public void Clonefotball()
    {
        Air = GameObject.FindGameObjectWithTag("football").transform;
        Instantiate(Resources.Load<GameObject>("Air_playball"), Air);
    }

    public IEnumerator AnimPlayball(Bone2D.Armature AR)
    {
        if (hitfootball.myflag && hitfootball.isplay)
        {
            AR.animIndex = 9;
            yield return new WaitForSeconds(1);
            // Unity runs the nested enumerator as a sub-coroutine, so the flags are checked again
            // after each second.
            yield return AnimPlayball(AR);
        }
    }


}
