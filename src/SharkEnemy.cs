using UnityEngine;

/// <summary>
/// Chases the player at a fixed speed and turns smoothly to face it.
/// </summary>
public class SharkEnemy : EnemyBase
{
    public float moveSpeed = 3f;        // 상어의 이동 속도
    public float rotationSpeed = 5f;    // 회전 속도

    private Transform playerTransform;  // 플레이어의 Transform

    void Start()
    {
        base.Start();
        // This local variable hides the inherited field of the same name, so only playerTransform
        // is set here.
        PlayerBubble playerBubble = FindObjectOfType<PlayerBubble>();
        // 플레이어 찾기
        if (playerBubble != null)
        {
            playerTransform = playerBubble.transform;
        }
        else
        {
            Debug.LogError("플레이어를 찾을 수 없습니다!", gameObject);
        }
    }

    protected override void Update()
    {
        base.Update();
        if (activeState == false)
        {
            return;
        }
        if (playerTransform != null)
        {
            MoveTowardsPlayer();
            RotateTowardsPlayer();
        }
    }

    // 플레이어 위치까지 상어를 이동시키는 함수
    private void MoveTowardsPlayer()
    {
        // 플레이어 방향으로 이동
        Vector3 direction = (playerTransform.position - transform.position).normalized;
        transform.position += direction * moveSpeed * Time.deltaTime;
    }

    // 플레이어 방향으로 회전하는 함수
    private void RotateTowardsPlayer()
    {
        // 플레이어 방향으로 회전
        Vector3 direction = (playerTransform.position - transform.position).normalized;
        float targetAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        // 회전하는 부분에서 z 축만 회전하도록 설정
        float newAngle = Mathf.LerpAngle(transform.eulerAngles.z, targetAngle, rotationSpeed * Time.deltaTime);

        // 상어의 방향을 회전
        transform.rotation = Quaternion.Euler(0f, 0f, newAngle);
    }
}
