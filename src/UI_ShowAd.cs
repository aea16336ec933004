/*
 * Calls native ad functions on the Android activity through AndroidJavaObject and limits how often
 * ads appear. One instance survives scene loads, and any later copy is destroyed. LoadNShow stores
 * a delay flag, asks the activity to load an ad, and then calls ShowNativeInterval through Invoke.
 * ShowNativeInterval skips the ad while the 60-second gap since the last shown ad has not passed,
 * or while the configured start time is still ahead, and records the time of each ad it shows.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class UI_ShowAd : Singleton<UI_ShowAd>
{
    /// <summary>
    /// 播放视频广告
    /// </summary>
    public bool isVideoAd;

    string strDateTime = "2019-10-16 18:00:00";
    public bool isShowNative = true;
    public bool isShowInterstitial = true;
    AndroidJavaObject ajc;

    /// <summary>
    /// Holds DateTime.MinValue until the first ad is shown, which marks that no gap needs to be
    /// checked.
    /// </summary>
    DateTime lastTimeInterval;  
    /// <summary>
    /// Stored by LoadNShow because Invoke cannot pass arguments, and read back by
    /// Invoke_ShowNativeAd.
    /// </summary>
    public bool NextAdDelay;
    void Awake()
    {
        // Reading Instance first makes sure a singleton exists. Any object that is not that
        // instance removes itself, leaving a single persistent ad object.
        if (Singleton<UI_ShowAd>.Instance.gameObject != this.gameObject)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Start()
    {
        // Caches the current Unity activity. The other methods fetch it again before each native
        // call.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }


    public void HideNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    //加载原生广告
    void LoadNative()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("LoadMyNativeAd");
    }

    //显示原生广告
    void ShowNative()
    {
        if (!isShowNative)
        {
            Debug.Log("已禁止广告");
            return;
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");

        ajc.Call("ShowMyNativeAd");
    }
    /// <summary>
    /// 方法默认参数
    /// </summary>
    /// <param name="isDelay">时间判断</param>
    /// <param name="seconds">每个广告间隔的时间</param>
    void ShowNativeInterval(bool isDelay, float seconds)
    {
        // The isShowNative check comes before the gap check, so a disabled ad does not update
        // lastTimeInterval.
        if (!isShowNative)
        {
            Debug.Log("已禁止广告");
            return;
        }
        //第一次加载广告 给个初值
        if (lastTimeInterval != System.DateTime.MinValue)
        {
            //每次显示广告控制一下间隔
            var timespan = (DateTime.Now - lastTimeInterval).TotalSeconds;
            // A gap of exactly seconds still blocks the ad. For example, with 60 and the last ad
            // 45 s ago, the method returns without showing anything.
            if (timespan <= seconds)
            { //控制60传入
                return;
            }
        }
        Debug.Log("这里弹出广告");
        // When isDelay is set, ads stay blocked until the time parsed from strDateTime has passed.
        // Compare returns a positive value while that time is still after now.
        if (isDelay)
        {
            //整个游戏的某一天后开启
            var time = Convert.ToDateTime(strDateTime);
            var r = DateTime.Compare(time, DateTime.Now);
            if (r > 0)
            {
                return;  //没到时间先不执行任何操作
            }
        }
        Debug.Log("弹插屏");
        ShowNative();
        // The time is recorded only after ShowNative has been called, so skipped calls do not
        // restart the 60-second gap.
        lastTimeInterval = System.DateTime.Now;
    }

    /// <summary>
    /// 加载和显示原生广告方法
    /// </summary>
    public void LoadNShow(bool _nextAdDelay=false)
    {
        // The flag has to be stored before the Invoke below, because Invoke_ShowNativeAd reads it.
        NextAdDelay = _nextAdDelay;
        LoadNative();
        // Invoke with zero delay runs the show step on a later update rather than inside this
        // call, which gives the load request a moment to start.
        Invoke("Invoke_ShowNativeAd",0f);
    }
    //Invoke执行方法需要无参数
    public void Invoke_ShowNativeAd()
    {
        //调用自动化间隔年控制
        ShowNativeInterval(NextAdDelay, 60);
    }
}
