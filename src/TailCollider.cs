/*
 * A trigger on a worm's tail that damages its parent Worm_Boss and bounces the player upward when
 * the player touches it from above.
 */
using UnityEngine;

public class TailCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag=="Player") {
            float bodyDirectionDotProduct = Vector2.Dot(transform.up, new Vector2(coll.transform.position.x - transform.position.x, coll.transform.position.y - transform.position.y).normalized);
            // cos 80° is about 0.174. This is a much wider cone than the 45° stomp tests: any
            // approach within 80° of straight up counts.
            if (bodyDirectionDotProduct > Mathf.Cos(80 * Mathf.Deg2Rad)) {
                Debug.Log("TailCollider OnTriggerEnter!!!");
                transform.parent.GetComponent<Worm_Boss>().Danger();

                coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * 50, ForceMode2D.Impulse);
            }
        }
    }
}
