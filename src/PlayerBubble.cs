using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

/// <summary>
/// Steers and inflates the bubble, shrinks it back toward its starting X scale after an idle delay,
/// and tracks how long it stays small. Stat properties fold in the upgrade cards picked so far.
/// </summary>
public class PlayerBubble : MonoBehaviour
{
    // 1. 스몰 타임 설정 (5초, 10초, 15초)
    private float _timeBelowThreshold = 0f;   // 조건 충족 시간 누적
    private bool triggeredOne = false;
    private bool triggeredTwo = false;
    private bool triggeredThree = false;

    private Vector2 _moveInput;                // 이동 입력
    private Rigidbody2D _rigidbody2D;          // 물리 기반 이동용

    [SerializeField] private float howBigger = 2f;  // 몇 배로 커질지
    private float _originalScale;              // 원래 스케일 (감소할 때 기준)
    private float _timeSinceLastEngorgio = 0f; // 마지막 Engorgio 이후 경과 시간


    public List<EffectData> upgradeList;

    private bool activeState = true;

    private float moveSpeed = 5f;

    public float getSmallTime = 3.0f;   // 몇 초마다 Revertio 할 건가

    private float shrinkSpeed = 1f; // 초당 리버시오
    public float smallSizeThreshold = 1.5f; // 이 값 이하를 작은 상태로 정의

    public float smallTimeOne = 5f;   // 첫 번째 페널티 시간
    public float smallTimeTwo = 10f;  // 두 번째 페널티 시간
    public float smallTimeThree = 15f;  // 세 번째 페널티 시간

    private bool _canEngorgio = true;

    /// <summary>
    /// The getters recompute from upgradeList on every read, so a card applies as soon as it is
    /// added. The setters change only the base value.
    /// </summary>
    public float ShrinkSpeed // 내 어빌리티는 초입에만 물리량 계산하고 그 이후 직접 더해서 스탯을 바꾸고있으니까 getter이용해서 변경
    {
        get => CalcShrinkSpeed();   // 여러분 사용하실 때 게터 쓰실 수 있도록 해주세요
        set => shrinkSpeed = value;
    }
    public float HowBigger
    {
        get => CalcGetBiggerAmount();   // 여러분 사용하실 때 게터 쓰실 수 있도록 해주세요
        set => howBigger = value;
    }
    public float MoveSpeed
    {
        get => CalcGetMoveSpeedUpAmount();   // 여러분 사용하실 때 게터 쓰실 수 있도록 해주세요
        set => moveSpeed = value;
    }

    
    /// <summary>
    /// Static and shared by every bubble. It exists before any Awake, so listeners that other
    /// objects attach before the bubble wakes are kept.
    /// </summary>
    public static UnityEvent OnDead = new();

    private void Awake()
    {
        // OptionCardManager's events are static fields with initializers, so they exist before
        // this Awake runs.
        OptionCardManager.OnCardSelect.AddListener(OnUpgradeSelected);
        OptionCardManager.OnShopVisibilityChanged.AddListener(OnShopVisibilityChangedHandler);

        _rigidbody2D = GetComponent<Rigidbody2D>();
        // Only X is read. Reducio compares X alone and lerps all three axes toward this one value.
        _originalScale = transform.localScale.x;  // X 스케일 기준
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        OptionCardManager.OnCardSelect.RemoveListener(OnUpgradeSelected);
        OptionCardManager.OnShopVisibilityChanged.RemoveListener(OnShopVisibilityChangedHandler);
    }

    void OnShopVisibilityChangedHandler(bool state)
    {
        // While the shop is open, input, shrinking and the small timers all stop. Turning off
        // simulation also freezes physics movement.
        activeState = !state;

        Rigidbody2D rid = GetComponent<Rigidbody2D>();

        if (rid != null)
        {
            rid.simulated = !state;

        }
    }

    private void Update()
    {
        if (activeState == false)
        {
            return;
        }
        MoveBubble();
        _timeSinceLastEngorgio += Time.deltaTime;

        // Shrinking starts only after getSmallTime seconds with no Engorgio, e.g. 3 seconds after
        // the last inflate.
        if (_timeSinceLastEngorgio > getSmallTime)
        {
            Reducio();  // 지속해서 크기 줄임
        }
        CheckSizeAndTrigger();


        
    }

    private void OnUpgradeSelected(EffectData upgradeData)
    {
        upgradeList.Add(upgradeData);

        
    }

    /// <summary>
    /// Sum of every Demage card plus the shared clickDamage.
    /// </summary>
    public float CalcAttackDemage()
    {
        float rt = 0f;
        foreach (EffectData Data in upgradeList)
        {
            if (Data.effectType == UpgradeType.Demage)
                rt += Data.GetPoint();
        }

        rt += BubbleGameManager.clickDamage;

        return rt;
    }

