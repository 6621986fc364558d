/*
 * Runs a timed ball-tapping round. Update advances a per-second countdown in the time text while
 * myflag is set. Tapping a playball moves it away, destroys it and raises both score texts.
 * Tapping a ball instead reveals the tankuang set, once no begin-tagged object exists. Pause and
 * Continue stop and resume the countdown and the ball T tweens together. Score and timer state are
 * static and outlive a scene, so Start resets them.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class hitfootball : MonoBehaviour {

    public static int scores = 0;
    public static bool myflag = true;
    public static bool isplay = true;

    public Text sis;
    public Text bro;
    public Text time;
    public Text countsdown;
    public Bone2D.Armature bg;
    public Bone2D.Armature Alxe;
    public static int mycount = 0;
    public static int brocount = 0;
    public static float b = 0;
    public static float c = 0;
    private int secondsLeft;
    private float spareTimer1 = 0;
    private float spareTimer2 = 0;
    private float spareTimer3 = 0;
    public Transform hand;
    public Transform close;
    public Transform chose;
    public Transform paushGameMask;
    public Transform texttopR;
    public GameObject[] tankuang;
    AnimEvent1 animEvent;
    GameObject[] ballT;
    string[] ballmusic = new string[3];
    // Use this for initialization
    void Start() {
        b = 0;
        c = 0;
        spareTimer1 = 0;
        spareTimer2 = 0;
        spareTimer3 = 0;
        scores = 0;
        mycount = 0;
        brocount = 0;
        animEvent = new AnimEvent1();
        ballmusic[0] = "common/male_cool";
        ballmusic[1] = "common/male_nice";
        ballmusic[2] = "common/male_oops";
        myflag = true;
        isplay = true;
    }

    // Update is called once per frame
    void Update() {
        if (myflag) {
            countdown();
        }
    }
    //移除手势
    public void Deshand()
    {

        Destroy(hand.gameObject);
    }
    //当球触发并点击时发生
    void OnClick(SpriteLayerInputManager.TouchEvent evt)
    {

        if (evt.pressObject.name == "playball")
        {
            AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
            // OnComplete runs a second later, by which time the countdown may have changed
            // time.text. Points are only counted while that text parses to more than 1. Example:
            // mycount 4, brocount 2 and time 10 give bro 7 and sis 5.
            evt.pressObject.transform.parent.transform.GetComponent<football>().check = false;
            //球笑脸下降后销毁,并且判断数字后面生成数字自增，判断是否达到15此小朋友自增
            evt.pressObject.transform.parent.DOLocalMove(new Vector3(0.05f, -2.45f, 0f), 1f).OnComplete(delegate
            {
                int count = mycount + brocount;
                Destroy(evt.pressObject.transform.parent.gameObject);
                if (int.Parse(time.text) - 1 > 0)
                {
                    count++;
                    bro.text = count.ToString();
                    sis.text = (++mycount).ToString();

                }
                scores = mycount;
                bg.animIndex = 0;
                //判断几次发声,随机播放一个声音进行播放
                if (sis.text == "1" || sis.text =="3" || sis.text == "5" || sis.text == "8" || sis.text == "11" || sis.text == "15" || sis.text=="18" || sis.text == "20")
                {
                    // Random.Range with int bounds excludes the upper one, so the index is 0 to 2.
                    // If no point was scored, sis keeps its old text, so a listed count can
                    // trigger this again.
                    AudioManager.Instance.PlaySoundEffect(ballmusic[Random.Range(0, 3)]);
                }
                AudioManager.Instance.PlaySoundEffect("UI/logohit",1,0.1f);
            });
            
            //球笑脸放大
            evt.pressObject.transform.DOScale(2, 1);
        }
        //当球触发并点击时发生的
        if (evt.pressObject.name == "ball")
        {
            //生成正确的答案区域
            if (GameObject.FindGameObjectWithTag("begin") == null)
            {
                close.gameObject.SetActive(true);
                AudioManager.Instance.PlaySoundEffect("Tools/lv.1/细针", 1, 1);
                AudioManager.Instance.PlaySoundEffect("UI/pop_up_close");
                evt.pressObject.SetActive(false);
                for (int i = 0; i < tankuang.Length; i++)
                {
                    tankuang[i].SetActive(true);
                    tankuang[i].transform.DOScale(1, 0.5f);
                }
            }
        }
    }

    
    //倒计时
    void countdown()
    {

        // Frames in which any of the three texts' grandparents is inactive add nothing to c, so
        // that time is not counted.
        if (sis.transform.parent.parent.gameObject.activeSelf && time.transform.parent.parent.gameObject.activeSelf && bro.transform.parent.parent.gameObject.activeSelf)
        {

            c += Time.deltaTime;
            // c accumulates frame time and b holds c as it was at the last tick, so a tick fires
            // after a full second. Example: the first tick at c about 1.0 with b 0 shows 29; b
            // then becomes c, so the next tick shows 28.
            if (b + 1 <= c)
            {
                //每隔1秒自减1,如果小于0就等于30秒
                secondsLeft = 29 - (int)b;
                time.text = secondsLeft.ToString();
                if (secondsLeft < 0)
                {
                    secondsLeft = 30;
                }

                b = c;
                //当秒数模6余0时
                if (secondsLeft % 6 == 0)
                {
                    //每6次和0等于1次小朋友加1
                    brocount += 1;
                }
            }
        }

    }
    //暂停游戏
    public void PauseGame()
    {
        ballT = GameObject.FindGameObjectsWithTag("ball T");
        //循环暂停球
        for (int i = 0; i < ballT.Length; i++)
        {
            ballT[i].transform.DOPause();
            ballT[i].transform.GetChild(0).GetComponent<DOTweenAnimation>().DOPause();
        }
        // Clearing myflag stops Update from calling countdown, so c stops growing and the timer
        // resumes at the same point.
        myflag = false;
        paushGameMask.gameObject.SetActive(true);
    }
    //继续游戏
    public void ContinueGame()
    {
        myflag = true;
        isplay = true;
        paushGameMask.gameObject.SetActive(false);
        StartCoroutine(animEvent.AnimPlayball(Alxe));
        ballT = GameObject.FindGameObjectsWithTag("ball T");
        //循环播放球
        for (int i = 0; i < ballT.Length; i++)
        {
            ballT[i].transform.DOPlay();
            ballT[i].transform.GetChild(0).GetComponent<DOTweenAnimation>().DOPlay();
        }
    }
    //控制播放
    void OnApplicationPause(bool pauseStatus)
    {
        // Unity passes true when the application is paused. The round is paused only while
        // texttopR is shown and the time Text is enabled.
        if (pauseStatus && texttopR.gameObject.activeSelf && time.enabled)
        {
            PauseGame();
        }
    }
}
