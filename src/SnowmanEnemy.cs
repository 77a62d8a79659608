using UnityEngine;

/// <summary>
/// Walks straight at the player and flips its sprite to face it.
/// </summary>
public class SnowmanEnemy : EnemyBase
{
    public float moveSpeed = 2f;    // 스노우맨의 이동 속도
    private Transform playerTransform;
    private SpriteRenderer snowSpriteRenderer;  // 스노우맨의 방향을 플레이어 방향에 맞추기 위한 스프라이트 렌더러 (자식의 스프라이트 필요)

    void Start()
    {
        base.Start();
        // 플레이어 찾기
        PlayerBubble playerBubble = FindObjectOfType<PlayerBubble>();
        if (playerBubble != null)
        {
            playerTransform = playerBubble.transform;
        }
        else
        {
            Debug.LogError("플레이어를 찾을 수 없습니다!", gameObject);
        }

        // SpriteRenderer 가져오기 등록
        snowSpriteRenderer = GetComponentInChildren<SpriteRenderer>();
        if (snowSpriteRenderer == null)
        {
            Debug.LogError("SpriteRenderer를 찾을 수 없습니다. SnowmanEnemy는 자녀에 SpriteRenderer가 필요합니다.", gameObject);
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
            FlipSpriteTowardsPlayer();
        }
    }

    // 플레이어 위치까지 스노우맨을 이동시키는 함수
    private void MoveTowardsPlayer()
    {
        // 플레이어 방향으로 이동
        Vector3 direction = (playerTransform.position - transform.position).normalized;
        transform.position += direction * moveSpeed * Time.deltaTime;
    }

    // 스노우맨이 항상 플레이어 방향을 바라보도록 뒤집기(flip) 함수
    private void FlipSpriteTowardsPlayer()
    {
        if (snowSpriteRenderer != null)
        {
            // The sprite art faces left, so flipX is turned on only when the player is to the
            // right; equal x counts as right.
            if (playerTransform.position.x < transform.position.x)
            {
                snowSpriteRenderer.flipX = false; // 왼쪽을 바라봄
            }
            else
            {
                snowSpriteRenderer.flipX = true;  // 오른쪽을 바라봄
            }
        }
    }
}
