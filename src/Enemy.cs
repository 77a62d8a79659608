using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// 적을 표현하기 위한 추상 클래스
/// 적의 공통 생명주기(초기화, 종료)를 정의합니다.
/// </summary>
public abstract class Enemy : MonoBehaviour
{
    /// <summary>
    /// Defaults to active, so enemies move until the shop first reports open.
    /// </summary>
    private bool activeState = true;
    protected bool initialized = false;

    private PlayerBubble playerBubble;
    /// <summary>
    /// 적의 스폰 위치를 세팅하는 추상 메서드.
    /// 하위 클래스에서 구현해야 합니다.
    /// </summary>
    protected abstract void SetInitPosition();

    /// <summary>
    /// 플레이어 객체에 대한 접근자
    /// </summary>
    protected PlayerBubble Player => playerBubble;

    /// <summary>
    /// 적이 활성화 상태인지 여부
    /// </summary>
    protected bool ActiveState => activeState;

    /// <summary>
    /// MonoBehaviour의 초기화 메서드
    /// 이벤트 리스너 등록 등을 수행합니다.
    /// </summary>
    protected virtual void Awake()
    {
        // Looked up in Awake, so a PlayerBubble must already exist when the enemy is instantiated.
        playerBubble = FindFirstObjectByType<PlayerBubble>();
        // OptionCardManager의 상점 표시 상태 변경 이벤트에 리스너 등록
        OptionCardManager.OnShopVisibilityChanged.AddListener(OnShopVisibilityChangedHandler);
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    protected virtual void OnDestroy()
    {
        OptionCardManager.OnShopVisibilityChanged.RemoveListener(OnShopVisibilityChangedHandler);
    }

    /// <summary>
    /// 상점 표시 상태 변경 이벤트 핸들러
    /// 상점이 보이면 적 비활성화, 상점이 숨겨지면 적 활성화합니다.
    /// </summary>
    /// <param name="state">상점 표시 여부 (true: 상점 열림)</param>
    private void OnShopVisibilityChangedHandler(bool state)
    {
        // 상점이 열리면 비활성화, 닫히면 활성화
        activeState = !state;
    }
    /// <summary>
    /// 적 이니셜라이즈 시 랜덤한 위치를 잡아주는 함수입니다.
    /// </summary>
    protected virtual Vector2 FindInitRadPosition()
    {
        // The base returns the origin; subclasses give their own spawn point.
        return new Vector2();
    }
}

/// <summary>
/// 스포너가 생성한 적을 초기화하기 위한 인터페이스
/// </summary>
public interface IEnemyBehavour
{
    string Name { get; }
    bool Initialized { get; }
    void Init();
}
