/*
 * Bridges ad calls to a Java object on Android. Awake creates the default Java class and sends it
 * this GameObject's name and the callback method name. The Java side then calls OnVideoReward and
 * OnInitGLinkCallback by name, and these forward the results to AdSdkManager.Instance.
 */
using AdSDK;
using UnityEngine;

/// <summary>
/// Glink广告 SDK
/// </summary>
public class GLinkSDK : MonoBehaviour, IAdSDK
{
    private AndroidJavaObject androidJavaObj;

    private void Awake()
    {
        androidJavaObj = new AndroidJavaObject("com.glink.tounity.GLinkToUnity");
        Init();
    }

    public void Init(string ActivityName)
    {
        // Replaces the Java object with an instance of the named class. The parameterless Init is
        // not called here, so no GameObject name is sent to the new object.
        androidJavaObj = new AndroidJavaObject(ActivityName);
    }

    public void Init()
    {
        // The bool returned by the Java call is discarded.
        androidJavaObj.Call<bool>("Init", "{\"GameObjectName\":\"" + name + "\",\"ReceivingFunc\":\"ReceivingFunc\"}");
    }

    public string ReceivingFunc(string jsonStr)
    {
        return "";
    }

    public void OnVideoReward(string nullStr)
    {
        AdSdkManager.Instance.OnVideoReward();
    }

    public void OnInitGLinkCallback(string isSuccessStr)
    {
        Debug.LogError("AD初始化" + isSuccessStr);
        // Any string containing "true" counts as success.
        AdSdkManager.Instance.OnInitCallback(isSuccessStr.Contains("true"));
    }

    public void OpenBannerAd()
    {
        androidJavaObj.Call("OpenBannerAd");
    }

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

    public void DestroySelf()
    {
        // DestroyImmediate removes the component at once, so ChangeAdChannel can add the
        // replacement within the same call.
        DestroyImmediate(this);
    }
}
