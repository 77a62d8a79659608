/*
 * Holds two movers: TypeAEnemyMovement heads for the world origin each frame at a speed read once
 * from its stats asset, while TypeBEnemyMovement's methods are empty.
 */
using UnityEngine;

public class TypeAEnemyMovement : MonoBehaviour
{
    [SerializeField]
    private EnemyStats stats;
    [SerializeField]
    private Vector3 dir;
    private float speed;

    private void Awake()
    {
        speed = stats.Speed;
    }
    void Update()
    {
        dir = GetDirectionToTarget(transform.position, Vector2.zero);
        // 방향(dir)을 속도와 시간 벡터 더하기
        transform.position += speed * dir * Time.deltaTime;
    }

    private Vector3 GetDirectionToTarget(Vector3 currentPosition, Vector3 targetPosition)
    {
        // At the origin the difference is a zero vector, and normalizing it yields zero, so the
        // enemy stops there.
        return (targetPosition - currentPosition).normalized;
    }
}

public class TypeBEnemyMovement: MonoBehaviour
{
    void Start()
    {
    }
    
    void Update()
    {
    }
}
