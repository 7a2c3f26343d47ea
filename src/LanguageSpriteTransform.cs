/*
 * Sets an Image's sprite to the one for the language in PlayerPrefs "Language" and resizes it to
 * the sprite's native size. It runs on each enable and again when LanguageController calls
 * transfromLanguageSprite after a change. It needs an Image on the same object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LanguageSpriteTransform : MonoBehaviour
{
    public Sprite EnglishSprite;
    public Sprite SimpleChineseSprite;
    public Sprite DifficultChineseSprite;

    void OnEnable()
    {
        Image image = this.GetComponent<Image>();
        // A stored value other than 0, 1 or 2 leaves the current sprite; an unset key reads 0 and
        // picks English.
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            image.sprite = EnglishSprite;
            image.SetNativeSize();

        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {

            image.sprite = SimpleChineseSprite;
            image.SetNativeSize();
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {

            image.sprite = DifficultChineseSprite;
            image.SetNativeSize();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Same selection as OnEnable, exposed for LanguageController because an active object gets no
    /// OnEnable call when the setting changes.
    /// </summary>
    public void transfromLanguageSprite()
    {
        Image image = this.GetComponent<Image>();
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            image.sprite = EnglishSprite;
            image.SetNativeSize();

        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {

            image.sprite = SimpleChineseSprite;
            image.SetNativeSize();
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {

            image.sprite = DifficultChineseSprite;
            image.SetNativeSize();
        }
    }
}
