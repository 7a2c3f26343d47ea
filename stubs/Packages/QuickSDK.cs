// Stand-in for the QuickSDK channel SDK (a sign-in and report service, not rebuilt): it logs what
// it would report.
using UnityEngine;

public class QuickSDKManager : MonoBehaviour
{
    public static QuickSDKManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    public void EnterGame(string levelName)
    {
        Debug.Log("QuickSDK EnterGame " + levelName);
    }

    public void UpdateRoleInfo(string info)
    {
        Debug.Log("QuickSDK UpdateRoleInfo " + info);
    }
}
