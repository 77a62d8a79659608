using UnityEngine;

public class ProjectileEnemy : Enemy, IEnemyBehavour
{
    // 인스펙터 창에서 데이터 참조를 위한 필드
    [SerializeField]
    private ProjectileEnemyStat stat;
    public string Name { get => gameObject.name; }

    public bool Initialized => initialized;

    public void Init()
    {
        if (stat == null)
        {
            Debug.LogError($"{gameObject.name}에 스탯 정보가 없어요!", gameObject);
        }
        // 위치를 변경
        SetInitPosition();
        // HP값 변경
        GetComponent<HPmodule>().Init(new HP(stat.Hp, stat.Score));
        initialized = true;
    }
    protected override Vector2 FindInitRadPosition()
    {
        float windowRadious = 0f;

        // The window size comes from WindowUtil, and the value passed in is replaced by its
        // result.
        windowRadious = WindowUtil.GetWindowRadious(windowRadious);

        // 원의 지름
        // 랜덤한 값을 Spawn 가능한 지름 만큼 랜덤하게 추출합니다.
        float randomX = Random.Range(-windowRadious * 0.5f, windowRadious * 0.5f);

        // 원의 방정식 --> y = ± √(r² - x²)
        float yRange = Mathf.Sqrt(Mathf.Pow(windowRadious * 0.5f, 2) - Mathf.Pow(randomX, 2));

        // 짜르르 값을 해당 구의 랜덤값으로 추출
        float randomY = Random.Range(-yRange, yRange);

        return new Vector2(randomX + Player.transform.position.x, randomY + Player.transform.position.y);
    }
    protected override void SetInitPosition()
    {
        transform.position = FindInitRadPosition();
    }

    // Game 실행중에 실시간으로 호출되어 처리하는 매서드
    void Update()
    {
        if (initialized == false || ActiveState == false) return;
        // 플레이어로 향한다.
        Vector3 position = Player.transform.position;
        Vector3 nowPosition = transform.position;
        // Chases the player without turning or growing.
        transform.position = Vector3.MoveTowards(nowPosition, position, stat.Speed * Time.deltaTime);
    }
}
