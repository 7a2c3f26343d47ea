using UnityEngine;

public class BlockBreak : MonoBehaviour
{
    void Start()
    {
        // Removes the object 2.1 seconds after Start.
        Destroy(gameObject, 2.1f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
