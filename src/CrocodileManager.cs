using UnityEngine;

/// <summary>
/// Turns off the first child's patrol while the player is inside this trigger and turns it back on
/// when the player leaves.
/// </summary>
public class CrocodileManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Once hiding is requested the object deactivates itself and stays off, since its Update
        // no longer runs.
        if (GameManager.Instance.isEnemyControlHide)
        {
            gameObject.SetActive(false);
        }
	}
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // A killed crocodile loses its patrol at once and stays a second longer.
            if (transform.childCount > 0 && transform.GetChild(0).GetComponent<PatrolBehaviour>() != null)
            {
                transform.GetChild(0).GetComponent<PatrolBehaviour>().enabled = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            if (transform.childCount > 0 && transform.GetChild(0).GetComponent<PatrolBehaviour>() != null)
            {
                transform.GetChild(0).GetComponent<PatrolBehaviour>().enabled = true;
            }
        }
    }
}
