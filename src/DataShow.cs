/*
 * Shows the player's stars, revive mushrooms, coins and bullet count from PlayerPrefs on the menu,
 * seeding defaults on the first run. Awake also sets the static instance and starts the title
 * music.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DataShow : MonoBehaviour
{
    public static DataShow instance;

    public Text openLevelStarText;
    public Text lifeValueText;
    public Text coinsText;
    public Text bulletText;

    private void Awake()
    {
        instance = this;
        // "isFirst" defaults to 0, so this runs once and sets 5 bullets, 3 mushrooms and 0 stars;
        // Coins is not seeded and reads as 0.
        if (PlayerPrefs.GetInt("isFirst", 0) == 0) {
            PlayerPrefs.SetInt("MaxBulletNum", 5);
            PlayerPrefs.SetInt("ReviveMushroom", 3);
            PlayerPrefs.SetInt("Star", 0);
            PlayerPrefs.SetInt("isFirst",1);

        }
        MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Title);
    }
    // Start is called before the first frame update
    void Start()
    {
        showData();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Public and reachable through instance, so it can be called again to refresh the labels after
    /// PlayerPrefs change; it only reads.
    /// </summary>
    public void showData()
    {
        openLevelStarText.text = PlayerPrefs.GetInt("Star", 0).ToString();
        lifeValueText.text = PlayerPrefs.GetInt("ReviveMushroom", 0).ToString();
        coinsText.text = PlayerPrefs.GetInt("Coins", 0).ToString();
        bulletText.text = PlayerPrefs.GetInt("MaxBulletNum", 0).ToString();
    }
 }
