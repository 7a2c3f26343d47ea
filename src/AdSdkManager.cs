/*
 * Routes game ad requests to one IAdSDK component on the same GameObject, which other code reaches
 * through the static Instance. At Awake it takes whichever IAdSDK component is already attached.
 * ChangeAdChannel can later replace it with another channel's component and initialize it with an
 * activity name. Banner, interstitial and video calls are forwarded to the current component and
 * do nothing when there is none. For rewarded video, the caller's callback is stored and later run
 * when the channel component calls back into OnVideoReward.
 */
using System;
using AdSDK.ad4399;
using AdSDK.ad360;
using AdSDK.oppo;
using AdSDK.vivo;
using UnityEngine;
using AdSDK.uc;

public class AdSdkManager : MonoBehaviour
{
    /// <summary>
    /// Channel components call back through this for reward and init results, so it must be set
    /// before they report.
    /// </summary>
    public static AdSdkManager Instance;
    /// <summary>
    /// Stays null when no IAdSDK was found in Awake; the ad calls below then do nothing.
    /// </summary>
    private IAdSDK myAdSDK;
    /// <summary>
    /// Only one pending reward callback is held, and each OpenVideoAdvertising call replaces it.
    /// </summary>
    private Action onVideoReward;

    public bool adEnabled=true;
    // Use this for initialization
    void Awake()
    {
        InitSDK();

        Instance = this;
        DontDestroyOnLoad(gameObject);

    }


    /// <summary>
    /// 更换广告，用户切换不同渠道
    /// </summary>
    /// <param name="param"></param>
    public void ChangeAdChannel(string param)
    {
        // Expects "channel,activity": for example, "vivo,Main" gives channel "vivo" and activity
        // "Main". Input without a comma makes split[1] throw IndexOutOfRangeException.
        string[] split = param.Split(',');
        string channleName = split[0];
        string activityName = split[1];

        switch (channleName)
        {
            case "uc":
                // Each case follows the same pattern. A component of a different channel type is
                // destroyed, and the new type is added. An existing component of the same type is
                // kept and only re-initialized below.
                if (myAdSDK != null && !(myAdSDK is AdUc))
                {
                    myAdSDK.DestroySelf();
                    myAdSDK = null;
                }
                if (myAdSDK == null)
                {
                    myAdSDK = gameObject.AddComponent<AdUc>();
                }
                break;
            case "4399":
                if (myAdSDK != null && !(myAdSDK is Ad4399))
                {
                    myAdSDK.DestroySelf();
                    myAdSDK = null;
                }
                if (myAdSDK == null)
                {
                    myAdSDK = gameObject.AddComponent<Ad4399>();
                }
                break;
            case "360":
                if (myAdSDK != null && !(myAdSDK is Ad360))
                {
                    myAdSDK.DestroySelf();
                    myAdSDK = null;
                }
                if (myAdSDK == null)
                {
                    myAdSDK = gameObject.AddComponent<Ad360>();
                }
                break;
            case "oppo":
                if (myAdSDK != null && !(myAdSDK is AdOppo))
                {
                    myAdSDK.DestroySelf();
                    myAdSDK = null;
                }
                if (myAdSDK == null)
                {
                    myAdSDK = gameObject.AddComponent<AdOppo>();
                }
                break;
            case "vivo":
                if (myAdSDK != null && !(myAdSDK is AdVivo))
                {
                    myAdSDK.DestroySelf();
                    myAdSDK = null;
                }
                if (myAdSDK == null)
                {
                    myAdSDK = gameObject.AddComponent<AdVivo>();
                }
                break;
            case "glink":
                if (myAdSDK != null && !(myAdSDK is GLinkSDK))
                {
                    myAdSDK.DestroySelf();
                    myAdSDK = null;
                }
                if (myAdSDK == null)
                {
                    myAdSDK = gameObject.AddComponent<GLinkSDK>();
                }
                break;
        }
        // An unrecognized channel name matches no case, so the previous component is
        // re-initialized with the new activity name. If that component is null, this throws
        // NullReferenceException.
        myAdSDK.Init(activityName);
    }

    /// <summary>
    /// 初始化 SDK
    /// </summary>
    private void InitSDK()
    {
        // Only the first IAdSDK component on this GameObject is used.
        myAdSDK = GetComponent<IAdSDK>(); //放在同一GameObject上
        if (myAdSDK == null)
        {
            Debug.LogError("未找到 特殊平台或聚合的广告SDK与Android交互的类（需IAdSDK的类）！需同AdSdkManager一起挂在在同一个GameObject上");
        }
    }

    /// <summary>
    /// 打开横幅广告
    /// </summary>
    public void OpenBannerAdvertising()
    {
        myAdSDK?.OpenBannerAd();
    }

    /// <summary>
    /// 关闭横幅广告
    /// </summary>
    public void CloseBannerAdvertising()
    {
        myAdSDK?.CloseBannerAd();
    }

    /// <summary>
    /// 打开插屏广告
    /// </summary>
    /// <param name="playChance">播放（展示）概率 1=100%</param>
    public void OpenInterstitialAdvertising(float playChance = 1)
    {
        // Random.value lies in [0,1], so a playChance of 0.3 shows the ad on about 30% of calls,
        // and 0 or less never shows it.
        if (UnityEngine.Random.value < playChance)
        {
            myAdSDK?.OpenInterstitialAd();
        }
    }

    /// <summary>
    /// 打开视频广告
    /// </summary>
    /// <param name="onVideoReward">视频看完后的回调(回调需要用到MonoBehaviour的协程, 回调写在本脚本中或继承自MonoBehaviour的脚本中。不要写在command类中！)</param>
    public void OpenVideoAdvertising(Action onVideoReward)
    {
        this.onVideoReward = onVideoReward;
        myAdSDK?.OpenVideoAd();
    }

    public void OnVideoReward()
    {
        // Called by the channel component after a finished video. The stored callback is not
        // cleared, so a repeated report runs it again.
        if (Application.isEditor)
        {
            onVideoReward?.Invoke();
        }
        else
        {
            onVideoReward?.Invoke();
        }
    }

    /// <summary>
    /// Receives the channel's init result, but the body does nothing with it.
    /// </summary>
    public void OnInitCallback(bool isSuccess)
    {
    }
}
