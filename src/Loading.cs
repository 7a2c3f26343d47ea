using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Loading : MonoBehaviour {

	AsyncOperation async;

	// Use this for initialization
	void Start () {
		StartCoroutine (loadScene());
	}
	
	// Update is called once per frame
	void Update () {	
	}

	IEnumerator loadScene()
	{
		// The load starts after 1.5 seconds; loadSceneName must name a scene in the build.
		yield return new WaitForSeconds(1.5f);
		//切换场景 为null 默认没找到场景 要 场景命或索引
		async = SceneManager.LoadSceneAsync(GameManager.Instance.loadSceneName);
		//循环遍历是否异步加载完毕
		yield return async;
	}
}
