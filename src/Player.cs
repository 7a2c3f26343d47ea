/*
 * Sends the player and camera back to their saved positions when the player touches an object
 * named Line. Also offers UI actions: going back to the Level scene after stopping the animator
 * and background movers and reporting one level to the SDK, plus rating, sharing and more-games
 * links.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

	public GameObject player;
	public GameObject m_camera;
	Vector3 playerPos;
	Vector3 cameraPos;

	void Awake () {
		playerPos = player.transform.position;
		// The camera is moved by -20 on x and y before being saved, so every reset restores this
		// shifted position, not the one set in the scene.
		m_camera.transform.position = new Vector3 (m_camera.transform.position.x - 20.0f, m_camera.transform.position.y - 20.0f, m_camera.transform.position.z);
		cameraPos = m_camera.transform.position;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.name=="Line")
		{
			player.transform.position = playerPos;
			m_camera.transform.position = cameraPos;
		}
	}

	void _TopToStart()
	{
		//Disable the animator and the bgmove
		GetComponent<Animator>().enabled = false;
		BgMove[] temp = UnityEngine.Object.FindObjectsOfType<BgMove>();
		foreach (BgMove item in temp)
			item.enabled = false;

		XmlManager.Instance.LoadXml();

		if (QuickSDKManager.Instance)
		{
			foreach (KeyValuePair<string, LevelInfo> kvp in XmlManager.Instance.levelInfoDict)
			{
				// Because of the break, only the first level in dictionary order with state 1 or 2
				// is reported.
				if (kvp.Value.state == 1 || kvp.Value.state == 2)
				{
					QuickSDKManager.Instance.EnterGame(kvp.Value.name);
					break;
				}
			}
		}

		//go back to TopLevelSelectPanel
		SceneManager.LoadScene("Level");
	}

	public void TopToStart()
	{
		_TopToStart();
	}

	public void Comment()
	{
			GoogleAdmob.Instance.CommentGame();
	}

	public void	Share()
	{
			GoogleAdmob.Instance.ShowShareActionSheet (100, "https://itunes.apple.com/app/idYOUR_APP_ID");
	}

	public void MoreGames()
	{
			Application.OpenURL("https://itunes.apple.com/us/developer/sample-developer/idYOUR_DEVELOPER_ID"); 
	}
}
