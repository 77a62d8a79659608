using UnityEngine;

/// <summary>
/// Circles the point where it spawned, with a random radius, start angle and direction.
/// </summary>
public class HedgehogEnemy : EnemyBase
{
    public float minRadius = 1f;       // 최소 회전 반경
    public float maxRadius = 3f;       // 최대 회전 반경
    public float rotationSpeed = 1f;   // 회전 속도

    private Vector3 centerPosition;    // 회전의 중심점
    private float angle;               // 현재 각도
    private float radius;              // 회전 반경
    private int direction;             // 시계/반시계 회전 방향 (1 = 시계, -1 = 반시계)

    void Start()
    {
        base.Start();
        centerPosition = transform.position;  // 시작 위치를 회전의 중심으로 설정
        radius = Random.Range(minRadius, maxRadius);  // 무작위 반경 설정
        angle = Random.Range(0f, Mathf.PI * 2);  // 무작위 초기 각도
        direction = Random.value < 0.5f ? 1 : -1;  // 시계/반시계 방향 무작위 선택
    }

    protected override void Update()
    {
        base.Update();
        if (activeState == false)
        {
            return;
        }
        RotateAroundCenter();
    }

    private void RotateAroundCenter()
    {
        // 각도 업데이트
        angle += direction * rotationSpeed * Time.deltaTime;

        // 새로운 위치 계산 (원형 운동)
        float x = centerPosition.x + Mathf.Cos(angle) * radius;
        float y = centerPosition.y + Mathf.Sin(angle) * radius;

        // 적의 위치 업데이트
        transform.position = new Vector3(x, y, transform.position.z);
    }
}
