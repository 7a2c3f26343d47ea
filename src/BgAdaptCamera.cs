using UnityEngine;

public class BgAdaptCamera : MonoBehaviour
{
    private GameObject canvas;

    private void Awake()
    {

    }

    private void OnEnable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        canvas = GameObject.FindGameObjectWithTag("Canvas");
        // The sprite takes the canvas rect times its x scale. The size only applies in sliced or
        // tiled draw mode.
        GetComponent<SpriteRenderer>().size = new Vector2(canvas.GetComponent<RectTransform>().rect.width, canvas.GetComponent<RectTransform>().rect.height) * canvas.GetComponent<RectTransform>().localScale.x;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
