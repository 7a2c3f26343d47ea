/*
 * Shows the banner ad while this component is enabled and closes it when disabled, through the
 * shared manager.
 */
using UnityEngine;
using AdSDK;
namespace AdSDK
{
    public class BannerAdvertising : MonoBehaviour
    {
        void OnEnable()
        {
            AdSdkManager.Instance.OpenBannerAdvertising();
        }

        void OnDisable()
        {
            AdSdkManager.Instance.CloseBannerAdvertising();
        }

    }
}
