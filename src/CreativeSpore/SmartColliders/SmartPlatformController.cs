using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CreativeSpore.SmartColliders
{
    /// <summary>
    /// The player's controller: walks, jumps and shoots from the keys or the touch buttons, picks up
    /// stars and coins, takes damage and dies, and on start puts the player back at the checkpoint
    /// in the form kept from the last level.
    /// </summary>
    public class SmartPlatformController : MonoBehaviour
    {
        public enum eState
        {
            Idle,
            Walking,
            Jumping,
        }

        public GameObject bullet;//子弹预制体
        public float walkSpeed;//水平方向行走的速度
        public float jumpSpeed;//起跳时竖直方向的速度
        public GameObject smallStarEffect;
        public GameObject bigStarEffect;

        [HideInInspector] public Animator m_animator;
        [HideInInspector] public bool isMove = true;
        [HideInInspector] public bool isShoot;
        [HideInInspector] public bool isInvincible;
        [HideInInspector] public bool isStealth;
        [HideInInspector] public bool isUpdate;
        [HideInInspector] public bool m_jumpReleased = true;
        [HideInInspector] public float horizontalCoefficient;
        [HideInInspector] public Transform CheckPoint;

        private eState m_state = eState.Idle;
        // The animator the current state's trigger went to; a new form's animator gets it again.
        private Animator m_stateAnimator;
        private bool isDead;
        private Rigidbody2D m_rigidbody2d;
        private SmartPlatformCollider m_smartPlatformCollider;

        public bool IsGrounded
        {
            get { return m_smartPlatformCollider.SkinBottomRayContacts.Contains(true); }
        }

        private void Awake()
        {
            m_rigidbody2d = GetComponent<Rigidbody2D>();
            m_smartPlatformCollider = GetComponent<SmartPlatformCollider>();
        }

        void Start()
        {
            // After a death past a checkpoint the reloaded level starts there.
            if (GameManager.Instance.isGoCheckPoint)
            {
                transform.position = GameManager.Instance.CheckTransform;
                foreach (global::CheckPoint point in FindObjectsOfType<global::CheckPoint>())
                {
                    if (point.transform.position == GameManager.Instance.CheckTransform)
                    {
                        CheckPoint = point.transform;
                        StartCoroutine(SetCameraRect(point));
                    }
                }
            }

            // PassLevelTrigger saved the form: 2 is big, 3 is big with the gun.
            if (GameManager.Instance.mamioState == 2 || GameManager.Instance.mamioState == 3)
            {
                foreach (Transform child in transform)
                {
                    if (child.gameObject.tag == Tags.Player_Big)
                    {
                        child.gameObject.SetActive(true);
                    }
                    else if (child.gameObject.tag == Tags.Player_Small)
                    {
                        child.gameObject.SetActive(false);
                    }
                }
                if (GameManager.Instance.mamioState == 3)
                {
                    isShoot = true;
                }
            }
        }

        /// <summary>
        /// Waits a frame: SetSonCameraSize resets the parallax root at the end of the first frame,
        /// and the checkpoint's parallax settings must come after it.
        /// </summary>
        IEnumerator SetCameraRect(global::CheckPoint point)
        {
            yield return null;
            point.SetCameraRect();
        }

        void Update()
        {
            // While another script moves the player (isUpdate), the controller keeps the state it
            // was given.
            if (isUpdate)
            {
                return;
            }

            float direction = 0;
            bool isJump = false;
            if (isMove)
            {
                if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || ETCInput.GetButton("Right"))
                {
                    direction = 1;
                }
                else if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || ETCInput.GetButton("Left"))
                {
                    direction = -1;
                }

                if (direction != 0)
                {
                    //朝向：localScale.x的符号
                    transform.localScale = new Vector3(direction * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
                }

                if (Input.GetKey(KeyCode.Space) || ETCInput.GetButton("Jump"))
                {
                    // One jump per press: the key must be released before the next one.
                    if (IsGrounded && m_jumpReleased)
                    {
                        SoundManager.instance.JumpAudioPlay();
                        m_jumpReleased = false;
                        isJump = true;
                    }
                }
                else
                {
                    m_jumpReleased = true;
                }

                if ((Input.GetKeyDown(KeyCode.F) || ETCInput.GetButtonDown("NewShoot")) && isShoot && PlayerPrefs.GetInt("NowBulletNum", 0) > 0)
                {
                    Shoot();
                }
            }

            // Without input (isMove off) the player stands still and only follows the ground.
            horizontalCoefficient = Mathf.Abs(direction);
            m_rigidbody2d.velocity = new Vector2(direction * walkSpeed, isJump ? jumpSpeed : m_rigidbody2d.velocity.y);

            if (isJump || !IsGrounded)
            {
                SetNextState(eState.Jumping);
            }
            else if (direction != 0)
            {
                SetNextState(eState.Walking);
            }
            else
            {
                SetNextState(eState.Idle);
            }
        }

        private void Shoot()
        {
            float facing = Mathf.Sign(transform.localScale.x);
            Bounds bounds = GetComponent<BoxCollider2D>().bounds;
            // The bullet starts at the player's front edge.
            GameObject obj = Instantiate(bullet, new Vector3(bounds.center.x + facing * bounds.extents.x, bounds.center.y, transform.position.z), Quaternion.identity);
            obj.GetComponent<Bullet>().moveDirection = facing;
            BulletManager.instance.UseBullet();
            SoundManager.instance.PlayOtherSound(SoundManager.instance.playerAudio, SoundManager.instance.Player_Shoot);
        }

        public void SetNextState(eState state)
        {
            if (state != m_state || m_animator != m_stateAnimator)
            {
                m_state = state;
                m_stateAnimator = m_animator;
                m_animator.SetTrigger(state.ToString());
            }
        }

        private void OnTriggerEnter2D(Collider2D coll)
        {
            PickUp(coll.gameObject);
        }

        /// <summary>
        /// Coins popped from a BigBox and a landed star are bodies, so they touch the player as
        /// collisions.
        /// </summary>
        private void OnCollisionEnter2D(Collision2D coll)
        {
            PickUp(coll.gameObject);
        }

        private void PickUp(GameObject obj)
        {
            if (obj.tag == Tags.InvincibleStar)
            {
                // A second star while invincible is only taken: one Invincible component at a time.
                if (!isInvincible)
                {
                    isInvincible = true;
                    gameObject.AddComponent<Invincible>();
                }
                Destroy(obj);
            }
            else if (obj.tag == Tags.Coins)
            {
                CoinsManager.instance.AddOneCoins();
                Destroy(obj);
            }
        }

        /// <summary>
        /// An enemy's hit: the big form shrinks, loses the gun and stays stealthy for a moment; the
        /// small form dies.
        /// </summary>
        public void Danger()
        {
            if (isStealth || isInvincible)
            {
                return;
            }

            bool isBig = false;
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeInHierarchy && child.gameObject.tag == Tags.Player_Big)
                {
                    isBig = true;
                }
            }

            if (isBig)
            {
                gameObject.AddComponent<SmallDown>();
                isShoot = false;
                BulletManager.instance.SetBulletZero();
                SoundManager.instance.PlayOtherSound(SoundManager.instance.playerAudio, SoundManager.instance.Player_BeAttacked);
                isStealth = true;
                gameObject.AddComponent<Stealth>();
            }
            else
            {
                Kill();
            }
        }

        /// <summary>
        /// Runs once per life. The stored "ReviveMushroom" counts the life in play: with any left
        /// after this one, the level restarts; with none, the game-over panel opens.
        /// </summary>
        public void Kill()
        {
            if (isDead)
            {
                return;
            }
            isDead = true;

            SoundManager.instance.PlayOtherSound(SoundManager.instance.playerAudio, SoundManager.instance.Player_BeAttacked);
            isMove = false;
            GameTimer.instance.StopCountDown();
            isShoot = false;
            BulletManager.instance.SetBulletZero();
            ReviveMushroomManager.instance.UseReviveMushroom();

            if (PlayerPrefs.GetInt("ReviveMushroom", 0) > 0)
            {
                StartCoroutine(RestartGame(1.5f));
            }
            else
            {
                GameUImanager.instance.setGameOverPanelActiveTrue();
            }
        }

        /// <summary>
        /// Loads the level again; GameManager keeps the checkpoint, keys and stars across the load.
        /// </summary>
        public IEnumerator RestartGame(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
