/*
 * Handles the three language buttons, storing the choice in PlayerPrefs "Language" (0 English, 1
 * SimpleChinese, 2 DifficultChinese). Each button's first child is its selection mark, and only
 * one is shown at a time. After saving, transformLanguageNow pushes the change to each listed
 * LanguageTransform and LanguageSpriteTransform. Those components refresh by themselves only in
 * OnEnable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class LanguageController : MonoBehaviour
{

    public GameObject EnglishBtn;
    public GameObject SimpleChineseBtn;
    public GameObject DifficultChineseBtn;

    /// <summary>
    /// Each object here must carry a LanguageTransform component; GetComponent returns null
    /// otherwise and the refresh throws.
    /// </summary>
    public List<GameObject> languageTransformList = new List<GameObject>();
    public List<GameObject> languageTransformSpriteList = new List<GameObject>();

    private void OnEnable()
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        // An unset key reads 0, so a fresh install shows English as selected; a stored value
        // outside 0..2 leaves no mark.
        if (PlayerPrefs.GetInt("Language") == 0)
        {
            EnglishBtn.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 1)
        {
            SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(true);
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
    /// The mark turned on is the one under obj, the object passed by the click event, while the
    /// saved value is fixed at 0.
    /// </summary>
    public void EnglishBtnEvent(GameObject obj)
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(0).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Language", 0);
        transformLanguageNow();


    }
    public void SimpleChineseBtnEvent(GameObject obj)
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(0).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Language", 1);
        transformLanguageNow();
    }
    public void DifficultChineseBtnEvent(GameObject obj)
    {
        EnglishBtn.transform.GetChild(0).gameObject.SetActive(false);
        SimpleChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        DifficultChineseBtn.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(0).gameObject.SetActive(true);
        PlayerPrefs.SetInt("Language", 2);
        transformLanguageNow();
    }




    /// <summary>
    /// Objects that are already active get no new OnEnable call, so this explicit pass updates
    /// visible text and images. Objects not in the lists pick up the new value when they are next
    /// enabled.
    /// </summary>
    void transformLanguageNow()
    {
        if (languageTransformList.Count > 0)
        {
            for (int i = 0; i < languageTransformList.Count; i++)
            {
                languageTransformList[i].GetComponent<LanguageTransform>().transformLanguage();
            }
        }
        if (languageTransformSpriteList.Count>0)
        {
            for (int i = 0; i < languageTransformSpriteList.Count; i++)
            {
                languageTransformSpriteList[i].GetComponent<LanguageSpriteTransform>().transfromLanguageSprite();
            }
        }

    }
}
