using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Moves its object back and forth on a loop to point at a button.
/// </summary>
public class FingerTip : MonoBehaviour
{

    private void OnEnable()
    {
        fingertip();   
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void fingertip() {
        Hashtable ht = new Hashtable();
        // iTween adds this offset to the position and ping-pongs between start and offset.
        ht.Add("x", -35f);
        ht.Add("y", 35f);
        ht.Add("EaseType", iTween.EaseType.easeInQuad);
        ht.Add("looptype", iTween.LoopType.pingPong);
        iTween.MoveAdd(this.gameObject, ht);
    }
}
