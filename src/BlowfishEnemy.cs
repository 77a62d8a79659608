using UnityEngine;

/// <summary>
/// Grows every unpaused frame at a fast rate, then at a slower rate once it has grown to
/// growthThreshold times its starting width.
/// </summary>
public class BlowfishEnemy : EnemyBase
{
    public float growthThreshold = 2f;  // 급격히 성장 속도를 변화시킬 크기 기준
    public float initialGrowthRate = 0.5f;  // 초기 성장 속도
    public float reducedGrowthRate = 0.1f; // 성장 속도가 급격히 감소한 후의 성장 속도

    private float currentGrowthRate;
    private Vector3 initialScale;

    void Start()
    {
        // Must run before the scale is cached so the base setup is done first.
        base.Start();
        initialScale = transform.localScale;  // 초기 크기 저장
        currentGrowthRate = initialGrowthRate;  // 초기 성장 속도 설정
    }

    protected override void Update()
    {
        base.Update();
        if (activeState == false)
        {
            return;
        }

        Grow();
    }

    private void Grow()
    {
        // 일정 크기 이상 커지면 성장 속도를 감소
        if (transform.localScale.x / initialScale.x >= growthThreshold)
        {
            // Once switched, the rate stays reduced, because nothing switches it back.
            currentGrowthRate = reducedGrowthRate; // 성장 속도 급격히 감소
        }

        // 크기 변화 적용 (매 프레임마다)
        transform.localScale += Vector3.one * currentGrowthRate * Time.deltaTime;
    }
}
