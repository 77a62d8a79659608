using UnityEngine;

/// <summary>
/// 떠다니면서 점점 커지는 투명한 뭔가...
/// GDD 참고 필요
/// </summary>
public class HoveringEnemy : Enemy, IEnemyBehavour
{
    [SerializeField]
    private HoveringEnemyStat stat;

    public bool Initialized => initialized;

    public string Name { get => gameObject.name; }

    public void Init()
    {
        if(stat == null)
        {
            Debug.LogError($"{gameObject.name}에 스탯 정보가 없어요!", gameObject);
        }
        // 위치를 변경
        SetInitPosition();
        // HP값 변경
        GetComponent<HPmodule>().Init(new HP(stat.Hp, stat.Score));
        // 실제 속도는 stat.Speed;
        initialized = true;
    }

    // Game 실행중에 실시간으로 호출되어 처리하는 매서드
    void Update()
    {
        if (initialized == false || ActiveState == false) 
        {
            return;
        }
        // 플레이어로 향한다.
        Vector3 position = Player.transform.position;
        Vector3 nowPosition = transform.position;
        // MoveTowards stops exactly on the player instead of overshooting.
        transform.position = Vector3.MoveTowards(nowPosition, position, stat.Speed * Time.deltaTime);
        transform.Rotate(0, 0, Time.deltaTime * stat.rotationSpeed);
        // Grows x and y by the same amount each second and leaves z as it is.
        var x = transform.localScale.x + (Time.deltaTime * stat.getBiggerSpeed);
        var y = transform.localScale.y + (Time.deltaTime * stat.getBiggerSpeed);
        transform.localScale = new Vector3(x, y, transform.localScale.z);
    }

    protected override void SetInitPosition()
    {
        transform.position = FindInitRadPosition();
    }

    protected override Vector2 FindInitRadPosition()
    {
        // 원의 지름
        var spawnRadius = stat.SpawnRadious;
        // 랜덤한 값을 Spawn 가능한 지름 만큼 랜덤하게 추출합니다.
        float randomX = Random.Range(-spawnRadius * 0.5f, spawnRadius * 0.5f);

        // 원의 방정식 --> y = ± √(r² - x²)
        float yRange = Mathf.Sqrt(Mathf.Pow(spawnRadius * 0.5f, 2) - Mathf.Pow(randomX, 2));

        // 짜르르 값을 해당 구의 랜덤값으로 추출
        float randomY = Random.Range(-yRange, yRange);

        return new Vector2(randomX + Player.transform.position.x, randomY + Player.transform.position.y);
    }
}
