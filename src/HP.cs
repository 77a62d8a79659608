using UnityEngine;
/// <summary>
/// 단순 스트럭트라 MonoBeahvior 상속 없음
/// 할게 많아지면 바꿀수도 있으니 mutable로 일단..
/// </summary>
[System.Serializable] // 인스펙터 에디터에서 확인하기 위한 어트리뷰트
public struct HP
{
    public float currentHealth;  // 현재 체력
    public float defaultHealth;      // 초기 체력 (MaxHP로 데이터 관리도 가능)
    public int deadScore;
    /// <summary>
    /// Starts at full health: current equals default.
    /// </summary>
    public HP(float _defaultHealth, int defaultDeadScore)
    {
        currentHealth = _defaultHealth;
        defaultHealth = _defaultHealth;
        deadScore = defaultDeadScore;
    }
}
