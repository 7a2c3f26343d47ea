using UnityEngine;

public class OneWayTrip : MonoBehaviour
{
    /// <summary>
    /// Patrol stays off until the player touches this trigger. Its camera-move flag is cleared so
    /// it does not depend on camera movement.
    /// </summary>
    private void Awake()
    {
        GetComponent<PatrolBehaviour>().isControllInCameraMove = false;
        GetComponent<PatrolBehaviour>().enabled = false;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<PatrolBehaviour>().enabled = true;
        }
    }
}
