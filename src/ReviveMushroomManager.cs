/*
 * Stores the revive-mushroom count in PlayerPrefs under "ReviveMushroom" and shows it on the
 * attached Text, reached through the static instance set in Awake. The number shown is one less
 * than the stored count, with a floor of 0. Using a mushroom lowers the stored count but does not
 * refresh the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveMushroomManager : MonoBehaviour
{
    public static ReviveMushroomManager instance;

    Text reviveMushroomText;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        reviveMushroomText = GetComponent<Text>();
        if (PlayerPrefs.GetInt("ReviveMushroom", 0) > 0)
        {
            // A stored 3 shows "2", and a stored 1 shows "0", the same as a stored 0.
            reviveMushroomText.text = (PlayerPrefs.GetInt("ReviveMushroom", 0) - 1).ToString();
        }
        else
        {
            reviveMushroomText.text = "0";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AddReviveMushroom()
    {
        int num = PlayerPrefs.GetInt("ReviveMushroom", 0);
        PlayerPrefs.SetInt("ReviveMushroom", num + 1);
        // After adding, the value is positive whenever it was not negative, so the else branch
        // runs only if the key held a negative number.
        if (PlayerPrefs.GetInt("ReviveMushroom", 0) > 0)
        {
            reviveMushroomText.text = (PlayerPrefs.GetInt("ReviveMushroom", 0) - 1).ToString();
        }
        else
        {
            reviveMushroomText.text = "0";
        }
    }

    public void UseReviveMushroom()
    {
        int num = PlayerPrefs.GetInt("ReviveMushroom", 0);
        // The count is clamped at zero, so using a mushroom with none stored keeps it at 0.
        if (num > 0)
        {
            num--;
        }
        PlayerPrefs.SetInt("ReviveMushroom", num);
    }
}
