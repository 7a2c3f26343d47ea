/*
 * Keeps the player's bullet count in PlayerPrefs under "NowBulletNum" and mirrors it on the
 * attached Text; other code reaches it through the static instance set in Awake. A refill copies
 * the stored maximum, and each change rewrites the text by reading the value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletManager : MonoBehaviour
{
    public static BulletManager instance;

    private Text bulletText;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        bulletText = GetComponent<Text>();
        bulletText.text = PlayerPrefs.GetInt("NowBulletNum", 0).ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UseBullet()
    {
        // The count is clamped at zero, so using a bullet with none left keeps it at 0.
        int num = PlayerPrefs.GetInt("NowBulletNum", 0);
        if (num > 0)
        {
            num--;
        }
        PlayerPrefs.SetInt("NowBulletNum", num);
        bulletText.text = PlayerPrefs.GetInt("NowBulletNum", 0).ToString();
    }

    public void GetBullet()
    {
        // A refill replaces the current count with "MaxBulletNum" rather than adding to it; a
        // missing key gives 0.
        int num = PlayerPrefs.GetInt("MaxBulletNum", 0);
        PlayerPrefs.SetInt("NowBulletNum", num);
        bulletText.text = PlayerPrefs.GetInt("NowBulletNum", 0).ToString();
    }

    public void SetBulletZero()
    {
        PlayerPrefs.SetInt("NowBulletNum", 0);
        bulletText.text = PlayerPrefs.GetInt("NowBulletNum", 0).ToString();
        // Emptying the bullets also sets mamioState to 1, the value PassLevelTrigger records for
        // the small form.
        GameManager.Instance.mamioState = 1;
    }
}
