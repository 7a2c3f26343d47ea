/*
 * Sits on each body form child of the player, big or small. Awake finds the parent and the sibling
 * holding PlayerBoxColliderManager. Whenever a form child is enabled, OnEnable hands its Animator
 * to the controller, rewrites the parent's BoxCollider2D and SmartPlatformCollider to that form's
 * dimensions, and then has the sibling resize its trigger box. Switching form therefore comes down
 * to activating the matching child.
 */
using UnityEngine;
using CreativeSpore.SmartColliders;


public class PlayerManager: MonoBehaviour {

    GameObject player;
    GameObject playerBoxCollider;

    private void Awake()
    {
        player = transform.parent.gameObject;

        // If several children hold PlayerBoxColliderManager the last one is kept; if none does,
        // the field stays null and the trigger resize is skipped.
        foreach (Transform obj in player.transform)
        {
            if (obj.GetComponent<PlayerBoxColliderManager>())
            {
                playerBoxCollider = obj.gameObject;
            }
        }
    }

    private void OnEnable()
    {
        player.GetComponent<SmartPlatformController>().m_animator = GetComponent<Animator>();

        // A tag other than the two form tags leaves the parent colliders unchanged.
        if (gameObject.tag == Tags.Player_Big)
        {
            player.GetComponent<BoxCollider2D>().offset = new Vector2(0.04788399f, 0.6571779f);
            player.GetComponent<BoxCollider2D>().size = new Vector2(0.6005328f, 1.468519f);
            player.GetComponent<SmartPlatformCollider>().Size = new Vector2(0.5f, 1.326531f);
            player.GetComponent<SmartPlatformCollider>().Center = new Vector3(0f, 0.7042402f, 0f);
            player.GetComponent<SmartPlatformCollider>().SkinTopWidth = 0.02f;
            player.GetComponent<SmartPlatformCollider>().SkinBottomWidth = 0.07481766f;
            player.GetComponent<SmartPlatformCollider>().SkinLeftWidth = 0.045f;
            player.GetComponent<SmartPlatformCollider>().SkinRightWidth = 0.045f;
        }
        else if(gameObject.tag == Tags.Player_Small)
        {
            player.GetComponent<BoxCollider2D>().offset = new Vector2(-0.0004925728f, 0.3785824f);
            player.GetComponent<BoxCollider2D>().size = new Vector2(0.4333048f, 0.8449966f);
            player.GetComponent<SmartPlatformCollider>().Size = new Vector2(0.35f, 0.7273249f);
            player.GetComponent<SmartPlatformCollider>().Center = new Vector3(0f, 0.4241449f, 0f);
            player.GetComponent<SmartPlatformCollider>().SkinTopWidth = 0.0128336f;
            player.GetComponent<SmartPlatformCollider>().SkinBottomWidth = 0.07036881f;
            player.GetComponent<SmartPlatformCollider>().SkinLeftWidth = 0.04f;
            player.GetComponent<SmartPlatformCollider>().SkinRightWidth = 0.04f;
        }


        if (playerBoxCollider != null)
        {
            // Runs after this child is enabled, so the active-child check inside
            // SetBoxColliderSize already sees the new form.
            playerBoxCollider.GetComponent<PlayerBoxColliderManager>().SetBoxColliderSize(player, playerBoxCollider.GetComponent<BoxCollider2D>());
        }



    }






    private void Start()
    {
        
    }



	private void Update ()
    {

    }
}
