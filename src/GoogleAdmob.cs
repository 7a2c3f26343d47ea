/*
 * Keeps one persistent instance that other scripts call for banner, interstitial, share,
 * recommendation, rating and purchase actions, reached through the static Instance.
 */
using UnityEngine;

public class GoogleAdmob : MonoBehaviour
{
	public static GoogleAdmob Instance;

	static GoogleAdmob ()
	{}

	public GoogleAdmob ()
	{}

	void Awake ()
	{
		// Keeps the first instance across scene loads, and a later copy destroys its own object.
		if (Instance == null) {
			Instance = this;

			DontDestroyOnLoad (gameObject);//跨场景不销毁
		} else if (Instance != this) {
			Destroy (gameObject);
		}
	}

	void Start ()
	{}

	// 创建横幅广告
	public void InitAdmob (string admobID, GADAdSize size, Vector2 pos)//pos广告位置首先会乘以屏幕的分辨率
	{
	}

	//显示横幅广告
	public void SetAdmobVisible (bool isVisible)
	{
	}

	// 初始化插页式广告
	public void InitAdmobInterstitialAd ()
	{
		if (GameConfig.hasAdvertising) {

		}
	}

	//分享
	public void ShowShareActionSheet (int score, string urlString)
	{
	}

	//游戏推荐
	public void ShowRecommend (string urlString)
	{
	}

	//开启广告
	public void ShowAD ()
	{
	}

	//给游戏评论
	public void CommentGame ()
	{
	}

	//购买产品
	public void PurchaseItem ()
	{
	}
}
