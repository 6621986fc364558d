/*
 * Drives a pen cursor that follows the mouse, plus a looping completion sound. Each frame penD
 * moves to the pointer, and its image and first child are shown or hidden depending on where it
 * sits. The raycastTarget flag on its Image acts as a mode switch: while it is true, the loop
 * started by PlaySound is stopped every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class penBGM : MonoBehaviour
{

    public Transform penD;
    public Transform ok6;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mp.z = penD.transform.position.z;
        penD.transform.position = mp;
        // Outside the local box x -62.15..420.4, y -427.7..-132.4 the image is hidden. For
        // example, x 500 hides it, and hides the child too only when raycastTarget is true.
        if (penD.transform.localPosition.x > 420.4f || penD.transform.localPosition.x < -62.15f || penD.transform.localPosition.y > -132.4f || penD.transform.localPosition.y < -427.7f)
        {
            penD.GetComponent<Image>().enabled = false;
            if (penD.GetComponent<Image>().raycastTarget == true)
            {
                penD.GetChild(0).gameObject.SetActive(false);
            }
        }
        else
        {
            penD.GetComponent<Image>().enabled = true;
            penD.GetChild(0).gameObject.SetActive(true);
        }

        if (penD.GetComponent<Image>().raycastTarget == false)
        {
            // With raycastTarget off, a second box x -184.2..295, y -254.5..45.6 decides the child
            // instead, overriding the result above.
            if (penD.transform.localPosition.x > 295f || penD.transform.localPosition.x < -184.2f || penD.transform.localPosition.y > 45.6 || penD.transform.localPosition.y < -254.5f)
            {
                penD.GetChild(0).gameObject.SetActive(false);
            }
            else
            {
                penD.GetChild(0).gameObject.SetActive(true);
            }
        }
        if (penD.GetComponent<Image>().raycastTarget == true)
        {
            AudioManager.Instance.StopMusicByPath("SFX/docomplete");
        }

    }

    public void PlaySound()
    {
        if (!ok6.gameObject.activeSelf)
        {
            ok6.gameObject.SetActive(true);
        }
        AudioManager.Instance.PlayMusic("SFX/docomplete",loop:true);
    }
}
