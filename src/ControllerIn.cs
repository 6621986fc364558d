/*
 * Destroys one active object tagged "banner" on wake, if found, then activates the banner assigned
 * to this component on start.
 */
using UnityEngine;

public class ControllerIn : MonoBehaviour
{
    public GameObject banner;

    private void Awake()
    {
        if(GameObject.FindGameObjectWithTag("banner")!=null)
        {
            Destroy(GameObject.FindGameObjectWithTag("banner"));
        }
    }
    // Use this for initialization
    void Start ()
    {
        banner.SetActive(true);
    }
}
