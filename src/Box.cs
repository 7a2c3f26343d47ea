/*
 * Runs a question-style block that pays out a reward when the player's collider touches it from
 * its underside side, the reward depending on boxType. Start copies the type into the object's
 * tag, and every qualifying contact calls all five event methods, of which only the one matching
 * boxType acts. Each payout spends one of rewardNum and shakes the box through iTween, whose start
 * and complete callbacks toggle isReward. When rewardNum reaches zero the box either turns into
 * hardBoxSprite and has its tweens stopped, or, for BigBox, is destroyed.
 */
using UnityEngine;
using System.Collections;
using CreativeSpore.SmartColliders;


public class Box : MonoBehaviour {

    public BoxType boxType;

    public GameObject coin;
    public GameObject mushroom;
    public GameObject flower;
    public GameObject invincibleStar;
    public GameObject reviveMushroom;
    public GameObject[] Enemys;
    public Sprite hardBoxSprite;

    /// <summary> 宝箱里的奖品数量 </summary>
    private int rewardNum;
    /// <summary>
    /// Starts true so the very first touch can pay out before any shake has run.
    /// </summary>
    private bool isReward = true;

    private void Awake()
    {
        // Awake runs before Start and before any collision, so the count is ready on first
        // contact: one reward for every type except BigBox, which gives eight hits.
        rewardNum = 1;
        if (boxType == BoxType.BigBox)
        {
            rewardNum = 8;
        }
    }

    void Start ()
    {
        if (boxType == BoxType.GrowUpBox)
        {
            gameObject.tag =Tags.growUpBox;
        }
        else if (boxType == BoxType.InvincibleBox)
        {
            gameObject.tag = Tags.invincibleBox;
        }
        else if (boxType == BoxType.BigBox)
        {
            gameObject.tag = Tags.BigBox;
        }
        else if (boxType == BoxType.ReviveBox)
        {
            gameObject.tag = Tags.ReviveBox;
        }
	}

    private void Update ()
    {
	
	}
	private void OnSmartCollisionStay2D(SmartCollision2D collision)
    {
        // Counts only contacts whose normal lies within the one-sided slope threshold of the box's
        // local down direction, so contacts on the sides or top pay nothing.
        if (collision.collider.tag == Tags.player && Vector2.Dot(-transform.up,collision.contacts[0].normal) > SmartRectCollider2D.k_OneSideSlopeNormThreshold)
        {
            OneCoinsBoxEvent();
            GrowUpBoxEvent(collision.gameObject);
            InvincibleBoxEvent();
            BigBoxEvent();
            ReviveMushroomEvent();
        }
    }

    /// <summary>
    /// 金币箱
    /// </summary>
    private void OneCoinsBoxEvent()
    {
        // isReward is false while the box shakes. Shake clears it when the tween starts and sets
        // it again when the tween completes. This stops the per-frame Stay callback from paying
        // out every frame.
        if (boxType == BoxType.OneCoinBox && rewardNum > 0 && isReward)
        {
            // The coin spawns above the box centre by the sprite height divided by 1.2, e.g. a
            // 1-unit sprite puts it about 0.83 units up.
            GameObject objReward = Instantiate(coin, new Vector3(transform.position.x, transform.position.y + GetComponent<SpriteRenderer>().sprite.bounds.size.y / 1.2f, transform.position.z), Quaternion.identity);
            CoinsManager.instance.AddOneCoins();
            // MoveUp lifts the coin 3 units over 0.4 s, the same time as the Destroy below, so the
            // coin vanishes as the rise ends.
            MoveUp(objReward);
            Shake(gameObject);

            rewardNum--;
            Destroy(objReward, 0.4f);
            if (rewardNum == 0)
            {
                StartCoroutine(StopItween());
            }
        }
    }

    /// <summary>
    /// 变身事件
    /// </summary>
    private void GrowUpBoxEvent(GameObject player)
    {
        if (boxType == BoxType.GrowUpBox && rewardNum > 0 && isReward)
        {
            GameObject objTagMushroom =  GameObject.FindGameObjectWithTag(Tags.Mushroom);

            // Only active children whose tag contains "Player" pick the item: the small form gets
            // a mushroom placed one box height up, and any other form gets a flower at the box
            // centre.
            foreach (Transform obj in player.transform)
            {
                if (obj.gameObject.activeInHierarchy && obj.gameObject.tag.Contains("Player"))
                {
                    if (obj.gameObject.tag == Tags.Player_Small)
                    {
                        Instantiate(mushroom, new Vector3(transform.position.x , transform.position.y + GetComponent<SpriteRenderer>().size.y, transform.position.z), Quaternion.identity);
                    }

                    else
                    {
                        Instantiate(flower, transform.position, Quaternion.identity);
                    }
                }
            }
            Shake(gameObject);

            rewardNum--;
            if (rewardNum == 0)
            {
                StartCoroutine(StopItween());
            }
        }
    }

