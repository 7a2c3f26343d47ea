using System.Collections;
using UnityEngine;

namespace CreativeSpore.SmartColliders
{
    /// <summary>
    /// The player's controller.
    /// </summary>
    public class SmartPlatformController : MonoBehaviour
    {
        public enum eState
        {
            Idle,
            Walking,
            Jumping,
        }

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

        public bool IsGrounded
        {
            get { return false; }
        }

        public void SetNextState(eState state)
        {
        }

        public void Danger()
        {
        }

        public void Kill()
        {
        }

        public IEnumerator RestartGame(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
        }
    }
}
