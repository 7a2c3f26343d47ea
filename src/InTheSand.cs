using UnityEngine;

public class InTheSand : MonoBehaviour
{
    private bool isInSand;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This is set on every physics step while the player stays inside. Any collider leaving,
    /// player or not, clears it.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            Debug.Log("InTheSand!!!");
            isInSand = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        isInSand = false;
    }
}
