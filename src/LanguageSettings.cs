using UnityEngine;

public class LanguageSettings : MonoBehaviour {
    
    /// <summary>
    /// Language codes: 0 English, 1 Simplified Chinese, 2 Traditional Chinese. Any other system
    /// language falls back to 0. Only the first launch stores it: a choice saved since stays.
    /// </summary>
    void Awake ()
    {
        if (PlayerPrefs.HasKey("Language"))
        {
            return;
        }
        if(Application.systemLanguage == SystemLanguage.English)
        {
            PlayerPrefs.SetInt("Language", 0);
        } else if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            PlayerPrefs.SetInt("Language", 1);
        } else if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            PlayerPrefs.SetInt("Language", 2);
        }
        else
        {
            PlayerPrefs.SetInt("Language", 0);
        }
    }

	void Start () {
		
	}
	
	void Update () {
		
	}
}
