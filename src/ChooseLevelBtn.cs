/*
 * Drives one level button on the level-select map, using the GameObject's name as the key into
 * XmlManager's level dictionary. Awake loads the XML, then sets the button sprite, the "New" badge
 * and the star display from the level's state and star total, and shows the first-level finger
 * hint once. LevelBtnEvent runs on click. It records the chosen name in GameManager, then either
 * opens the star-cost unlock panel or loads TransitionScene with GameManager.loadSceneName set to
 * this level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChooseLevelBtn : MonoBehaviour
{
    /// <summary>
    /// Shared unlock panel, filled with the price when a state-1 level has a positive price.
    /// PanelSwitch.CostStar finishes the purchase, reading the price back from CostStarText and the
    /// level from GameManager.levelChooseBtnName.
    /// </summary>
    public GameObject CostStarUnlockLevelPanel;
    public Text CostStarText;
    public GameObject LifeTips;
    private GameObject Stars;
    private GameObject NewLevelImage;


    public Sprite passBtnLevel;
    public Sprite notPassBtnLevel;
    public Sprite notOpenBtnLevel;

    public GameObject m_fingertip;
    private void Awake()
    {
        // Both children must exist under the button with these exact names; Find returns null
        // otherwise and .gameObject then throws.
        Stars = transform.Find("Stars").gameObject;
        NewLevelImage = transform.Find("New").gameObject;
        // The dictionary is loaded before any state check below. A button whose name is not a key
        // keeps its prefab sprite and children unchanged.
        XmlManager.Instance.LoadXml();
        //不同状态的关卡图片切换
        if (XmlManager.Instance.levelInfoDict.ContainsKey(gameObject.name))
        {
            LevelInfo levelInfo = XmlManager.Instance.levelInfoDict[gameObject.name];
            // States 0 and 1 both use the locked sprite; only state 1 adds the "New" badge.
            if (levelInfo.state == 0)
            {
                GetComponent<Image>().sprite = notOpenBtnLevel;
                GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(false);
                Stars.SetActive(false);
            }
            else if (levelInfo.state == 1)
            {
                GetComponent<Image>().sprite = notOpenBtnLevel;
                GetComponent<Image>().SetNativeSize();

                NewLevelImage.SetActive(true);
                Stars.SetActive(false);
            }             
            else  if (levelInfo.state == 2)
            {
                GetComponent<Image>().sprite = notPassBtnLevel;
                GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(false);
                Stars.SetActive(false);
            }
            else if(levelInfo.state == 3){
                GetComponent<Image>().sprite = passBtnLevel;
                GetComponent<Image>().SetNativeSize();
                NewLevelImage.SetActive(false); 
                // Only the sum of the three star values matters, not which ones are set: star1=1,
                // star2=0, star3=1 sums to 2 and enables only child "2". Exactly one of "1", "2",
                // "3" is shown for totals 1 to 3, and a total outside 0..3 leaves Stars as in the
                // prefab.
                if (levelInfo.star1+ levelInfo.star2+ levelInfo.star3 == 0)
                {
                    Stars.SetActive(false);
                }
                else if (levelInfo.star1 + levelInfo.star2 + levelInfo.star3 == 1)
                {
                    Stars.SetActive(true);
                    Stars.transform.Find("1").gameObject.SetActive(true);
                    Stars.transform.Find("2").gameObject.SetActive(false);
                    Stars.transform.Find("3").gameObject.SetActive(false);
                }
                else if (levelInfo.star1 + levelInfo.star2 + levelInfo.star3 == 2)
                {
                    Stars.SetActive(true);
                    Stars.transform.Find("1").gameObject.SetActive(false);
                    Stars.transform.Find("2").gameObject.SetActive(true);
                    Stars.transform.Find("3").gameObject.SetActive(false);
                }
                else if (levelInfo.star1 + levelInfo.star2 + levelInfo.star3 == 3)
                {
                    Stars.SetActive(true);
                    Stars.transform.Find("1").gameObject.SetActive(false);
                    Stars.transform.Find("2").gameObject.SetActive(false);
                    Stars.transform.Find("3").gameObject.SetActive(true);
                }
            }
        }

        //第一关的指引
        if (m_fingertip != null && XmlManager.Instance.levelInfoDict.ContainsKey(gameObject.name) && XmlManager.Instance.levelInfoDict[gameObject.name].state==2){
            if (PlayerPrefs.GetInt("fingertip") == 0)
            {
                m_fingertip.SetActive(true);
                PlayerPrefs.SetInt("fingertip", 1);
            }
            else
            {
                m_fingertip.SetActive(false);
            }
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

    public void LevelBtnEvent(){

        // The click sound plays even for buttons with no level entry or in state 0, which
        // otherwise do nothing.
        SoundManager.instance.PlaySound(SoundManager.instance.UI_Btn);
        if (XmlManager.Instance.levelInfoDict.ContainsKey(gameObject.name))
        {
            if (m_fingertip != null&&m_fingertip.activeInHierarchy)
            {
                m_fingertip.SetActive(false);
            }
            // Stored before the state branch so PanelSwitch.CostStar knows which level to unlock
            // after the player confirms.
            GameManager.Instance.levelChooseBtnName = gameObject.name;
            LevelInfo levelInfo = XmlManager.Instance.levelInfoDict[gameObject.name];
            if (levelInfo.state != 0)
            {
                if (levelInfo.state == 1)
                {
                    // A state-1 level with price 0 unlocks for free: its state is written as 2 and
                    // the level loads at once. With price > 0 only the panel opens and nothing is
                    // saved yet.
                    if (levelInfo.price > 0)
                    {
                        CostStarUnlockLevelPanel.SetActive(true);
                        CostStarText.text = levelInfo.price.ToString();
                    }
                    else
                    {
                        XmlManager.Instance.UpdateXml(gameObject.name, "State", 2);
                        GameManager.Instance.loadSceneName = gameObject.name;
                        SceneManager.LoadScene("TransitionScene");

                    }
                }
                else
                {
                    // States 2, 3 and any other nonzero state load directly. loadSceneName carries
                    // the level name across the scene load, and MenuManager.Start later uses it to
                    // reopen that level's map.
                    GameManager.Instance.loadSceneName = gameObject.name;
                    SceneManager.LoadScene("TransitionScene");
                }
            }          
        }
    }
}
