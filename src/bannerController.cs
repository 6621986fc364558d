/*
 * Keeps this GameObject alive across scene loads and active from its first frame.
 */
using UnityEngine;

public class bannerController : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    void Start()
    {
        transform.gameObject.SetActive(true);

    }

    void Update()
    {

    }

    
}
