using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows one random tip and the current life count.
/// </summary>
public class LifeTips : MonoBehaviour
{
    public GameObject[] Tips;
    public Text lifeText;


    private void OnEnable()
    {
        // The int overload excludes the upper bound, so ix is a valid index; an empty array shows
        // no tip.
        int ix = Random.Range(0, Tips.Length);
        for (int i = 0; i < Tips.Length; i++)
        {
            if (i== ix)
            {
                Tips[i].SetActive(true);
            }
            else
            {
                Tips[i].SetActive(false);
            }
        }
        lifeText.text = "="+PlayerPrefs.GetInt("ReviveMushroom", 0).ToString();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
