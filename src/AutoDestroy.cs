/*
 * Destroys its GameObject delayTime seconds after Awake, scheduling DestroySelf by name through
 * Invoke.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float delayTime;

    private void Awake()
    {

        Invoke("DestroySelf", delayTime);

    }

    void DestroySelf()
    {
        Destroy(gameObject);
    }

}
