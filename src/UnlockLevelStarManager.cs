/*
 * Tracks stars collected inside a level scene and brightens the star icons in the HUD. Awake sets
 * the static Instance, restores star names saved in GameManager.unlockLevelStarList, and calls
 * StarShow. StarShow colors the stars already earned in the XML save for the active scene, then
 * one more icon per collected star. SaveStarData copies collected names into GameManager, and
 * RemoveStarData clears both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UnlockLevelStarManager : MonoBehaviour
{
    public static UnlockLevelStarManager Instance;
    [HideInInspector]
    public List<string> starList = new List<string>();

    public Sprite whiteStarSprite;
    public Sprite yellowStarSprite;

    public GameObject stars;
    private void Awake()
    {
        Instance = this;  
        // Copies without duplicates, so a star name saved twice is restored once.
        if (GameManager.Instance != null && GameManager.Instance.unlockLevelStarList.Count>0)
        {
            foreach(string star in GameManager.Instance.unlockLevelStarList)
            {
                if (!starList.Contains(star))
                {
                    starList.Add(star);
                }
            }
        }
        StarShow();

    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void GetStar(GameObject star)
    {
        
        // Adds the name as given; duplicates are filtered only in Awake and SaveStarData.
        starList.Add(star.name);
        StarShow();
    }

    public void StarShow()
    {
        int markPassStarNum = 0;
        if (XmlManager.Instance!=null)
        {
            XmlManager.Instance.LoadXml();
            if (XmlManager.Instance.levelInfoDict.ContainsKey(SceneManager.GetActiveScene().name))
            {
                LevelInfo LI = XmlManager.Instance.levelInfoDict[SceneManager.GetActiveScene().name];
                // Earned stars take the first icon slots and collected stars follow them: 2 earned
                // and 1 collected color children 0, 1 and 2.
                markPassStarNum = LI.star1 + LI.star2 + LI.star3;
                for(int i=0;i< LI.star1 + LI.star2 + LI.star3;i++)
                {
                    Color starColor = new Color(1, 1, 1, 1);
                    stars.transform.GetChild(i).GetComponent<Image>().color = starColor;
                }
            }
        }
        // The stars object needs at least as many children as earned plus collected stars, or
        // GetChild throws.
        for (int i=0;i<starList.Count;i++)
        {
            // Icons are only set to opaque white here; nothing in this class sets them back.
            Color starColor = new Color(1, 1, 1, 1);
            stars.transform.GetChild(i+ markPassStarNum).GetComponent<Image>().color = starColor;
        }
    }
    /// <summary>
    /// Merges without duplicates, so a later Awake reading GameManager's list restores these stars.
    /// </summary>
    public void SaveStarData()
    {
        if (starList.Count > 0)
        {
            foreach (string star in starList)
            {
                if (!GameManager.Instance.unlockLevelStarList.Contains(star))
                {
                    GameManager.Instance.unlockLevelStarList.Add(star);
                }
            }
        }
    }

    /// <summary>
    /// Clears GameManager's list and this one; icons already colored stay lit until the scene
    /// reloads.
    /// </summary>
    public void RemoveStarData()
    {
        GameManager.Instance.unlockLevelStarList.Clear();
        starList.Clear();
    }


}
