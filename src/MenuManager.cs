/*
 * Runs the world-map menu: counts how many worlds are open, gives their buttons the unlock or
 * locked sprite, and shows one level map. The first world is always open, and each key containing
 * "Boss" with state above 2 opens one more. Start then shows the map for the world of the last
 * loaded level, or the next world if a boss was just beaten and that world's first level is in
 * state 1. A button's sprite doubles as its lock flag, and its name is parsed as the index into
 * levelMaps.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject[] levelMaps;
    public GameObject[] levelMapMenuBtns;


    public Sprite unlockSprite;
    public Sprite lockedSprite;
    public GameObject btnEffect;
    private void Awake()
    {
       

    }

    // Start is called before the first frame update
    void Start()
    {
        XmlManager.Instance.LoadXml();
        // Starts at 1 so the first world is always open; two passed boss levels give mapNum 3, so
        // buttons 0 to 2 get unlockSprite.
        int mapNum = 1;
        // 确定场景开启数量
        foreach (string key in XmlManager.Instance.levelInfoDict.Keys) { 
            if(key.Contains("Boss")&& XmlManager.Instance.levelInfoDict[key].state > 2 )
            {
                mapNum += 1;
            }
        }
        //确定场景开启按钮图片
        for (int i = 0; i < levelMapMenuBtns.Length; i++)
        {
            if (i < mapNum)
            {
                levelMapMenuBtns[i].GetComponent<Image>().sprite = unlockSprite;
            }
            else
            {
                levelMapMenuBtns[i].GetComponent<Image>().sprite = lockedSprite;
            }
        }

        //初始状态为第一个场景
        levelMapMenuBtn(levelMapMenuBtns[0]);
        //如果在场景中进行过操作，则定位到最近场景
        if (GameManager.Instance.loadSceneName != "")
        {
            // Substring(0, 6) needs a name at least 6 characters long and takes the "WorldN"
            // prefix: "World2-3" gives "World2". The next world's first-level key, such as
            // "World3-1", must exist in the dictionary or the indexer throws.
            if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World1"))
            {
                levelMapMenuBtn(levelMapMenuBtns[0]);
                // State 1 for the next world's first level means it can be unlocked but has not
                // been opened yet, so after a boss level the next map is shown instead.
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World2-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[1]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World2"))
            {
                levelMapMenuBtn(levelMapMenuBtns[1]);
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World3-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[2]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World3"))
            {
                levelMapMenuBtn(levelMapMenuBtns[2]);
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World4-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[3]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World4"))
            {
                levelMapMenuBtn(levelMapMenuBtns[3]);
                if (GameManager.Instance.loadSceneName.Contains("Boss") && XmlManager.Instance.levelInfoDict["World5-1"].state == 1)
                {
                    levelMapMenuBtn(levelMapMenuBtns[4]);
                }
            }
            else if (GameManager.Instance.loadSceneName.Substring(0, 6).Contains("World5"))
            {
                // World5 goes through the click handler, so unlike the other branches it also
                // plays the button sound and resets button scales.
                levelMapMenuBtnEvent(levelMapMenuBtns[4]);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Click handler. A button without unlockSprite ignores the click. Otherwise it resets every
    /// button's scale to 1, moves btnEffect over the pressed button and shows only the map at index
    /// int.Parse(obj.name).
    /// </summary>
    public void levelMapMenuBtnEvent(GameObject obj)
    {
        if (obj.GetComponent<Image>().sprite == unlockSprite)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
            foreach (GameObject levelMapMenuBtn in levelMapMenuBtns)
            {
                levelMapMenuBtn.transform.localScale = new Vector3(1, 1, 1);
            }
        
           
            btnEffect.transform.position = obj.transform.position;
            foreach (GameObject levelMap in levelMaps)
            {
                levelMap.SetActive(false);
            }
            levelMaps[int.Parse(obj.name)].SetActive(true);
        }
    }

    /// <summary>
    /// Silent variant for selection from code, with no sound and no scale reset; obj.name must
    /// parse to an index inside levelMaps or this throws.
    /// </summary>
    public void levelMapMenuBtn(GameObject obj)
    {
        if (obj.GetComponent<Image>().sprite == unlockSprite)
        {

            btnEffect.transform.position = obj.transform.position;
            foreach (GameObject levelMap in levelMaps)
            {
                levelMap.SetActive(false);
            }
            levelMaps[int.Parse(obj.name)].SetActive(true);
        }
    }
}
