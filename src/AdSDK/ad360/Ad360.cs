/*
 * Bridges Unity to an Android ad object for one ad platform. Init must run first, because it
 * creates the Java object that each Open and Close call invokes by method name. Callback methods
 * take a single string. The init result is passed to the manager as a success flag, and the reward
 * callback ignores its argument and notifies the manager.
 */
using UnityEngine;
using AdSDK;

namespace AdSDK.ad360
{
    public class Ad360 : MonoBehaviour, IAdSDK
    {
        private AndroidJavaObject androidJavaObj;

        public void Init(string ActivityName)
        {
            // ActivityName is used as a Java class name, and that class's constructor is called
            // with no arguments.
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
            // This is a case-sensitive substring test: "true" counts as success, while "True" or
            // "false" counts as failure.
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
            // DestroyImmediate removes only this component, not its GameObject, and does it at
            // once rather than at the end of the frame.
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
