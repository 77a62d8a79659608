using UnityEngine;
using UnityEngine.Events;

public class HPmodule : MonoBehaviour
{
    // 이벤트 대신 체력이 0이하가 되는 순간에 대한 처리를 연동해주는 UnityEvent입니다.
    public UnityEvent<HP> OnDeath;
    public UnityEvent OnLoss;

    // 체력 정보
    [SerializeField]
    private HP hp;

    public void Init(HP _hp)
    {
        hp = _hp;    
    }

    private void Awake()
    {
        // Creating the events in Awake replaces anything set in the inspector, and the listeners
        // come later, in EnemyLifeHandler.Start.
        OnDeath = new();
        OnLoss = new();
    }

    public void LossHP(float amount)
    {
        // 이미 사망한 경우 무시
        if(hp.currentHealth <= 0)
        {
            return;
        }
        OnLoss.Invoke();
        // Health is allowed to go below zero; nothing caps it.
        hp.currentHealth -= amount;
        // The kill fires on the click that takes health to 0 or below, once.
        if(hp.currentHealth <= 0)
        {
            OnDeath.Invoke(hp);
            FindFirstObjectByType<BubbleGameManager>().EnemyDeadScore(hp.deadScore); // 점수 증가
        }
    }

    public void EarnHP(float amount)
    {
        // Has no upper limit, so healing can go past defaultHealth.
        hp.currentHealth += amount;
    }
}
