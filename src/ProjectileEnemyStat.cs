using UnityEngine;

/// <summary>
/// 발사체 형태 적의 기본 스탯 정의
/// </summary>
[CreateAssetMenu(
    fileName = "New ProjectileEnemyData",
    menuName = "EnemyData/Projectile",
    order = 1)]
public class ProjectileEnemyStat : EnemyStats
{
}
