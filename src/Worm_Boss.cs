/*
 * A worm boss that repeatedly surfaces under a randomly chosen brick, rises, waits and sinks,
 * destroying bricks it touches. The loop is SetWormPos then Move, whose final tween calls
 * SetWormPos again when it completes. When no target bricks remain, the loop stops. Tail hits call
 * Danger, which retreats early and restarts the loop; the third hit calls Kill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;
using UnityEngine.SceneManagement;


public class Worm_Boss : MonoBehaviour {

	bool isRendering=false;
	private float lastTime=0.0f;
	private float curtTime=0.0f;
    [HideInInspector]
	public int HP = 3;
	public float waitTime = 2;
	public GameObject smokeEffect;
	[HideInInspector]
	public List<GameObject> Bricks_List = new List<GameObject>();
	public GameObject BrokenBricks;
	private Animator m_animator;


    public float thisPosY=0.07f;
    bool isStart=true;
    private bool isDying = false;
	private void Awake() {
		m_animator = GetComponent<Animator>();

		foreach (Transform brick in BrokenBricks.transform)
		{
			Bricks_List.Add(brick.gameObject);
        }
    }

	void Start () {
        // In World5-1 the loop instead waits for the first rendered frame, which Update handles.
        if (!SceneManager.GetActiveScene().name.Equals("World5-1")) {
            Invoke("WaitSetPos", 0.7f);
        }
    }
    void WaitSetPos()
    {
        SetWormPos();
    }
    // Update is called once per frame
    void Update () {
		isRendering=curtTime == lastTime ? false:true;
		lastTime=curtTime;
        // isStart makes this fire only once, 0.7 s after a camera first renders the worm.
        if (SceneManager.GetActiveScene().name.Equals("World5-1") && isRendering && isStart) {
            Invoke("WaitSetPos", 0.7f);
            isStart = false;
        }
	}


	void Move(){
		Hashtable ht1 = new Hashtable ();
		ht1.Add ("y", thisPosY);
		ht1.Add ("time", 3f);
		ht1.Add ("EaseType", iTween.EaseType.easeOutCubic);
		iTween.MoveTo (gameObject, ht1);
		Hashtable ht = new Hashtable ();
		ht.Add ("y", -3.5f);
		ht.Add ("time", 1.5f);
		// Starts 3 s in, once the rise to thisPosY has finished, and sinks 3.5 units below where
		// the rise ended.
		ht.Add ("delay", 3f);
		ht.Add ("oncomplete", "SetWormPos");
		ht.Add ("oncompletetarget", gameObject);
		iTween.MoveAdd (gameObject, ht);
	}

	void SetWormPos(){
		// With no bricks left, the worm stays where it is and the loop ends.
		if (Bricks_List.Count > 0) {
			int index = Random.Range(0, Bricks_List.Count);
            // Only x moves to the chosen brick; y and z stay where the last sink left them.
            transform.position = new Vector3(Bricks_List[index].transform.position.x+0.24f,transform.position.y,transform.position.z);
            Move();	
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		switch (coll.gameObject.tag) {
		case "Player":
			break;
		case "Brick":
			if (Bricks_List.Contains(coll.gameObject))
			{
                SoundManager.instance.PlayOtherSound(SoundManager.instance.boxAudio, SoundManager.instance.BoxFracture);
                Bricks_List.Remove(coll.gameObject);
				Destroy(coll.gameObject);
			}
			break;
		}
	}

	public void Danger()
	{
		HP--;
		if(HP<=0){
			Kill();
		}else{
			// Stopping the current tweens cancels any pending rise or sink, so the retreat starts
			// from the current position.
			iTween.Stop (gameObject);
			Hashtable ht = new Hashtable ();
			ht.Add ("y", -3.5f);
			ht.Add ("time", 1.5f);
			ht.Add ("oncomplete", "SetWormPos");
			ht.Add ("oncompletetarget", gameObject);
			iTween.MoveAdd (gameObject, ht);
		}
	}

	public void Kill()
	{
		isDying = true;
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
		m_animator.SetTrigger ("Die");
		GetComponent<Collider2D>().enabled=false;
        // In World5-1, the worm's death does not report the level as passed.
        if (!SceneManager.GetActiveScene().name.Equals("World5-1"))
        {
            BossLevelPassTrigger.instance.PassBossLevel();
        }
        Invoke ("playEffect", 0.5f);
        Destroy(gameObject,1f);
	}

	void playEffect(){
		Destroy(Instantiate(smokeEffect,transform.position,Quaternion.identity),2f);
	}

	void OnWillRenderObject() {
		curtTime = Time.time;
	}

}
