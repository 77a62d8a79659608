using UnityEngine;

/// <summary>
/// 적의 기본 스탯(체력, 이동 속도, 점수 등)을 정의하는 ScriptableObject 베이스 클래스
/// </summary>
public abstract class EnemyStats : ScriptableObject
{
    [SerializeField]
    private int hp;
    [SerializeField]
    private float speed;
    [SerializeField]
    private int score;

    /// <summary>
    /// 적의 체력 (읽기 전용)
    /// </summary>
    public int Hp => hp;
    /// <summary>
    /// 적의 이동 속도 (읽기 전용)
    /// </summary>
    public float Speed => speed;
    /// <summary>
    /// 적을 처치했을 때 획득하는 점수 (읽기 전용)
    /// </summary>
    public int Score => score;
}
