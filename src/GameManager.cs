/*
 * Keeps one instance alive across scenes as a shared store of game state that other scripts read
 * and set directly: checkpoint data, collected keys, unlocked stars, and flags for ad and purchase
 * prompts. On Android it also holds the current Unity activity. It credits bought coins to the
 * saved total.
 */
using System.Collections.Generic;
using UnityEngine;
using SgLib;

public class GameManager : MonoBehaviour
{
	/* Settings */
	public static GameManager Instance;
	[HideInInspector]
	public List<string> unlockLevelStarList = new List<string>();
	[HideInInspector]
	public string loadSceneName = "";
	[HideInInspector]
	public string levelChooseBtnName = "";
	[HideInInspector]
	public int mamioState = 1;
	[HideInInspector]
	public List<string> KeysNamesList = new List<string>();
	[HideInInspector]
	public int KeysNum;
	[HideInInspector]
	public bool isGoCheckPoint;

	[HideInInspector]
	public Vector3 CheckTransform;
	[HideInInspector]
	public GameObject checkPointGameObject;

	[HideInInspector]
	public bool isRemindCostMoneyBuyCoins;////射击哈士奇出现“价格昂贵购买物品”提示时

	[HideInInspector]
	public AndroidJavaClass JC;
	[HideInInspector]
	public AndroidJavaObject JO;

	[HideInInspector]
	public bool isEnemyControlHide;////射击魔法蘑菇后，隐藏所有敌人相关控制
	[HideInInspector]
	public bool isWatchAdsResurrection;////观看广告后复活相关控制
	[HideInInspector]
	public bool isWatchAdsLuckDraw;////观看广告后抽SR相关控制

	[HideInInspector]
	public bool isOutCameraDie;

	static GameManager ()
	{}

	void Awake ()
	{
		
		// The first GameManager to wake becomes Instance and survives scene loads, and any later
		// copy destroys its own object.
		if (Instance == null) {
			Instance = this;

			DontDestroyOnLoad (gameObject);//跨场景不销毁
		} else if (Instance != this) {
			Destroy (gameObject);
		}

		if (Application.platform == RuntimePlatform.Android) 
		{
			// Runs only on an Android device, because AndroidJavaClass needs the Android Java
			// runtime, so JC and JO stay null on other platforms.
			JC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
			JO = JC.GetStatic<AndroidJavaObject>("currentActivity");
		}

	}

	void Start ()
	{
	}

	void Update ()
	{
		
	}

	public void CostMoneyBuyCoinsSuccess()
	{
		int coinsNum = PlayerPrefs.GetInt("Coins", 0);

		// Adds 5000 to the saved coin count, so 1200 becomes 6200, then refreshes the on-screen
		// values through DataShow.
		PlayerPrefs.SetInt("Coins", coinsNum + 5000);
		Debug.Log(">>>>>>>>>>>>>>>>>CostMoneyBuyCoinsSuccess!!!");
		DataShow.instance.showData();
	}

}
