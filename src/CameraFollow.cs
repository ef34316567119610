using UnityEngine;

/// <summary>
/// On the camera's rig: keeps the rig at its starting offset from the target after the runners have
/// moved each frame.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public Transform target;
    private Vector3 offset;

    void Start()
    {
        offset = transform.position - target.position;
    }

    void LateUpdate()
    {
        transform.position = target.position + offset;
    }
}
