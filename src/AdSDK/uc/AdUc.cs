/*
 * Forwards ad requests to the current Android activity and passes its callbacks on to the shared
 * manager. Unlike the other platform classes, Init ignores the given class name except to log it,
 * and instead binds to the activity that Unity's player is running. Every call into Java logs
 * first and then invokes a method on that activity by name, so Init must run before them. This
 * class also adds closing calls for video and interstitial ads, which the shared interface does
 * not declare. The init callback turns its text into a success flag, and the reward callback
 * ignores its argument.
 */
using UnityEngine;
using AdSDK;

namespace AdSDK.uc
{
    public class AdUc : MonoBehaviour, IAdSDK
    {
        private AndroidJavaObject androidJavaObj;

        public void Init(string ActivityName)
        {
            var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The static currentActivity field of UnityPlayer supplies the running activity, so no
            // new Java object is constructed here.
            androidJavaObj = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            Debug.Log(string.Format("Unity 收到 初始化消息 ActivityName: {0} 创建 AndroidJavaObject 对象： {1}！", ActivityName, androidJavaObj));
        }

        /// <summary>
        /// 视频回调
        /// </summary>
        /// <param name="nullStr"></param>
        public void OnVideoReward(string nullStr)
        {
            Debug.Log("Unity 收到 视频Ad播放完成的消息！");
            AdSdkManager.Instance.OnVideoReward();
        }

        public void OnInitGLinkCallback(string isSuccessStr)
        {
            Debug.LogError("AD初始化" + isSuccessStr);
            // Counts as success only if the text contains lowercase "true"; "false" or "True"
            // gives failure.
            AdSdkManager.Instance.OnInitCallback(isSuccessStr.Contains("true"));
        }

        /// <summary>
        /// 开启 banner AD
        /// </summary>
        public void OpenBannerAd()
        {
            Debug.Log("Unity 调用 Android OpenBannerAd");
            androidJavaObj.Call("OpenBannerAd");
        }

        /// <summary>
        /// 关闭 banner
        /// </summary>
        public void CloseBannerAd()
        {
            Debug.Log("Unity 调用 Android CloseBannerAd");
            androidJavaObj.Call("CloseBannerAd");
        }

        /// <summary>
        /// 销毁脚本
        /// </summary>
        public void DestroySelf()
        {
            // Only this component is destroyed, immediately; its GameObject remains.
            DestroyImmediate(this);
        }

        /// <summary>
        /// 开启插屏
        /// </summary>
        public void OpenInterstitialAd()
        {
            Debug.Log("Unity 调用 Android OpenInterstitialAd");
            androidJavaObj.Call("OpenInterstitialAd");
        }

        /// <summary>
        /// 播放视频
        /// </summary>
        public void OpenVideoAd()
        {
            Debug.Log("Unity 调用 Android OpenVideoAd");
            androidJavaObj.Call("OpenVideoAd");
        }

        /// <summary>
        /// 关闭视频
        /// </summary>
        public void CloseVideoAd()
        {
            Debug.Log("Unity 调用 Android CloseVideoAd");
            // The Java method name must match the one on the activity, and it is not part of the
            // shared interface.
            androidJavaObj.Call("CloseVideoAd");
        }
        /// <summary>
        /// 关闭插屏
        /// </summary>
        public void CloseInterstitiaAd()
        {
            Debug.Log("Unity 调用 Android CloseInterstitiaAd");
            // The method name is passed as written, so it must match the activity method exactly.
            androidJavaObj.Call("CloseInterstitiaAd");
        }
    }

}
