/*
 * Bridges Unity to an Android ad object for one ad platform. Init creates the Java object, and
 * every ad call then invokes a method on it by name, so Init has to come first. Callbacks arrive
 * as single strings: the reward callback ignores its argument, and the init callback reports
 * success to the manager.
 */
using UnityEngine;
using AdSDK;

namespace AdSDK.ad4399
{
    public class Ad4399 : MonoBehaviour, IAdSDK
    {
        private AndroidJavaObject androidJavaObj;

        public void Init(string ActivityName)
        {
            // The name is treated as a Java class, which is constructed with no arguments and kept
            // for all later calls.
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
            // Success means the text contains lowercase "true"; for example, "true" passes while
            // "TRUE" does not.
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

        public void OpenInterstitialAd()
        {
            androidJavaObj.Call("OpenInterstitialAd");
        }

        public void OpenVideoAd()
        {
            androidJavaObj.Call("OpenVideoAd");
        }

        /// <summary>
        /// 销毁脚本
        /// </summary>
        public void DestroySelf()
        {
            // Removes just this component, immediately, and leaves the GameObject alive.
            DestroyImmediate(this);
        }
    }

}
