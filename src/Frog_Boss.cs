/*
 * A boss frog that hops in timed cycles. Update counts Timer up to timeInterval and fires the
 * Jumping trigger. jump adds an upward impulse plus a horizontal iTween move. The first grounded
 * frame after a short delay ends the hop, resets Timer and asks Frog_Boss_Manager to spawn a mini
 * frog at the landing spot. In World5-4 the cycle runs only on frames where the frog was rendered.
 * Three stomps kill it, which also kills every mini frog through the manager.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
using System.Collections;
using UnityEngine.SceneManagement;



public class Frog_Boss : MonoBehaviour {

	bool isRendering=false;
	private float lastTime=0.0f;
	private float curtTime=0.0f;
	private int HP=3;
	private float Timer;
    public float attackDistance;
    private float frog_PlayerDistance;
	private bool isStopItween;
	private bool isDying;
	public GameObject smokeEffect;

	public float jumpSpeed = 5.0f;
	public float timeInterval = 1.5f;
	[HideInInspector]
	public bool isCheckIsRender = true;
	
	private Rigidbody2D m_rigidbody2d;
	private SmartRectCollider2D m_smartRectCollider2d;

	[HideInInspector]
	public GameObject player;
    private Animator m_Animator;

    public float thisDieReboundForce;

    void Awake() {
		m_rigidbody2d = GetComponent<Rigidbody2D>();
		m_smartRectCollider2d = GetComponent<SmartRectCollider2D>();
		m_Animator=GetComponent<Animator>();
	}

	void Start(){
		player=GameObject.FindGameObjectWithTag("Player");
	}

	// Update is called once per frame
	void Update () {
		// OnWillRenderObject updates curtTime, so curtTime differs from lastTime only if a camera
		// rendered the frog since the previous Update.
		isRendering=curtTime == lastTime ? false:true;
		lastTime=curtTime;
		// Outside World5-4 the render gate is bypassed and the frog always acts.
		if(!SceneManager.GetActiveScene().name.Equals("World5-4")){
            isRendering = true;
        }
        if (isRendering) {
			if (!isDying) {
				if (m_smartRectCollider2d.SkinBottomRayContacts.Contains (true)) {
					if (m_smartRectCollider2d.SkinRightRayContacts.Contains (true)) {
						transform.localScale = new Vector3 (-transform.localScale.x, transform.localScale.y, 1);
					}
                    // isStopItween turns true only 0.1 s after jump, so the ground contact still
                    // present at takeoff does not end the hop at once.
                    if (isStopItween) {
						Debug.Log ("Frog Stop Itween!!!");
						m_Animator.SetTrigger ("Landing");
						iTween.Stop (gameObject);
						Timer = 0;
						isStopItween = false;
						isCheckIsRender = true;

						Frog_Boss_Manager.instance.MiniBossSpawn (transform.position);
					}
				}
				if (Timer > timeInterval) {
					m_Animator.SetTrigger ("Jumping");
					Timer = 0;
				} else {
					Timer += Time.deltaTime;
				}
			} else {
				Timer=0;
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag=="Player")
		{
			float bodyDirectionDotProduct = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x-transform.position.x ,coll.gameObject.transform.position.y-transform.position.y).normalized);
			if (bodyDirectionDotProduct > Mathf.Cos(45 * Mathf.Deg2Rad))
			{ 
				coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x, 0);
				// Pushes the player upward and against the frog's facing. Example: facing right
				// with force F gives an impulse of (-F, 1.73F).
				coll.gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1*Mathf.Sign (transform.localScale.x),1.73f)*thisDieReboundForce, ForceMode2D.Impulse);
				Danger ();


			}else if(!coll.gameObject.GetComponent<SmartPlatformController>().isStealth){
				coll.gameObject.GetComponent<SmartPlatformController>().Danger();
			}
		}
	}
	

	void Danger()
	{
		HP--;
		if(HP<=0){
			Kill();
		}else{
			// A non-lethal hit triggers an immediate jump and restarts the interval.
			m_Animator.SetTrigger ("Jumping");
			Timer=0;
		}
	}

	void Kill()
	{
		isDying=true;
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
		iTween.Stop (gameObject);
		m_Animator.SetTrigger ("Dying");
		m_rigidbody2d.gravityScale = 0;
		foreach (Collider2D eachCollider in GetComponentsInChildren<Collider2D>())
		{
			eachCollider.enabled = false;
		}
		m_smartRectCollider2d.enabled = false;
		m_rigidbody2d.velocity=Vector2.zero;
		// Also reports the level as passed when the manager's isNeedPassLevel is set.
		Frog_Boss_Manager.instance.KillAllFrog_Boss ();
		Invoke ("playDieEffect", 0.5f);
        Destroy(gameObject,1f);
	}

	void playDieEffect(){
		Destroy(Instantiate(smokeEffect,transform.position,Quaternion.identity),2f);
	}

	void jump(){
		if (!isDying) {
			Hashtable ht = new Hashtable ();
			float MoveX = 0;
			// Hop length is always attackDistance in the facing direction; it never aims at the
			// player.
			MoveX = attackDistance * (transform.localScale.x>0?1:-1);
			ht.Add ("x", MoveX);
			ht.Add ("time", 0.7f);
			ht.Add ("EaseType", iTween.EaseType.linear);
			iTween.MoveAdd (gameObject, ht);
			m_rigidbody2d.AddForce(transform.up * jumpSpeed, ForceMode2D.Impulse);
			isCheckIsRender = false;
			Invoke ("SetIsStopItweenTrue",0.1f);
		}
	}

	private void SetIsStopItweenTrue(){
		isStopItween = true;
	}

	void OnWillRenderObject() {
		curtTime = Time.time;
	}
}
