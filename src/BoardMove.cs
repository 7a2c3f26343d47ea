using UnityEngine;

public class BoardMove : MonoBehaviour
{
    public float speed = 2;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The board rises in world space whatever its rotation, at speed units per second.
        transform.Translate(Vector3.up * speed * Time.deltaTime, Space.World);
    }
}
