using UnityEngine;

/// <summary>
/// The boss level's flag: a boss's death passes the level through PassBossLevel, which opens the
/// boss victory panel instead of the normal one.
/// </summary>
public class BossLevelPassTrigger : PassLevelTrigger
{
    public static BossLevelPassTrigger instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>Passes the boss level; a boss calls it when it dies.</summary>
    public void PassBossLevel()
    {
        PassLevel();
    }

    protected override void OpenVectoryPanel()
    {
        GameUImanager.instance.setBossLevelVectoryPanelActiveTrue();
    }
}
