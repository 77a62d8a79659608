using UnityEngine;
using UnityEngine.Animations;
using UnityEngine.Events;
using static UnityEngine.RectTransform;
using static UnityEngine.UIElements.UIRAtlasAllocator;

/// <summary>
/// Spawns a random prefab on a random timer whose range shrinks over the first two minutes.
/// </summary>
public class EnemyNewSpawner : MonoBehaviour
{
    public float minSpawnTime;
    public float maxSpawnTime;
    public GameObject[] spawnPrefabs;
    private PlayerBubble playerBubble;
    public bool useBoxCollider;
    public BoxCollider2D boxCollider;

    private float spawnTimer;
    private bool activeState = true;
    private UnityAction onDead;

    private float elapsedTime = 0f; // 경과 시간 (초 단위)
    private float accelerationDuration = 120f; // 스폰 가속화를 일으킬 시간 (2분 = 120초)

    void Start()
    {
        OptionCardManager.OnShopVisibilityChanged.AddListener(OnShopVisibilityChangedHandler);
        // Removes the spawner itself when the player dies, so spawning stops.
        PlayerBubble.OnDead.AddListener(onDead = () => Destroy(gameObject));
        // PlayerBubble 찾기
        playerBubble = FindObjectOfType<PlayerBubble>();

        if (playerBubble == null)
        {
            Debug.LogError("PlayerBubble을 찾을 수 없습니다!", gameObject);
        }

        spawnTimer = Random.Range(minSpawnTime, maxSpawnTime); // 초기 스폰 시간을 랜덤으로 설정
    }

    void Update()
    {
        if (activeState == false)
        {
            return;  // 게임이 멈춰있으면 아무 것도 하지 않음
        }

        // 경과 시간 업데이트
        elapsedTime += Time.deltaTime;

        // 경과 시간 비율 (0 ~ 1 범위) 계산 (2분 이후에는 더 이상 가속화하지 않음)
        float accelerationFactor = Mathf.Lerp(1f, 0.5f, elapsedTime / accelerationDuration);

        // 스폰 시간에 가속도 적용
        float adjustedMinSpawnTime = minSpawnTime * accelerationFactor;
        float adjustedMaxSpawnTime = maxSpawnTime * accelerationFactor;

        // 스폰 타이머 업데이트
        spawnTimer -= Time.deltaTime;

        // 스폰 타이밍이 되면 적을 생성하고, 새로운 스폰 시간 계산
        if (spawnTimer <= 0)
        {
            SpawnEnemy();
            // The adjusted range only applies to the next wait, so a long first timer still runs
            // out in full.
            spawnTimer = Random.Range(adjustedMinSpawnTime, adjustedMaxSpawnTime); // 새로운 스폰 시간 설정
        }
    }

    private void OnShopVisibilityChangedHandler(bool state)
    {
        activeState = !state;
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        OptionCardManager.OnShopVisibilityChanged.RemoveListener(OnShopVisibilityChangedHandler);
        PlayerBubble.OnDead.RemoveListener(onDead);
    }

    private Vector2 SetSpawnPosition()
    {
        float x=0f;
        float y=0f;
        if (useBoxCollider == true)
        {
            if (boxCollider != null)
            {
                // BoxCollider2D의 중심과 크기를 기준으로 랜덤한 위치를 계산
                Vector2 center = boxCollider.bounds.center;
                // Center and size both come from the world bounds, so a scaled spawner keeps its area.
                Vector2 size = boxCollider.bounds.size;

                // BoxCollider 영역 내에 랜덤한 X, Y 좌표 계산
                do
                {
                    x = Random.Range(center.x - size.x / 2, center.x + size.x / 2);
                    y = Random.Range(center.y - size.y / 2, center.y + size.y / 2);
                }
                while (Vector2.Distance(new Vector2(x, y), playerBubble.transform.position) <= (playerBubble.transform.localScale.x * 0.5f) + 2f);
            }
        }
        else
        {
            // This branch gives points on a radius-12 circle around the world origin, not around
            // the player.
            float spawnRadius = 12; // 스폰 반경 (12)
            float angle = Random.Range(0f, 360f); // 0 ~ 360도 랜덤 각도
            x = spawnRadius * Mathf.Cos(angle * Mathf.Deg2Rad);
            y = spawnRadius * Mathf.Sin(angle * Mathf.Deg2Rad);
        }
        return new Vector2(x,y);
    }

    // 적을 스폰하는 메서드
    private void SpawnEnemy()
    {
        Vector2 spawnPosition = SetSpawnPosition();
        // 적을 스폰할 프리팹 선택
        GameObject enemyToSpawn = spawnPrefabs[Random.Range(0, spawnPrefabs.Length)]; // 무작위로 선택

        // 선택된 적 프리팹을 랜덤 위치에 생성
        Instantiate(enemyToSpawn, spawnPosition, Quaternion.identity);
    }
}
