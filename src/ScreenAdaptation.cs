using UnityEngine;
/// <summary>
/// Holds an unused canvas field and empty callbacks.
/// </summary>
public class ScreenAdaptation : MonoBehaviour
{
    GameObject canvas;
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }



    void Start()
    {
      

    }
}
