using UnityEngine;

public class BossLevelPassTrigger : MonoBehaviour
{
    public static BossLevelPassTrigger instance;

    public void PassBossLevel()
    {
    }
}
