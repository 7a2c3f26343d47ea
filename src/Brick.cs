/*
 * Makes a block react when the player touches it along its downward axis: a breakable block
 * shatters under the big player form and shakes under any other form, and a reward block releases
 * one coin. OnSmartCollisionStay2D fires on every frame of contact, so both handlers run each time
 * and each checks brickType itself. The shake tween, the coin's rise and the delayed sprite swap
 * all use iTween, and the shake guard keeps repeated contact frames from stacking tweens.
 * Destroying a breakable block spawns its break effect from OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CreativeSpore.SmartColliders;

public class Brick : MonoBehaviour
{

    public BrickType brickType;//砖块的类型：可以打碎 不可以打碎
    public GameObject coin;//砖块内部储存的钱币
    public Sprite hardBoxSprite;//可以被打碎但还没有打碎时砖块的图片
    public GameObject BrickBreakEffect;//砖块破碎的特效
    /// <summary>
    /// Set to 1 in Awake and lowered once per payout, so a reward block gives out one coin in
    /// total.
    /// </summary>
    private int rewardNum;//砖块拥有的钱币数量,总开始赋值为1
    private void Awake()
    {
        rewardNum = 1;
        this.gameObject.tag = "Brick";
    }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    private void OnSmartCollisionStay2D(CreativeSpore.SmartColliders.SmartCollision2D collision)
    {
        // Only contacts whose first normal lines up with the brick's down axis count, meaning the
        // dot product must exceed the library's one-side slope threshold; touching the top or the
        // sides does nothing.
        if (collision.collider.gameObject.tag == "Player" && Vector2.Dot(-transform.up, collision.contacts[0].normal) > CreativeSpore.SmartColliders.SmartRectCollider2D.k_OneSideSlopeNormThreshold)
        {
            canDestroyEvent(collision.collider.gameObject);
            NotDestroyEvent();
        }
    }
    private void canDestroyEvent(GameObject obj)
    {
        if (brickType == BrickType.CanDestroy && obj != null)
        {
            // Every active child is checked: a Player_Big child destroys the brick, and any other
            // active child shakes it.
            foreach (Transform child in obj.transform)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    if (child.gameObject.tag == "Player_Big")
                    {
                        SoundManager.instance.PlayOtherSound(SoundManager.instance.boxAudio,SoundManager.instance.BoxFracture);
                            Destroy(gameObject);
                    }
                    else
                    {
                        Shake(gameObject);
                    }
                }
            }
        }
    }
    private void NotDestroyEvent()//不能被打破的砖块的事件
    {
        if (brickType == BrickType.NotDestroy && rewardNum>0)
        {
            //生成金币
            GameObject obj = Instantiate(coin, new Vector3(transform.position.x, transform.position.y + GetComponent<SpriteRenderer>().sprite.bounds.size.y/1.2f, transform.position.z),Quaternion.identity);
            CoinsManager.instance.AddOneCoins();
            //金币跳动
            MoveUp(obj);
            //有奖励的砖块敲打时晃动
            Shake(gameObject);
            //拥有的奖励数量减少
            rewardNum -= 1;
            

            //销毁生成的金币
            Destroy(obj, 0.4f);

            //0.2s后改变图片
            StartCoroutine(StopItween());
        }
    }
    private void stopItween()
    {
        iTween.Stop(gameObject);
    }
    IEnumerator StopItween()
    {

        // This matches the 0.2 s the shake takes, 0.1 s up and 0.1 s back, so the sprite changes
        // once the bounce is over.
        yield return new WaitForSeconds(0.2f);
        this.GetComponent<SpriteRenderer>().sprite = hardBoxSprite;
        iTween.Stop(gameObject);

    }
    private void MoveUp(GameObject obj)//SpriteRenderer不是MonoBehaviour的子类，所以不能用
    {
        Hashtable table = new Hashtable();
        table.Add("y", 3f);
        table.Add("time", 0.4f);
        table.Add("easetype", iTween.EaseType.linear);
        // Adds 3 units to the coin's y over 0.4 s at constant speed.
        iTween.MoveAdd(obj, table);
    }
    private void Shake(GameObject obj)
    {
        // A contact that lasts several frames shakes the brick once: a later call would take a
        // raised position for its start.
        if (obj.GetComponent<iTween>() != null)
        {
            return;
        }
        // The rest position is captured before any tween starts, so the second tween brings the
        // brick back exactly where it started.
        Vector3 pos = obj.transform.position;

        Hashtable table1 = new Hashtable();
        table1.Add("y", 0.2f);
        table1.Add("time", 0.1f);
        table1.Add("onstart", "SetIsRewardFalse");
        table1.Add("onstarttarget", this.gameObject);
        iTween.MoveAdd(obj, table1);

        Hashtable table2 = new Hashtable();
        table2.Add("position", pos);
        table2.Add("time", 0.1f);
        table2.Add("delay", 0.1f);
        table2.Add("oncomplete", "SetIsRewardTrue");
        table2.Add("oncompletetarget", this.gameObject);
        table2.Add("oncompleteparams",new ArrayList() {obj,pos});
        // The return starts after a 0.1 s delay, right after the upward move ends.
        iTween.MoveTo(obj, table2);
    }
    private void OnDestroy()
    {
        // Only breakable bricks leave a break effect; the effect spawns at the brick's last
        // position whatever the reason for destruction.
        if (brickType == BrickType.CanDestroy)
        {
            Instantiate(BrickBreakEffect, transform.position,Quaternion.identity);
        }
    }
}
