/*
 * Drives the intro pages: a loading page whose fill bar runs through a chain of RandomLoad steps,
 * an optional story slideshow that advances on tap or after three seconds, and a second tip
 * loader. Each step's tween calls GetData or GetData02 from OnComplete. Those methods pop the
 * front of inspector lists and flip the shared state field, so progress and delay steps alternate
 * and each list is used up once. Timer fields record real time per page and are reported when a
 * page is left, so each Start must come before its End.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryControl02 : MonoBehaviour
{
    /// <summary>
    /// 八荣八耻
    /// </summary>
    public GameObject baRongBaChi;
    [Header("八荣八耻显示时间")] public float baRongTime = 2;
    public GameObject LoadProcessObj;
    public GameObject LoadResObj;
    public Image LoadProcess;
    public Transform LoadImage;
    [Header("旋转速度")] public float RotateSpeed = 100;
    public GameObject Btn_start;
    public Text LoadText;
    /// <summary>
    /// Steps are taken from index 0 and removed by GetData, so after one full chain this list and
    /// delayTimeList are empty and cannot replay until the component is recreated.
    /// </summary>
    [Header("模拟加载的进度")] public List<RandomLoad> loadProcessList;
    [Header("模拟延迟的时间")]
    public List<RandomLoad> delayTimeList;
    /// <summary>
    /// Indexed by _curTipIndex. ShowLoadRes reads entry _curTipIndex, so the list needs at least
    /// one item, and the end-of-load step fires once _curTipIndex reaches its Count.
    /// </summary>
    [Header("加载资源的提示")] public List<string> LoadTipsList;
    private int _curTipIndex;
    public Text Loadtip; 
    private int
        state; //1:表示去延迟加载 0:表示去模拟加载
    /// <summary>
    /// Each timer marks the real time spent on one page, named by the letter passed to
    /// MyTool.pageToPage when it is ended.
    /// </summary>
    private Timer a_timer = new Timer();
    private Timer b_timer = new Timer();
    private Timer c_timer = new Timer();
    private Timer d_timer = new Timer();
    private Timer f_timer = new Timer();

    // 剧情图片，只适用于1080p和2K
    public GameObject StoryLineObj;
    [Header("显示出来的时间")]
    public float showTime = 0.5f;
    [Header("隐去的时间")]
    public float hideTime = 0.5f;
    private int _curStoryIndex;
    [Header("Story")]
    public Image StorySprite;
    [Header("要显示的剧情图片")]
    public List<Sprite> StorySprites;
    public GameObject skipBtn;
    private Coroutine autoCoroutine;
    [Header("剧情按钮失效时间")]
    public float storyInvalidTime = 2f;

    // 加载提示
    public GameObject LoadTipObj;
    [Header("模拟加载的进度")] public List<RandomLoad> loadProcessList02;
    [Header("模拟延迟的时间")]
    public List<RandomLoad> delayTimeList02;
    [Header("加载资源的提示")] public List<string> LoadTipsList02;
    public Image LoadProcess02;
    public Text LoadTipText02;
    public Text LoadProcessText02;

    void Awake()
    {
        // Runs in Awake so the SDK is set up before Start and before any LogEvent call made by
        // this component.
        MyAdAndPayTool.InitSdk();
    }
    // Use this for initialization
    void Start()
    {
        ShowLoadRes(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Shows baRongBaChi for baRongTime seconds. Once PlayerPrefs holds openallmodes = 1, which
    /// HideBaRongBaChi writes, later runs go straight to UIScene instead of the story.
    /// </summary>
    private IEnumerator ShowBaRongBaChi()
    {
        baRongBaChi.SetActive(true);
        f_timer.Start();
        yield return new WaitForSeconds(baRongTime);
        if (PlayerPrefs.GetInt("openallmodes", 0) == 1)
        {
            Application.LoadLevelAsync("UIScene");
            yield break;
        }
        HideBaRongBaChi();
        ShowStoryLine();
    }

    private void HideBaRongBaChi()
    {
        baRongBaChi.SetActive(false);
        f_timer.End();
        MyTool.pageToPage("f", "a", f_timer.GetDurTime());
        MyAdAndPayTool.LogEvent("jump page", "f= a_" + f_timer.GetDurTime());
        PlayerPrefs.SetInt("openallmodes", 1);
    }

    private void ShowLoadRes(bool startLoading = true)
    {
        LoadResObj.SetActive(true);
        Btn_start.SetActive(false);
        LoadProcess.fillAmount = 0;
        // Rotates by RotateSpeed degrees per one-second loop. Incremental with -1 loops keeps
        // adding that amount forever, and Linear keeps the speed even, so 100 gives 100 degrees
        // per second.
        LoadImage.DOLocalRotate(new Vector3(0, 0, RotateSpeed), 1, RotateMode.Fast).SetLoops(-1, LoopType.Incremental)
            .SetEase(Ease.Linear);
        // Throws if LoadTipsList has no entry at _curTipIndex.
        LoadText.text = LoadTipsList[_curTipIndex];
        if(startLoading == true)
        {
            RandomLoad step = GetData();
            if (step != null)
            {
                SimulateLoad(step);
            }
            a_timer.Start();
            c_timer.Start();
        }
    }

    private void HideLoadRes()
    {
        LoadResObj.SetActive(false);
    }

    public void ClickStartBtn()
    {
        d_timer.End();
        MyTool.pageToPage("d", "e", d_timer.GetDurTime());
        MyTool.btnClick("d1", "d");
        MyAdAndPayTool.LogEvent("jump page", "d= + e_" + d_timer.GetDurTime());
        MyAdAndPayTool.LogEvent("clickBtn", "d1=d");

        Application.LoadLevelAsync("UIScene");
    }

    /// <summary>
    /// 模拟的加载
    /// </summary>
    private void SimulateLoad(RandomLoad randomLoad)
    {
        // A step with addProcess <= 0 is a pause: the tween's target is the current fill and its
        // length is duration, so the bar holds still for that many seconds.
        if (randomLoad.addProcess <= 0)
        {
            //如果没有进度，设置最大值
            float duration = randomLoad.duration;
            DOTween
                .To(() => { return LoadProcess.fillAmount; }, x =>
                {
                    LoadProcess.fillAmount = x;
                    // The f2 format gives two decimals, e.g. a fill of 0.375 shows 37.50%.
                    LoadText.text = (x * 100).ToString("f2") + "%";
                }, LoadProcess.fillAmount, duration)
                .OnComplete(() =>
                {
                    // Chaining from OnComplete makes steps run strictly one after another, and a
                    // null from GetData ends the chain.
                    RandomLoad nextStep = GetData();
                    if (nextStep != null)
                    {
                        SimulateLoad(nextStep);
                    }
                    else
                    {
                        // Each finished chain advances _curTipIndex. Only when it reaches
                        // LoadTipsList.Count is the progress object hidden, the start button shown
                        // and the c to d page time logged.
                        _curTipIndex++;
                        if (_curTipIndex >= LoadTipsList.Count)
                        {
                            LoadProcessObj.SetActive(false);
                            Btn_start.SetActive(true);
                            c_timer.End();
                            MyTool.pageToPage("c", "d", c_timer.GetDurTime());
                            d_timer.Start();
                        }
                    }
                });
        }
        else
        {
            // Progress is added to wherever the bar is now, e.g. a fill of 0.30 with addProcess
            // 0.25 tweens to 0.55 over duration seconds.
            float finalProcess = LoadProcess.fillAmount + randomLoad.addProcess;
            float duration = randomLoad.duration;
            DOTween
                .To(() => { return LoadProcess.fillAmount; }, x =>
                {
                    LoadProcess.fillAmount = x;
                    LoadText.text = (x * 100).ToString("f2") + "%";
                    Loadtip.text = randomLoad.tips;
                }, finalProcess, duration)
                .OnComplete(() =>
                {
                    RandomLoad nextStep = GetData();
                    if (nextStep != null)
                    {
                        SimulateLoad(nextStep);
                    }
                    else
                    {
                        _curTipIndex++;
                        if (_curTipIndex >= LoadTipsList.Count)
                        {
                            LoadProcessObj.SetActive(false);
                            Btn_start.SetActive(true);
                            c_timer.End();
                            MyTool.pageToPage("c", "d", c_timer.GetDurTime());
                            d_timer.Start();
                        }
                    }
                });
        }
    }

    /// <summary>
    /// Pops the front of one list per call. With state 1 it prefers delayTimeList, otherwise
    /// loadProcessList, and it falls back to the other list when the preferred one is empty.
    /// Example from state 0 with process [A, B] and delay [X]: A, X, B, then null.
    /// </summary>
    private RandomLoad GetData()
    {
        if (state == 1) //表示去延迟加载
        {
            if (delayTimeList.Count > 0)
            {
                int index = 0;
                RandomLoad temp = delayTimeList[index];
                delayTimeList.RemoveAt(index);
                state = 0;
                return temp;
            }
            else
            {
                if (loadProcessList.Count > 0)
                {
                    int index = 0;
                    RandomLoad temp = loadProcessList[index];
                    loadProcessList.RemoveAt(index);
                    state = 0;
                    return temp;
                }
                else
                {
                    return null;
                }
            }

        }
        else //表示去模拟加载
        {
            if (loadProcessList.Count > 0)
            {
                int index = 0;
                RandomLoad temp = loadProcessList[index];
                loadProcessList.RemoveAt(index);
                state = 1;
                return temp;
            }
            else
            {
                if (delayTimeList.Count > 0)
                {
                    int index = 0;
                    RandomLoad temp = delayTimeList[index];
                    delayTimeList.RemoveAt(index);
                    state = 1;
                    return temp;
                }
                else
                {
                    return null;
                }
            }
        }
    }

    /// <summary>
    /// 点击故事剧情按钮事件
    /// </summary>
    public void ClickStoryBtn()
    {
        // Logged click labels are 1-based, so the first slide reports b1. AutoNext also calls this
        // method, so a timed advance is logged the same way as a tap.
        MyTool.btnClick("b" + (_curStoryIndex + 1), "b");
        MyAdAndPayTool.LogEvent("clickBtn", "b" + (_curStoryIndex + 1) + "=b");
        // Cancels the pending three-second auto advance so it cannot fire after this manual
        // advance and skip a slide.
        if (autoCoroutine != null)
        {
            StopCoroutine(autoCoroutine);
            autoCoroutine = null;
        }
        _curStoryIndex++;
        // Past the last sprite the story ends: the b to c time is reported, c_timer starts, and
        // the loading page is shown with its progress object hidden and its start button visible.
        if (_curStoryIndex >= StorySprites.Count)
        {
            HideStoryLine();
            b_timer.End();
            MyTool.pageToPage("b", "c", b_timer.GetDurTime());
            MyAdAndPayTool.LogEvent("jump page", "b= c_" + b_timer.GetDurTime());
            c_timer.Start();

            LoadProcessObj.SetActive(false);
            LoadResObj.SetActive(true);
            Btn_start.SetActive(true);
        }
        else
        {
            // Fades the current slide to alpha 0 over hideTime and only then swaps the sprite,
            // reading _curStoryIndex at completion. The color is rebuilt as white with the tweened
            // alpha, so any tint is replaced.
            DOTween.To(() => StorySprite.color.a, (x) => StorySprite.color = new Color(1, 1, 1, x), 0, hideTime)
            .OnComplete(()=>
            {
                ShowStory(_curStoryIndex);
            });
        }
        StartCoroutine(StoryBtnDelay());
    }

    private void ShowStoryLine()
    {
        StoryLineObj.SetActive(true);
        ShowStory(_curStoryIndex);
        StartCoroutine(StoryBtnDelay());
        b_timer.Start();
    }

    private IEnumerator AutoNext()
    {
        // Three seconds of scaled time, counted from ShowStory, so it includes the showTime
        // fade-in.
        yield return new WaitForSeconds(3);
        ClickStoryBtn();
    }

    /// <summary>
    /// 展示剧情
    /// </summary>
    /// <param name="index"></param>
    private void ShowStory(int index)
    {
        StorySprite.sprite = StorySprites[index];
        DOTween.To(() => StorySprite.color.a, (x) => StorySprite.color = new Color(1, 1, 1, x), 1, showTime);
        autoCoroutine = StartCoroutine(AutoNext());
    }

    /// <summary>
    /// 剧情按钮延迟事件
    /// </summary>
    /// <returns></returns>
    private IEnumerator StoryBtnDelay()
    {
        // Needs a Button on the same object as StorySprite. Disabling the component rather than
        // the object keeps the slide visible while taps are ignored.
        StorySprite.GetComponent<Button>().enabled = false;
        skipBtn.SetActive(false);
        yield return new WaitForSeconds(storyInvalidTime);
        StorySprite.GetComponent<Button>().enabled = true;
        skipBtn.SetActive(true);
    }

    private void HideStoryLine()
    {
        StoryLineObj.SetActive(false);
    }

    // 加载提示
    private void ShowLoadTip()
    {
        LoadTipObj.SetActive(true);
        LoadProcess02.fillAmount = 0;
        // Resets the shared state so GetData02 hands out a progress step first, whatever GetData
        // left behind.
        state = 0;
        int tipCount = LoadTipsList02.Count;
        if (tipCount > 0)
        {
            // Integer Random.Range excludes its maximum, so any index from 0 to tipCount - 1 can
            // be picked. An empty list leaves the text unchanged.
            LoadTipText02.text = LoadTipsList02[UnityEngine.Random.Range(0, tipCount)];
        }
        {
            RandomLoad step = GetData02();
            if (step != null)
            {
                SimulateLoad02(step);
            }
        }
        c_timer.Start();
    }

    /// <summary>
    /// 模拟的加载
    /// </summary>
    private void SimulateLoad02(RandomLoad randomLoad)
    {
        if (randomLoad.addProcess <= 0)
        {
            //如果没有进度，设置最大值
            float duration = randomLoad.duration;
            DOTween
                .To(() => { return LoadProcess02.fillAmount; }, x =>
                {
                    LoadProcess02.fillAmount = x;
                    LoadProcessText02.text = (x * 100).ToString("f2") + "%";
                }, LoadProcess02.fillAmount, duration)
                .OnComplete(() =>
                {
                    RandomLoad nextStep = GetData02();
                    if (nextStep != null)
                    {
                        SimulateLoad02(nextStep);
                    }
                    else
                    {
                        _curTipIndex++;
                        // Shares _curTipIndex and the LoadTipsList count with the first loader.
                        // When the count is reached, UIScene loads and the c to e page time is
                        // reported.
                        if (_curTipIndex >= LoadTipsList.Count)
                        {
                            Application.LoadLevelAsync("UIScene");
                            c_timer.End();
                            MyTool.pageToPage("c", "e", c_timer.GetDurTime());
                        }
                    }
                });
        }
        else
        {
            float finalProcess = LoadProcess02.fillAmount + randomLoad.addProcess;
            float duration = randomLoad.duration;
            DOTween
                .To(() => { return LoadProcess02.fillAmount; }, x =>
                {
                    LoadProcess02.fillAmount = x;
                    LoadProcessText02.text = (x * 100).ToString("f2") + "%";
                    LoadTipText02.text = randomLoad.tips;
                }, finalProcess, duration)
                .OnComplete(() =>
                {
                    RandomLoad nextStep = GetData02();
                    if (nextStep != null)
                    {
                        SimulateLoad02(nextStep);
                    }
                    else
                    {
                        _curTipIndex++;
                        if (_curTipIndex >= LoadTipsList.Count)
                        {
                            Application.LoadLevelAsync("UIScene");
                            c_timer.End();
                            MyTool.pageToPage("c", "e", c_timer.GetDurTime());
                        }
                    }
                });
        }
    }

    private void HideLoadTip()
    {
        LoadTipObj.SetActive(false);
    }

    private RandomLoad GetData02()
    {
        if (state == 1) //表示去延迟加载
        {
            if (delayTimeList02.Count > 0)
            {
                int index = 0;
                RandomLoad temp = delayTimeList02[index];
                delayTimeList02.RemoveAt(index);
                state = 0;
                return temp;
            }
            else
            {
                if (loadProcessList02.Count > 0)
                {
                    int index = 0;
                    RandomLoad temp = loadProcessList02[index];
                    loadProcessList02.RemoveAt(index);
                    state = 0;
                    return temp;
                }
                else
                {
                    return null;
                }
            }

        }
        else //表示去模拟加载
        {
            if (loadProcessList02.Count > 0)
            {
                int index = 0;
                RandomLoad temp = loadProcessList02[index];
                loadProcessList02.RemoveAt(index);
                state = 1;
                return temp;
            }
            else
            {
                if (delayTimeList02.Count > 0)
                {
                    int index = 0;
                    RandomLoad temp = delayTimeList02[index];
                    delayTimeList02.RemoveAt(index);
                    state = 1;
                    return temp;
                }
                else
                {
                    return null;
                }
            }
        }
    }

    private void PlayVideo()
    {
    }

    private IEnumerator ShowStoryLineDelay()
    {
        yield return new WaitForSeconds(0);
        ShowStoryLine();
    }
}

/// <summary>
/// One link in a simulated load chain. Being Serializable lets the step lists be edited in the
/// inspector.
/// </summary>
[System.Serializable]
public class RandomLoad
{
    // 模拟加载的持续时间
    public float duration;
    // 模拟加载的进度
    public float addProcess;
    // 加载过程中展示的 tips
    public string tips;
}

/// <summary>
/// Measures elapsed wall-clock time with Time.realtimeSinceStartup, which ignores Time.timeScale.
/// GetDurTime only subtracts the two stored values.
/// </summary>
public class Timer
{
    private float _startTime;
    private float _endTime;

    /// <summary>
    /// 开始计时
    /// </summary>
    public void Start()
    {
        _startTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 结束计时
    /// </summary>
    public void End()
    {
        _endTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 获取停留时间
    /// </summary>
    public string GetDurTime()
    {
        // Returns seconds as text, e.g. a start of 12.5 and an end of 15.75 give 3.25. Before any
        // End call the end value is 0, so the result is negative.
        return (_endTime - _startTime).ToString();
    }
}

/// <summary>
/// Custom yield instruction that waits on unscaled frame time, so it still finishes while
/// Time.timeScale is 0.
/// </summary>
public class WaitForUnscaledTime : IEnumerator
{
    private float timeToWait;
    private float timer;

    public WaitForUnscaledTime(float time)
    {
        this.timeToWait = time;
    }

    public object Current
    {
        get { return null; }
    }

    /// <summary>
    /// This unity coroutine function get called every frame and checks if we still need to 
    /// wait. It adds the time since the last update to the current time count and returns true
    /// if it is less then the time we ought to wait.
    /// </summary>
    /// <returns>
    /// false if we are done with waiting and true if we still need to wait.
    /// </returns>
    public bool MoveNext()
    {
        // The check comes before the add, so a time of 0 still waits one frame, and waiting stops
        // on the first frame the total exceeds timeToWait. At 60 fps, 0.1 s takes about seven
        // frames. The timer is never cleared, so a reused instance finishes at once.
        if (timer <= timeToWait)
        {
            timer += Time.unscaledDeltaTime;
            return true;
        }

        return false;
    }

    /// <summary>
    /// We don't need to reset anything.
    /// </summary>
    public void Reset()
    {
    }
}
