/*
 * A mini frog that hops on a timer like the boss frog. When grounded it turns to face the player,
 * and when the player is near it sizes each hop to land on the player's x. A stomp from above, any
 * touch while the player is invincible, or a bullet kills it. Side contact hurts a player who is
 * not in stealth. It has no render gate and spawns nothing on landing.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;
using System.Collections;

public class Frog_MiniBoss : MonoBehaviour {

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
			if (!isDying) {
				if (m_smartRectCollider2d.SkinBottomRayContacts.Contains (true)) {
                    // Re-aims on every grounded frame. When the x positions are equal, the facing
                    // is left as it is.
                    if (transform.position.x - player.transform.position.x > 0)
                    {
                        transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
                    }
                    else if (transform.position.x - player.transform.position.x < 0)
                    {
                        transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, 1);
                    }
                    // isStopItween becomes true 0.1 s after jump, so takeoff contact does not
                    // cancel the hop.
                    if (isStopItween)
                    {
						Debug.Log ("Frog Stop Itween!!!");
						m_Animator.SetTrigger ("Landing");
						iTween.Stop (gameObject);
						Timer = 0;
						isStopItween = false;
						isCheckIsRender = true;
					}
				}
				// Timer keeps counting while airborne; the landing branch resets it.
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

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag=="Player")
		{
			float bodyDirectionDotProduct = Vector2.Dot(transform.up, new Vector2(coll.gameObject.transform.position.x-transform.position.x ,coll.gameObject.transform.position.y-transform.position.y).normalized);
            // Invincibility takes priority over the stomp test computed above.
            if (coll.gameObject.GetComponent<SmartPlatformController>().isInvincible)
            {
                Kill();
            }
            else
            {
                if (bodyDirectionDotProduct > Mathf.Cos(45 * Mathf.Deg2Rad))
                {
                    coll.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(coll.gameObject.GetComponent<Rigidbody2D>().velocity.x, 0);
                    coll.gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up * thisDieReboundForce, ForceMode2D.Impulse);
                    Kill();
                }
                else if (!coll.gameObject.GetComponent<SmartPlatformController>().isStealth)
                {
                    coll.gameObject.GetComponent<SmartPlatformController>().Danger();
                }

            }
		}
		if (coll.gameObject.tag=="Bullet") {
			Kill ();
            Destroy(coll.gameObject);
		}
	}
	
	public void Kill()
	{
		isDying=true;
		SoundManager.instance.PlayOtherSound(SoundManager.instance.otherAudio, SoundManager.instance.Enemy_BeAttacked);
		iTween.Stop (gameObject);
		m_Animator.SetTrigger ("Dying");
		m_rigidbody2d.gravityScale = 0;
		// Disabling the colliders ends trigger contact for the second before destruction.
		foreach (Collider2D eachCollider in GetComponentsInChildren<Collider2D>())
		{
			eachCollider.enabled = false;
		}
		m_smartRectCollider2d.enabled = false;
		m_rigidbody2d.velocity=Vector2.zero;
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
            // Range uses straight-line distance, but the hop covers only the x gap. Example: with
            // attackDistance 3 and the player 2 ahead on x and 1 up (distance about 2.24), MoveX
            // is 2, landing on the player's x. With the player 5 away, MoveX is 3.
            if (Vector2.Distance(transform.position, player.transform.position) <= attackDistance)
            {
                frog_PlayerDistance = Mathf.Abs(transform.position.x - player.transform.position.x);
                MoveX = frog_PlayerDistance * (transform.localScale.x > 0 ? 1 : -1);
            }
            else
            {
                MoveX = attackDistance * (transform.localScale.x > 0 ? 1 : -1);
            }
            ht.Add ("x", MoveX);
			ht.Add ("time", 0.7f);
			ht.Add ("EaseType", iTween.EaseType.linear);
			iTween.MoveAdd (gameObject, ht);
			// The arc comes from this impulse plus gravity while iTween moves x over 0.7 s.
			m_rigidbody2d.AddForce(transform.up * jumpSpeed, ForceMode2D.Impulse);
			isCheckIsRender = false;
			Invoke ("SetIsStopItweenTrue",0.1f);
		}
	}

	private void SetIsStopItweenTrue(){
		isStopItween = true;
	}
}
