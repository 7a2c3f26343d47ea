/*
 * Handles boards tagged "LiftBoard" moving through this trigger zone by switching their physics
 * layer, and sends each one back to startTransform when it leaves. A board goes to layer 0 on
 * entry and is held on layer 15 while inside. On exit it is set to 0, and at the end of the frame
 * it is moved to the start and put back on layer 15.
 */
using CreativeSpore.SmartColliders;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiftPlateManager : MonoBehaviour
{
    public Transform startTransform;

    LayerMask layer;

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
        if (coll.gameObject.tag == "LiftBoard")
        {
            coll.gameObject.layer = 0;
        }
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "LiftBoard")
        {
            coll.gameObject.layer = 15;
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "LiftBoard")
        {
            coll.gameObject.layer = 0;
            StartCoroutine(resetBoard(coll.gameObject));
        }
    }

    private IEnumerator resetBoard(GameObject obj)
    {
        // Waiting for the end of the frame moves the board after this physics callback rather than
        // during it.
        yield return new WaitForEndOfFrame();
        obj.gameObject.transform.position = startTransform.position;
        obj.layer = 15;
    }
}
