/*
 * Wraps an Android ad object so that Unity can open and close ads on one platform, and relays
 * callbacks to the shared manager. Init constructs the Java object from a class name, and every ad
 * call then invokes a method on it by name, so Init comes first. The init callback's text becomes
 * a success flag, and the reward callback discards its argument.
 */
using UnityEngine;

namespace AdSDK.vivo
{
    public class AdVivo : MonoBehaviour, IAdSDK
    {
        private AndroidJavaObject androidJavaObj;

        public void Init(string ActivityName)
        {
            // The class named by ActivityName is created through its no-argument constructor.
            androidJavaObj = new AndroidJavaObject(ActivityName);
        }

        /// <summary>
        ///接收安卓方法
        /// </summary>
        public string ReceivingFunc(string jsonStr)
        {
            return "";
        }

        /// <summary>
        /// 视频 回调
        /// </summary>
        /// <param name="nullStr"></param>
        public void OnVideoReward(string nullStr)
        {
            AdSdkManager.Instance.OnVideoReward();
        }

        public void OnInitGLinkCallback(string isSuccessStr)
        {
            Debug.LogError("AD初始化" + isSuccessStr);
            // A case-sensitive substring check: "true" succeeds, and "True" or "false" fails.
            AdSdkManager.Instance.OnInitCallback(isSuccessStr.Contains("true"));
        }

        /// <summary>
        /// 开启 banner AD
        /// </summary>
        public void OpenBannerAd()
        {
            androidJavaObj.Call("OpenBannerAd");
        }

        /// <summary>
        /// 关闭 banner
        /// </summary>
        public void CloseBannerAd()
        {
            androidJavaObj.Call("CloseBannerAd");
        }

        /// <summary>
        /// 销毁脚本
        /// </summary>
        public void DestroySelf()
        {
            // DestroyImmediate removes this component, not its GameObject, without waiting for the
            // frame to end.
            DestroyImmediate(this);
        }

        public void OpenInterstitialAd()
        {
            androidJavaObj.Call("OpenInterstitialAd");
        }

        public void OpenVideoAd()
        {
            androidJavaObj.Call("OpenVideoAd");
        }
    }

}
