/*
 * A button handler that plays the camera sound and places a new PhotoPopUp prefab instance under
 * the Canvas-tagged object.
 */
using UnityEngine;

public class CameraButtonController : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void OnClickButton()
    {
        AudioManager.Instance.PlaySoundEffect("UI/button_camera");
        Transform photoPopUp = Instantiate<Transform>(Resources.Load<Transform>("PhotoPopUp"));

        photoPopUp.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform);
        // The popup is placed 50 units below the canvas centre; the scale is reset because
        // SetParent keeps the world scale by default.
        photoPopUp.transform.localPosition = new Vector3(0f, -50f, 0f);
        photoPopUp.transform.localScale = Vector3.one;
    }
}
