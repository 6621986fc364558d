/*
 * Drives the map's module menus. Awake dims every entry but the first, and Start sets colours and
 * colliders from UnlockManager's unlocked map level. ShowMenus, started by MapSceneScript after
 * loading, fades in a newly unlocked map passed through BasePageManager.sharedData. OnClick maps a
 * tapped object's name to a module scene, and LoadLevel spawns the loading screen while animating
 * the icon. The arrays menus, menuMats and levetTexts run in parallel, so entry i stands for level
 * i+1.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MapViewController : MonoBehaviour
{

    [Space]
    public Transform menuContainer;
    public SpriteRenderer menuBg;
    public Transform[] menus;

    public SpriteRenderer[] levetTexts;
    public Bone2D.Armature[] menuMats;
    public ParticleSystem menuParticle;

    /// <summary>
    /// Set in Start when sharedData carries "UnlockedMap", and read later by UnlockMapEffect.
    /// </summary>
    private bool m_haveUnlockMap=false;
    /// <summary>
    /// Holds the 1-based level number of the newly unlocked map, clamped to menus.Length.
    /// </summary>
    private int m_currentUnlockMap;
    private Color m_LockedColor = new Color(0.25f, 0.25f, 0.25f, 1.0f);
    private void Awake()
    {

        // The loop starts at 1, so the first entry keeps its normal colour.
        for (int i = 1; i < menuMats.Length; i++)
        {
            menuMats[i].color = m_LockedColor;
            menuMats[i].GetComponentInChildren<Animator>().Play("standby");
            levetTexts[i].color=m_LockedColor;
        }

    }

    public void Init()
    {

    }


    // Use this for initialization
    void Start()
    {
        int unlockMapLevel = UnlockManager.instance.GetUnlockMapLevel ();

        if (BasePageManager.sharedData.ContainsKey ("UnlockedMap"))
        {
            m_currentUnlockMap = (int)BasePageManager.sharedData ["UnlockedMap"];
            // Removing the key means the unlock effect plays only on the first map visit after an
            // unlock.
            BasePageManager.sharedData.Remove ("UnlockedMap");
            m_haveUnlockMap = true;

            if(m_currentUnlockMap > menus.Length)
            {
                m_currentUnlockMap = menus.Length;
            }

            // The new map's collider stays off until UnlockMapEffect turns it on.
            menus[m_currentUnlockMap-1].GetComponent<Collider2D>().enabled = false;

            // Earlier levels follow unlockMapLevel. For example, with m_currentUnlockMap 3 and
            // unlockMapLevel 2, indices 0 and 1 are whitened and enabled.
            for (int i = 0; i < m_currentUnlockMap-1; i++)
            {
                if (i < unlockMapLevel)
                {
                    menuMats[i].color = Color.white;
                    levetTexts[i].color=Color.white;
                    menus[i].GetComponent<Collider2D>().enabled = true;
                }
                else
                {
                    menus[i].GetComponent<Collider2D>().enabled = false;
                    menuMats[i].color = m_LockedColor;
                    levetTexts[i].color=m_LockedColor;
                }
            }

            // Colliders are turned off from the new map up to index 5, which requires menus to
            // hold at least six entries.
            for(int i = m_currentUnlockMap-1; i < 6; i++)
            {
                menus[i].GetComponent<Collider2D>().enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < menus.Length; i++)
            {
                if (i < unlockMapLevel)
                {
                    menuMats[i].color = Color.white;
                    levetTexts[i].color=Color.white;
                    // Only levels below the highest unlocked one get their collider enabled here;
                    // the highest is whitened but keeps its scene setting. For example, with
                    // unlockMapLevel 3, indices 0 and 1 are enabled and index 2 is only whitened.
                    if(i < unlockMapLevel-1)
                    {
                        menus[i].GetComponent<Collider2D>().enabled = true;
                    }

                }
                else
                {
                    menus[i].GetComponent<Collider2D>().enabled = false;
                    menuMats[i].color = m_LockedColor;
                    levetTexts[i].color=m_LockedColor;

                }
            }

        }



    }

    public IEnumerator ShowMenus()
    {

        yield return new WaitForSeconds(0.1f);
        UnlockMapEffect();
        // RandomAnim repeats every 5 seconds after a 1-second start; CancelInvoke in LoadLevel
        // stops it.
        InvokeRepeating("RandomAnim", 1, 5);
    }

    private void RandomAnim()
    {
        string animName = string.Empty;
        // Gives a 20% chance to each of three names, and no name when the value is 0.4 or less.
        float rand = Random.value;
        if (rand > 0.8f)
        {
            animName = "standby_1";


        }
        else if (rand > 0.6f)
        {
            animName = "standby_2";


        }
        else if (rand > 0.4f)
        {
            animName = "standby_3";


        }
    }

    private void UnlockMapEffect()
    {
        if(m_haveUnlockMap)
        {
            // The colour is reset to locked grey first, so DOColor fades it from grey to white
            // over 0.5 seconds.
            menuMats[m_currentUnlockMap - 1].color = m_LockedColor;
            menuMats[m_currentUnlockMap - 1].DOColor(Color.white, 0.5f);
            levetTexts[m_currentUnlockMap - 1].color = m_LockedColor;
            levetTexts[m_currentUnlockMap - 1].DOColor(Color.white, 0.5f);
            menus[m_currentUnlockMap - 1].GetComponent<Collider2D>().enabled = true;
            // Expects a child named UnlockParticle under the menu.
            ParticleSystem particle = menus[m_currentUnlockMap - 1].Find("UnlockParticle").GetComponent<ParticleSystem>();
            particle.Play();
            AudioManager.Instance.PlaySoundEffect("UI/congratulations", 1.0f, 0);
        }


    }

    /// <summary>
    /// The tapped object's name selects the module scene and level number; any other name does
    /// nothing.
    /// </summary>
    private void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {
        string name = evt.pointerOnObject.name;
        switch (name)
        {
            case "football":
                AudioManager.Instance.PlaySoundEffect("map/map - soccer practice",1.0f, 0);	
                LoadLevel("Module1", evt.pointerOnObject.transform, 1);
                break;
            case "treatment":
                AudioManager.Instance.PlaySoundEffect("map/map - Emergency Treatment",1.0f, 0);
                LoadLevel("Module2", evt.pointerOnObject.transform, 2);
                break;
            case "banner":
                AudioManager.Instance.PlaySoundEffect("map/map - Banner Design",1.0f, 0);
                LoadLevel("Module3", evt.pointerOnObject.transform, 3);
                break;
            case "makeup":
                AudioManager.Instance.PlaySoundEffect("map/map - Cheering Dress Up",1.0f, 0);
                LoadLevel("Module4", evt.pointerOnObject.transform, 4);
                break;
            case "dressup":
                AudioManager.Instance.PlaySoundEffect("map/map - Pre-round Setup",1.0f, 0);
                LoadLevel("Module5", evt.pointerOnObject.transform, 5);
                break;
            case "match":
                AudioManager.Instance.PlaySoundEffect("map/map - Game Time",1.0f, 0);
                LoadLevel("Module6", evt.pointerOnObject.transform, 6);
                break;
        }




    }

    private void LoadLevel(string levelName, Transform btn, int level)
    {

        // This counter feeds MapSceneScript's rate prompt.
        MapSceneScript.m_BackTimes++;

        AudioManager.Instance.PlaySoundEffect("anniu_katong5", 1.0f, 0);
        CancelInvoke();
        Loading loading = Instantiate(Resources.Load<Loading>("Loading"));
        loading.delay = 2.25f;
        loading.nextScene = levelName;
        // The particle is moved onto the tapped button and centred there, so it bursts in place
        // when the icon's final scale finishes.
        menuParticle.transform.SetParent(btn.transform);
        menuParticle.transform.localPosition = Vector3.zero;

        // level text;
        Transform text = levetTexts[level - 1].transform;
        // DOKill stops earlier tweens on the text, so repeated taps don't stack scale tweens.
        text.DOKill();
        Sequence seq = DOTween.Sequence();
        seq.Append(text.DOScale(1.3f, 0.2f));
        seq.Append(text.DOScale(1.1f, 0.2f));
        seq.Play();

        // level icon;
        Sequence iconSeq = DOTween.Sequence();
        iconSeq.Append(btn.DOScale(1.2f, 0.2f));
        iconSeq.Append(btn.DOScale(1.3f, 0.2f));
        iconSeq.Play();
        iconSeq.OnComplete(() =>
        {
            btn.DOScale(1.5f, 0.5f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                menuParticle.Play();
				AudioManager.Instance.PlaySoundEffect("UI/blink",1.0f,0);
            });
            
        });


    }

    void OnDestroy()
    {

        for (int i = 1; i < menuMats.Length; i++)
        {
            menuMats[i].color = m_LockedColor;
        }
    }
}
