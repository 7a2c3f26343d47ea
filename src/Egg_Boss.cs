/*
 * A walking boss that paces left and right, turns around when its right-side skin rays touch
 * something, and loses a hit point each time the player lands on it from above. Each hit that does
 * not kill it starts a timed fast-walk window and a coroutine that spawns minions under
 * miniBosses. Update ends the window and stops all spawning together. On death it kills every
 * minion under miniBosses and, if isNeedPassLevel is set, reports the level as passed.
 */
using System.Collections;
using UnityEngine;
using CreativeSpore.SmartColliders;

public class Egg_Boss : MonoBehaviour {
	bool isRendering=false;
	private float lastTime=0.0f;
	private float curtTime=0.0f;
	[HideInInspector]
	public int HP = 4;
	public GameObject smokeEffect;

	[HideInInspector]
	public float walkSpeed = 3.0f;
	private float startSpeed = 2.0f;
	private float addedWalkSpeed = 5.0f;
	public float thisDieReboundForce;

	private bool isDying=false;
	private GameObject player;
	private Rigidbody2D m_rigidbody2d;
	private Animator m_animator;
	private SmartRectCollider2D m_smartRectCollider2d;

    /// <summary>
    /// Seconds left in the fast-walk window. Each non-lethal hit adds 2.1 s, so two quick hits
    /// extend the window rather than restart it.
    /// </summary>
    private float AddSpeedTime;
    private bool isAddSpeed;

    public bool isNeedPassLevel = true;

    private void Awake()
	{
		m_rigidbody2d = GetComponent<Rigidbody2D>();
		m_animator = GetComponent<Animator>();
		m_smartRectCollider2d = GetComponent<SmartRectCollider2D>();
	}
	
	// Use this for initialization
	void Start () {
		m_animator.SetTrigger("Walk");
		player = GameObject.FindGameObjectWithTag("Player");
		// Faces the player once at spawn. The sign of localScale.x is the walk direction that
		// Update uses from then on.
		if(player.transform.position.x-transform.position.x>0){
			transform.localScale=new Vector3(Mathf.Abs(transform.localScale.x),transform.localScale.y,transform.localScale.z);
		}else{
			transform.localScale=new Vector3(Mathf.Abs(transform.localScale.x)*-1,transform.localScale.y,transform.localScale.z);
		}
		// For the first second the body can still move vertically. After that, its Y position and
		// rotation stay frozen.
		Invoke("SetFreezePosition",1f);
	}

	void SetFreezePosition(){
		m_rigidbody2d.constraints = RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation;
	}

	// Update is called once per frame
	void Update () {
		isRendering=curtTime == lastTime ? false:true;
		lastTime=curtTime;
		if(!isDying){
			if(m_smartRectCollider2d.SkinRightRayContacts.Contains(true)){
				transform.localScale=new Vector3(transform.localScale.x*-1,transform.localScale.y,transform.localScale.z);
			}
			transform.Translate(Vector3.right * walkSpeed * Time.deltaTime * Mathf.Sign(transform.localScale.x), Space.World);
            if (isAddSpeed)
            {
                AddSpeedTime -= Time.deltaTime;
                if (AddSpeedTime <= 0) {
                    walkSpeed = startSpeed;
                    isAddSpeed = false;
                    // Stops every CreateMiniBoss coroutine at once, including the extra ones
                    // started by repeated hits within the same window.
                    StopAllCoroutines();
                }
            }
		}else{
			StopAllCoroutines();
		}
	}

    void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag=="Player")
		{
			float bodyDirectionDotProduct = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x-transform.position.x ,coll.gameObject.transform.position.y-transform.position.y).normalized);
			// cos 45° is about 0.707, so a hit counts as a stomp only when the player is within
			// 45° of straight above. Example: offset (0.5, 1) normalizes to (0.447, 0.894), giving
			// dot 0.894, which is a stomp. Offset (1, 0.2) gives about 0.196, so the player is
			// hurt instead.
			if (bodyDirectionDotProduct > Mathf.Cos(45 * Mathf.Deg2Rad))
			{			
				// Vertical velocity is zeroed before the impulse, so the bounce does not depend on
				// how fast the player was falling.
				coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x, 0);
				coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thisDieReboundForce, ForceMode2D.Impulse);
				Danger ();
			}else if(!coll.gameObject.GetComponent<SmartPlatformController>().isStealth){
				coll.gameObject.GetComponent<SmartPlatformController>().Danger();
			}
		}
	}

    IEnumerator CreateMiniBoss() {
        while (true) {
            // A single 2.1 s window lets this spawn at 0.6, 1.2 and 1.8 s before Update stops it.
            yield return new WaitForSeconds(0.6f);
            Instantiate(miniBoss, transform.position, Quaternion.identity).transform.parent = miniBosses;
        }
    }

    void Danger()
	{
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
		HP--;
		if(HP<=0){
			Kill();
		}else{
            isAddSpeed = true;
			walkSpeed = addedWalkSpeed;
            AddSpeedTime += 2.1f;
            StartCoroutine(CreateMiniBoss());
        }
	}

    public GameObject miniBoss;
    public Transform miniBosses;

    void Kill(){
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
		isDying = true;
		m_animator.SetTrigger("Die");
		// Turning gravity off, zeroing velocity and disabling the colliders keeps the body still
		// and untouchable while Die plays during the 1 s before destruction.
		m_rigidbody2d.gravityScale = 0;
		foreach (Collider2D eachCollider in GetComponentsInChildren<Collider2D>())
		{
			eachCollider.enabled = false;
		}
		m_rigidbody2d.velocity=Vector2.zero;
		m_smartRectCollider2d.enabled = false;
        foreach (Transform m in miniBosses)
        {
            m.GetComponent<Egg_MiniBoss>().Kill();
        }
        Invoke ("playDieEffect", 0.6f);
        if (isNeedPassLevel)
        {
            BossLevelPassTrigger.instance.PassBossLevel();
        }

        Destroy(gameObject,1f);
	}

	void playDieEffect(){
		Destroy(Instantiate(smokeEffect,transform.position,Quaternion.identity),2f);
	}

	void OnWillRenderObject() {
	}
}
