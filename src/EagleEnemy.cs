using UnityEngine;

/// <summary>
/// Aims at where the player was at spawn, shows a red line, waits chargeTime, then flies straight
/// and destroys itself at the end point.
/// </summary>
public class EagleEnemy : EnemyBase
{
    public LineRenderer lineRenderer; // 궤적을 그리기 위한 라인 렌더러
    public float chargeTime = 1f; // 기를 모으는 시간
    public float speed = 20f; // 날아가는 속도
    public AudioSource eagleSound; // 독수리 소리

    private Vector3 targetPosition; // 날아갈 목표 위치
    private bool isCharging = false; // 기 모으기 상태
    private bool isFlying = false; // 날아가는 상태

    void Start()
    {
        base.Start();

        if (lineRenderer == null)
        {
            // Adds a renderer when none was assigned, so the trajectory can always be drawn.
            lineRenderer = gameObject.AddComponent<LineRenderer>();
        }

        lineRenderer.startWidth = 0.1f;
        lineRenderer.endWidth = 0.1f;
        lineRenderer.material = new Material(Shader.Find("Sprites/Default"));
        lineRenderer.startColor = Color.red;
        lineRenderer.endColor = Color.red;

        // 처음 생성된 시점의 플레이어 방향 저장
        Vector3 initialPlayerPosition = playerBubble.transform.position;
        Vector3 directionToPlayer = (initialPlayerPosition - transform.position).normalized;

        // 초기 목표 위치 설정 (임의의 큰 값으로 설정)
        targetPosition = initialPlayerPosition + directionToPlayer * 50f; // 임의의 멀리 있는 위치

        // 플레이어 방향을 바라보도록 설정
        LookAtPlayer();

        // 날아갈 궤적을 초기 위치로 그리기
        DrawTrajectory();

        // 차지 타임 시작
        isCharging = true;
        // Invoke is driven by scaled time and keeps counting while the shop flag pauses Update, so
        // the charge can finish during a pause.
        Invoke("ChargeComplete", chargeTime); // chargeTime 후 날아가기 시작
    }

    protected override void Update()
    {
        base.Update();
        if (activeState == false)
        {
            return;
        }
        // 날아가는 상태일 경우
        if (isFlying)
        {
            FlyTowardsTarget();
        }
    }

    // 플레이어 방향으로 회전하는 함수
    private void LookAtPlayer()
    {
        if (playerBubble == null) return;

        // 플레이어 방향을 향하는 각도 계산
        Vector3 directionToPlayer = (playerBubble.transform.position - transform.position).normalized;
        float angle = Mathf.Atan2(directionToPlayer.y, directionToPlayer.x) * Mathf.Rad2Deg;

        // 회전 적용
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, angle));
    }

    // Line Renderer를 사용해 궤적을 그리기
    private void DrawTrajectory()
    {
        if (playerBubble == null) return;

        lineRenderer.enabled = true;
        lineRenderer.positionCount = 2; // 시작과 끝만 그림 (직진)

        // 궤적 그리기 (현재 위치에서 플레이어 방향으로 일직선)
        Vector3 startPosition = transform.position;
        Vector3 direction = (playerBubble.transform.position - startPosition).normalized;
        // The line is 35 units long, shorter than the 50-unit flight past the player, so the eagle
        // keeps flying past the drawn end.
        float maxDistance = 35f; // 얼마나 멀리 그릴지 설정
        Vector3 endPosition = startPosition + direction * maxDistance; // 끝 위치

        lineRenderer.SetPosition(0, startPosition);
        lineRenderer.SetPosition(1, endPosition);
    }

    // 기 모으기 완료 후 날아가기 시작
    private void ChargeComplete()
    {
        isCharging = false;
        isFlying = true;
        eagleSound.Play(); // 독수리 소리 재생
    }

    // 목표 위치로 날아가기
    private void FlyTowardsTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, speed * Time.deltaTime);

        // 목표 위치에 도달하면 사라지게 함
        if (Vector3.Distance(transform.position, targetPosition) < 0.1f)
        {
            lineRenderer.enabled = false; // 궤적 비활성화
            Destroy(gameObject); // 독수리 파괴
        }
    }
}