    /// <summary>
    /// 无敌箱
    /// </summary>
    private void InvincibleBoxEvent()
    {
        if (boxType == BoxType.InvincibleBox && rewardNum > 0 && isReward)
        {
            Instantiate(invincibleStar, transform.position, Quaternion.identity);
            Shake(gameObject);

            rewardNum--;
            if (rewardNum == 0)
            {
                StartCoroutine(StopItween());
            }
        }
    }

    /// <summary>
    /// 大箱
    /// </summary>
    private void BigBoxEvent()
    {
        if (boxType == BoxType.BigBox && rewardNum > 0 && isReward)
        {
            SoundManager.instance.PlaySound(SoundManager.instance.BigBrick);
            int j = Random.Range(0, 10);
            // Integer Random.Range excludes its upper bound, so 3 to 8 coins spawn.
            int count = Random.Range(3, 9);
            for (int i = 0; i < count; i++)
            {
                // Coins start half a box height plus 0.4 of a coin height above the centre and
                // fall under their own Rigidbody.
                GameObject obj = Instantiate(coin, new Vector3(transform.position.x, transform.position.y + GetComponent<SpriteRenderer>().size.y / 2 + coin.GetComponent<SpriteRenderer>().size.y / 2.5f, transform.position.z), Quaternion.identity);
                obj.GetComponent<Coins>().coinsType = CoinsType.UseRigidbody;
            }
            Shake(gameObject);

            rewardNum--;
            if (rewardNum == 0)
            {
            
                    // A BigBox has no hard state: after its eighth payout it is removed half a
                    // second later.
                    Destroy(gameObject, 0.5f);
                
            }
        }
    }

    /// <summary>
    /// 复活蘑菇箱
    /// </summary>
    private void ReviveMushroomEvent()
    {
        if (boxType == BoxType.ReviveBox && rewardNum > 0 && isReward)
        {
            Instantiate(reviveMushroom, transform.position, Quaternion.identity);
            Shake(gameObject);
            rewardNum--;
            if (rewardNum == 0)
            {
                StartCoroutine(StopItween());
            }
        }
    }



    /// <summary>
    /// Waits 0.2 s, the full shake (0.1 s up, then a 0.1 s delay and a 0.1 s return), before
    /// swapping the sprite and stopping every tween on the box.
    /// </summary>
    IEnumerator StopItween()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<SpriteRenderer>().sprite = hardBoxSprite;
        iTween.Stop(gameObject);
    }

    /// <summary>
    /// 向上移动
    /// </summary>
    void MoveUp(GameObject obj)
    {
        Hashtable hash = new Hashtable();
        hash.Add("y", 3f);
        hash.Add("time", 0.4f);
        hash.Add("easetype", iTween.EaseType.easeOutQuad);



        iTween.MoveAdd(obj, hash);
    }

    /// <summary>
    /// 抖动
    /// </summary>
    void Shake(GameObject obj)
    {
        // The start position is captured before the upward tween so the second tween returns the
        // box exactly to where it was.
        Vector3 pos = obj.transform.position;

        Hashtable hash = new Hashtable();
        hash.Add("y", 0.2f);
        hash.Add("time", 0.1f);
        // iTween calls these by method name on this object, so renaming SetIsRewardFalse or
        // SetIsRewardTrue silently breaks the reward lock.
        hash.Add("onstart", "SetIsRewardFalse");
        hash.Add("onstarttarget", gameObject);



        Hashtable hash1 = new Hashtable();
        hash1.Add("position", pos);
        hash1.Add("time", 0.1f);
        hash1.Add("delay", 0.1f);
        hash1.Add("oncomplete", "SetIsRewardTrue");
        hash1.Add("oncompletetarget", gameObject);



        iTween.MoveAdd(obj, hash);

        iTween.MoveTo(obj, hash1);


    }

   void SetIsRewardFalse()
    {
        isReward = false;
    }

    void SetIsRewardTrue()
    {
        isReward = true;
    }







}
