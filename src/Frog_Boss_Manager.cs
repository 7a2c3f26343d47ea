/*
 * A scene singleton that owns mini frogs as its children. It spawns them half a second after the
 * boss lands, capped by child count, and kills them all when the boss dies.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Frog_Boss_Manager : MonoBehaviour {

	public static Frog_Boss_Manager instance;
	public GameObject frog_Mini_BossPrefab;
    public bool isNeedPassLevel = true;

    void Awake ()	{
		instance=this;
	}

	void Start () {
		
	}
	
	void Update () {
		
	}

	public void MiniBossSpawn(Vector3 targetPos){
		StartCoroutine(waitCreat(targetPos));
	}

	IEnumerator waitCreat( Vector3 targetPos ){
		yield return new WaitForSeconds(0.5f);
		creatForgMiniBoss (targetPos);
    }
    
	void creatForgMiniBoss(Vector3 targetPos ){
		// Allows at most three children. Frogs that are dying still count until they are
		// destroyed.
		if (transform.childCount < 3) {
			Instantiate (frog_Mini_BossPrefab, new Vector3 (targetPos.x,targetPos.y + 0.1f, targetPos.z), Quaternion.identity).transform.parent = transform;
		}
	}

	public void KillAllFrog_Boss(){
		if (transform.childCount > 0) {
			foreach (Transform frog in transform)
			{
				frog.GetComponent<Frog_MiniBoss>().Kill();
			}
		}
        if (isNeedPassLevel)
        {
            BossLevelPassTrigger.instance.PassBossLevel();
        }
    }
}