    /// <summary>
    /// Up cards add and Down cards subtract, so the result starts from shrinkSpeed. With base 1,
    /// one Up card of 0.5 and one Down card of 0.2, it is 1.3.
    /// </summary>
    public float CalcShrinkSpeed()
    {
        float rt = 0f;
        foreach (EffectData Data in upgradeList)
        {
            if (Data.effectType == UpgradeType.shrinkSpeedUp)
                rt += Data.GetPoint();

            else if (Data.effectType == UpgradeType.shrinkSpeedDown)
                rt -= Data.GetPoint();
        }
        rt += shrinkSpeed;
        rt = Mathf.Clamp(rt, 0, float.MaxValue);
        return rt;
    }

    public float CalcGetBiggerAmount()
    {
        float rt = 0f;
        foreach (EffectData Data in upgradeList)
        {
            if (Data.effectType == UpgradeType.GetBiggerAmoutUp)
                rt += Data.GetPoint();
        }
        rt += howBigger;
        rt = Mathf.Clamp(rt, 0, float.MaxValue);
        return rt;
    }

    public float CalcGetMoveSpeedUpAmount()
    {
        float rt = 0f;
        foreach (EffectData Data in upgradeList)
        {
            if (Data.effectType == UpgradeType.MoveSpeedUp)
                rt += Data.GetPoint();
        }
        rt += moveSpeed;
        rt = Mathf.Clamp(rt, 0, float.MaxValue);
        return rt;
    }

    // 이동 입력 처리
    public void OnMove(InputAction.CallbackContext context)
    {
        _moveInput = context.ReadValue<Vector2>();
    }

    // 몸뚱어리 커지기 입력 처리
    public void OnEngorgio(InputAction.CallbackContext context)
    {
        if (activeState == false)
        {
            return;
        }
        // performed fires once per press. _canEngorgio also blocks a second press within 0.1
        // seconds.
        if (context.performed && _canEngorgio)
        {
            Engorgio();
        }
    }

    // 물리 기반 이동
    private void MoveBubble()
    {
        if (_rigidbody2D != null)
        {
            // With a Rigidbody2D this is a force added every frame, so the speed builds up.
            // Without one, it moves at a fixed rate per second.
            _rigidbody2D.AddForce(_moveInput * MoveSpeed);
        }
        else
        {
            transform.Translate(_moveInput * MoveSpeed * Time.deltaTime); // Translate로 이동
        }
    }

    
    private void Engorgio()
    {
        _canEngorgio = false;
        _timeSinceLastEngorgio = 0f;

        // Multiplies, so growth compounds. With HowBigger 2, two presses take scale 1 to 4.
        transform.localScale *= HowBigger;

        // The string must match the method name exactly, or the cooldown never ends.
        Invoke("ResetEngorgio", 0.1f);
    }

    
    private void ResetEngorgio()
    {
        _canEngorgio = true;
    }

    
    private void Reducio()
    {
        if (transform.localScale.x > _originalScale)
        {
            // Each frame closes the fraction deltaTime*ShrinkSpeed of the remaining gap, so it
            // slows as it nears the base. It only runs while X is above _originalScale.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * _originalScale, Time.deltaTime * ShrinkSpeed);
        }
    }

    private void CheckSizeAndTrigger()
    {
        // All three checks run in the same frame, and each flag makes its trigger fire once per
        // small stretch.
        if (transform.localScale.x <= smallSizeThreshold)
        {
            _timeBelowThreshold += Time.deltaTime;

            if (_timeBelowThreshold >= smallTimeOne && !triggeredOne)
            {
                TriggerOne();
                triggeredOne = true;
            }

            if (_timeBelowThreshold >= smallTimeTwo && !triggeredTwo)
            {
                TriggerTwo();
                triggeredTwo = true;
            }

            if (_timeBelowThreshold >= smallTimeThree && !triggeredThree)
            {
                TriggerThree();
                triggeredThree = true;
            }
        }
        else
        {
            // Going above the threshold even for one frame restarts the count and re-arms every
            // trigger.
            ResetTriggers();
        }
    }

    // 첫 번째 페널티
    private void TriggerOne()
    {
        Debug.Log("작은 상태가 " + smallTimeOne + "초 유지됨! 첫 번째 페널티 발동!");
    }

    // 두 번째 페널티
    private void TriggerTwo()
    {
        Debug.Log("작은 상태가 " + smallTimeTwo + "초 유지됨! 두 번째 페널티 발동!");
    }

    // 세 번째 페널티
    private void TriggerThree()
    {
        Debug.Log("작은 상태가 " + smallTimeThree + "초 유지됨! 세 번째 페널티 발동!");
    }

    
    private void ResetTriggers()
    {
        _timeBelowThreshold = 0f;
        triggeredOne = false;
        triggeredTwo = false;
        triggeredThree = false;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // 이미 죽은 뒤의 충돌은 무시 (결과 점수가 바뀌지 않도록)
        if (activeState == false)
        {
            return;
        }
        if (other.CompareTag("Enemy"))
        {
            Debug.Log("적과 충돌! 플레이어 사망!");
            GameOver();  // 게임 오버 처리
        }
    }

    
    private void GameOver()
    {
        Debug.Log("게임오버!");
        // Listeners run before activeState is cleared.
        OnDead.Invoke();
        activeState = false;
    }
}
