/*
 * Handles the map page's back button: it plays a click sound and asks for confirmation, and once
 * the player confirms, it disables itself and spawns a loading object aimed at the Map scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// 地图页面返回键控制脚本
/// </summary>
public class MapButtonController : MonoBehaviour 
{
    public GameObject banner;

    void Start () 
    {
    }

    /// <summary>
    /// 返回键被点击事件
    /// </summary>
    public void OnClickButton()
    {
        // The banner is shown only when the active scene is named Module3, and other scenes leave
        // it as it is.
        if (SceneManager.GetActiveScene().name == "Module3")
        {
            banner.SetActive(true);
        }
        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1f, 0f);
        BackMapAlertPopController alert = BackMapAlertPopController.CreateAlert();
        alert.Show((bool value) =>//点击返回并处理的结果
        {
            if(value)//点击确定后
            {
                this.enabled = false;

                Loading loading = GameObject.Instantiate<Loading>(Resources.Load<Loading>("Loading"));

                loading.nextScene = "Map";
            }
        });
    }
}
