using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public float spawnInterval = 5f; // 몇 초
    private float spawnTimer;

    public string SpawnerName;

    [SerializeField]
    GameObject prefab;

    private bool activeState = true;

    private void Awake()
    {
        OptionCardManager.OnShopVisibilityChanged.AddListener(OnShopVisibilityChangedHandler);
    }

    private void OnShopVisibilityChangedHandler(bool state)
    {
        // 상점이 보이면 active를 false, 상점이 숨겨지면 true가 되도록 처리
        activeState = !state;
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        OptionCardManager.OnShopVisibilityChanged.RemoveListener(OnShopVisibilityChangedHandler);
    }


    void Update()
    {
        if (activeState == false)
        {
            return;
        }
        // Time stops counting while the shop is open, so pauses do not shorten the wait.
        spawnTimer += Time.deltaTime;

        if (spawnTimer > spawnInterval)
        {
            // Resetting to zero drops the overshoot, so the gaps run a little longer than
            // spawnInterval.
            spawnTimer = 0f;
            Spawn();
        }
    }

    // Enemy가 게임 세상 속에 태어납니다.
    private void Spawn()
    {
        // The prefab must have a component that implements IEnemyBehavour, otherwise obj is null
        // and Init throws.
        var obj = Instantiate(prefab).GetComponent<IEnemyBehavour>();
        obj.Init();
    }
}
