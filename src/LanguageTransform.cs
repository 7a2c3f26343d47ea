/*
 * Shows exactly one of three child objects for PlayerPrefs "Language" (0 English, 1 SimpleChinese,
 * 2 DifficultChinese). It runs on enable and whenever LanguageController calls transformLanguage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LanguageTransform : MonoBehaviour
{
    public GameObject English;
    public GameObject SimpleChinese;
    public GameObject DifficultChinese;

    void OnEnable()
    {
        // All three are hidden first, so none stays visible for a stored value outside 0..2.
        English.SetActive(false);
        SimpleChinese.SetActive(false);
        DifficultChinese.SetActive(false);
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            English.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            SimpleChinese.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            DifficultChinese.SetActive(true);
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
    /// Same logic as OnEnable, called for objects that are already active when the language
    /// changes.
    /// </summary>
    public void transformLanguage()
    {
        English.SetActive(false);
        SimpleChinese.SetActive(false);
        DifficultChinese.SetActive(false);
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            English.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            SimpleChinese.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            DifficultChinese.SetActive(true);
        }
    }
}
