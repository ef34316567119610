using UnityEngine;

/// <summary>
/// A rival or chased runner. Once the tap switches it on it runs to GameManager's finish line and
/// stops there.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float speed;
    private GameManager gameManager;

    void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, gameManager.FinishLine.transform.position, speed * Time.deltaTime);
    }
}
