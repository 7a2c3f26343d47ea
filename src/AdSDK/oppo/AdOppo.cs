/*
 * Forwards ad requests from Unity to an Android object and passes that side's callbacks back to
 * the shared manager. Calling Init is required before any Open or Close method, since those call
 * methods by name on the Java object that Init creates. The init result becomes a boolean through
 * a text check, and the reward callback's string argument is unused.
 */
using UnityEngine;
using AdSDK;

namespace AdSDK.oppo
{
    public class AdOppo : MonoBehaviour, IAdSDK
    {
        private AndroidJavaObject androidJavaObj;

        public void Init(string ActivityName)
        {
            // Builds the Java object from the given class name with an empty constructor.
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
            // A case-sensitive Contains check decides success, so "true" succeeds and "True" or
            // "false" fails.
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
            // Destroys only this component, and does so right away rather than deferring it to the
            // end of the frame.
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
