using UnityEngine;

/// <summary>
/// HoveringEnemy 전용 확장 EnemyStats
/// 크기와 성장 속도를 추가 정의합니다.
/// </summary>
[CreateAssetMenu(
    fileName = "New HoveringEnemyData",
    menuName = "EnemyData/Hovering",
    order = 1)]
public class HoveringEnemyStat : EnemyStats
{
    /// <summary>
    /// Scale added per second on x and y.
    /// </summary>
    public float getBiggerSpeed;
    public float rotationSpeed;
    /// <summary>
    /// Read as a diameter by HoveringEnemy.
    /// </summary>
    public float SpawnRadious;
}
