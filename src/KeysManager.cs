/*
 * Keeps the player's keys in step with GameManager. Awake reloads saved names and the count. Start
 * hides any key child whose name was already collected, so picked keys don't reappear, then
 * updates the key display. GetKey and UseKey change the count and refresh the display, and
 * SaveKeyData and RemoveKeyData write to or clear the saved state.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene singleton holding collected key names and the usable key count; GameManager keeps both
/// across scenes.
/// </summary>
public class KeysManager : MonoBehaviour
{
    [HideInInspector] public List<string> keysNames = new List<string>();
    public static KeysManager instance;
    [HideInInspector]public int keyNum;
    private void Awake()
    {
        instance=this;
        // The count is loaded only when saved names exist; with an empty list, keyNum stays 0.
        if (GameManager.Instance.KeysNamesList.Count > 0)
        {
            foreach (string str in GameManager.Instance.KeysNamesList)
            {
                keysNames.Add(str);
            }

            //获取keyNum
            keyNum = GameManager.Instance.KeysNum;

        }
    }
    void Start()
    {
        if (transform.childCount > 0)
        {
            foreach (Transform child in transform)
            {
                if (keysNames.Count > 0)
                {
                    foreach (string str in keysNames)
                    {
                        // Keys are matched by GameObject name, so two key objects with the same
                        // name are hidden together.
                        if (child.gameObject.name.Equals(str))
                        {
                            child.gameObject.SetActive(false);
                        }
                    }
                }

            }
        }
        GameUImanager.instance.KeysShowManager(keyNum);
    }

    
    void Update()
    {
        
    }
    public void GetKey(GameObject obj)//获取钥匙
    {
        // The name is recorded even when the count later drops through UseKey, so a used key still
        // counts as collected.
        keysNames.Add(obj.name);
        keyNum++;
        GameUImanager.instance.KeysShowManager(keyNum);
    }
    public void UseKey()//使用钥匙
    {
        keyNum--;
        GameUImanager.instance.KeysShowManager(keyNum);
    }
    public void SaveKeyData()//保存钥匙信息至gamemanager中
    {
        // The keys still held, not the ones spent on doors, come back after a respawn.
        GameManager.Instance.KeysNum = keyNum;
        if (keysNames.Count > 0)
        {
            foreach (string str in keysNames)
            {
                // The Contains check keeps saving from adding duplicate names across repeated
                // saves.
                if (!GameManager.Instance.KeysNamesList.Contains(str))
                {
                    GameManager.Instance.KeysNamesList.Add(str);
                }
            }
        }
    }
    public void RemoveKeyData()//清空钥匙的信息
    {
        // Only the names are cleared; KeysNum and keyNum keep their values.
        GameManager.Instance.KeysNamesList.Clear();
        keysNames.Clear();
    }
}
