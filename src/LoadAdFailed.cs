using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Hides this message half a second after it appears.
/// </summary>
public class LoadAdFailed : MonoBehaviour
{
    float Timer;
    private void OnEnable()
    {
        // Real time is used so a paused or scaled timeScale does not hold the message open.
        Timer = Time.realtimeSinceStartup;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.realtimeSinceStartup-Timer > 0.5f)
        {
            gameObject.SetActive(false);
        }
    }
}
