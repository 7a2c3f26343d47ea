using UnityEngine;

public class PatrolBehaviour : MonoBehaviour
{
    public bool isControllInCameraMove = true;
}
