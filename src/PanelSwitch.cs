/*
 * Switches the menu's overlay panels and completes star-cost level unlocks. Setting and Shop hide
 * every panel in allPanels before showing one, and Close hides the object passed in. CostStar
 * spends stars for the level chosen by ChooseLevelBtn. Start opens only the shop when
 * GameManager.isRemindCostMoneyBuyCoins is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelSwitch : MonoBehaviour
{
    public GameObject[] allPanels;
    public GameObject settingPanel;
    public GameObject shopPanel;
    public GameObject NotEnoughStarPanel;
    public GameObject CostStarUnlockLevelPanel;

    public Text CostStarText;

    // Start is called before the first frame update
    void Start()
    {

        XmlManager.Instance.LoadXml();
        List<LevelInfo> infolist = new List<LevelInfo>();
        foreach (string key in XmlManager.Instance.levelInfoDict.Keys)
        {
            infolist.Add(XmlManager.Instance.levelInfoDict[key]);
        }

        foreach (LevelInfo info in infolist) {
        }


        // When this flag is set, the scene opens with every panel in allPanels hidden and the shop
        // shown.
        if (GameManager.Instance.isRemindCostMoneyBuyCoins) {
            foreach (GameObject obj in allPanels)
            {
                obj.SetActive(false);
            }
            shopPanel.SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Setting() {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        foreach (GameObject obj in allPanels) {
            obj.SetActive(false);
        }
        settingPanel.SetActive(true);
    }


    public void Shop()
    {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);

        foreach (GameObject obj in allPanels)
        {
            obj.SetActive(false);
        }
        shopPanel.SetActive(true);
    }

    public void Close(GameObject obj) {

        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        obj.SetActive(false);
    }

    //点击解锁按钮后，查询当前star是否足够，若足够，扣除Stat开启相应关卡，并进入关卡，克隆面板关闭。
    //不够则弹出星星不足面板
    public void CostStar() {
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        // The price is read back from CostStarText, which ChooseLevelBtn filled with
        // levelInfo.price, so the label must hold an integer or int.Parse throws.
        if (PlayerPrefs.GetInt("Star", 0) >= int.Parse(CostStarText.text))
        {
            int star = PlayerPrefs.GetInt("Star", 0);
            PlayerPrefs.SetInt("Star", star - int.Parse(CostStarText.text));
            CostStarUnlockLevelPanel.SetActive(false);
            GameManager.Instance.loadSceneName = GameManager.Instance.levelChooseBtnName;
            XmlManager.Instance.UpdateXml(GameManager.Instance.levelChooseBtnName, "State", 2);
            SceneManager.LoadScene("TransitionScene");
        }
        else
        {
            // On a shortfall no stars are deducted; the unlock panel closes and the not-enough
            // panel opens.
            NotEnoughStarPanel.SetActive(true);
            CostStarUnlockLevelPanel.SetActive(false);
        }
    }


    public void lifeTipsEvent() { 
  
    }

}
