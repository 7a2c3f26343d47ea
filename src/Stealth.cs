using UnityEngine;

/// <summary>
/// Temporary state on the player that clears isStealth after 2 s.
/// </summary>
public class Stealth : MonoBehaviour
{
    private float stealthTime=2;
    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        stealthTime -= Time.deltaTime;

        if (stealthTime <= 0)
        {//若是该组件到时间了，既消失了
            GetComponent<CreativeSpore.SmartColliders.SmartPlatformController>().isStealth = false;
            // The 0.2 s destroy delay lets Update run a few more frames, setting isStealth false
            // again each time, which has no further effect.
            Destroy(this,0.2f);
        }
    }
    private void OnDestroy()
    {
        
    }
}
