/*
 * Contract for platform ad classes; in the shown implementations, Init must run before other
 * calls.
 */
using UnityEngine;

interface IAdSDK
{
    void OpenBannerAd();

    void OpenInterstitialAd();

    void OpenVideoAd();

    void CloseBannerAd();

    void DestroySelf();

    void Init(string activityClassName);
}
