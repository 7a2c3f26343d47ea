/*
 * Counts a level timer down from 340 in whole seconds on a coroutine and shows it on TimerText.
 * When it reaches zero it kills the player through SmartPlatformController. StopCountDown halts
 * the count.
 */
using CreativeSpore.SmartColliders;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTimer : MonoBehaviour
{
    public static GameTimer instance;

    [HideInInspector]
    public float Timer = 340;

    public Text TimerText;

    private GameObject Player;

    private void Awake()
    {
        instance = this;
        // An object tagged "Player" must exist when this Awake runs.
        Player = GameObject.FindGameObjectWithTag("Player");
    }
    // Start is called before the first frame update
    void Start()
    {
        TimerText.text = Timer.ToString();
        StartCoroutine(CountDown());
    }

    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator CountDown()
    {
        // The timer ticks once a second, so from 340 the kill comes 340 seconds after Start and
        // the loop then ends.
        while (Timer > 0)
        {
            yield return new WaitForSeconds(1);
            Timer--;
            TimerText.text = Timer.ToString();
            if (Timer <= 0)
            {
                Player.GetComponent<SmartPlatformController>().Kill();
            }
        }
    }

    public void StopCountDown()
    {
        // This stops every coroutine on this component, and here that is only the countdown.
        StopAllCoroutines();
    }
}
