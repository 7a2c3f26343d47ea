/*
 * Tracks coins collected in the current level separately from the saved total in PlayerPrefs under
 * "Coins", and shows their sum on the attached Text. AddOneCoins only adds to noSaveCoinsNum. save
 * folds that count, multiplied by coins_Multiple, into the stored total and then clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsManager : MonoBehaviour
{
    public static CoinsManager instance;

    [HideInInspector]
    public int coins_Multiple = 1;

    [HideInInspector]
    public int noSaveCoinsNum;

    private Text coinsText;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        coinsText = GetComponent<Text>();
        coinsText.text = needShowNumInLevel().ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void initData()
    {
        noSaveCoinsNum = 0;
    }

    public void save()
    {
        int num = PlayerPrefs.GetInt("Coins", 0);
        // The multiplier applies only when saving: with 30 saved, 5 unsaved and a multiple of 2,
        // the total becomes 40, while the level display had shown 35.
        PlayerPrefs.SetInt("Coins", num + noSaveCoinsNum * coins_Multiple);
        noSaveCoinsNum = 0;
        coinsText.text = needShowNumInLevel().ToString();
    }

    private int needShowNumInLevel()
    {
        // The in-level figure adds unsaved coins without applying the multiplier.
        return PlayerPrefs.GetInt("Coins", 0) + noSaveCoinsNum;
    }

    public void AddOneCoins()
    {
        SoundManager.instance.PlayOtherSound(SoundManager.instance.coinsAudio, SoundManager.instance.Prop_Coin);
        noSaveCoinsNum++;
        coinsText.text = needShowNumInLevel().ToString();
    }

    public void showCoinsText()
    {
        coinsText.text = needShowNumInLevel().ToString();
    }
}
