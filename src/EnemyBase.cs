using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// Common enemy: health, click damage, death scoring and sound, and pausing while the shop is open.
/// </summary>
public class EnemyBase : MonoBehaviour
{
    public int maxHealth = 30;
    private int nowHealth;
    public int deathScore = 100;
    public AudioSource enemyDamagedSound;
    public AudioSource enemyDeadSound;

    protected PlayerBubble playerBubble;
    private BubbleGameManager bubbleGameManager;
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    private Color originalColor; // 깜빡임이 겹쳐도 돌아갈 원래 색
    protected bool activeState = true;

    private GameObject backLight;
    protected void Start()
    {
        // 필요한 컴포넌트를 찾아 초기화
        playerBubble = FindObjectOfType<PlayerBubble>();
        bubbleGameManager = FindObjectOfType<BubbleGameManager>();

        // "BackGlow" 자식 오브젝트 찾기

        Transform backLightTransform = transform.Find("BackGlow");
        // Every enemy prefab needs a child named "BackGlow", otherwise this line throws and the
        // rest of Start is skipped.
        backLight = backLightTransform.gameObject;
        // OptionCardManager의 이벤트 구독
        OptionCardManager.OnShopVisibilityChanged.AddListener(OnShopVisibilityChangedHandler);
        // Every enemy destroys itself when the player dies.
        PlayerBubble.OnDead.AddListener(OnDead);
        // 컴포넌트 오류 체크
        if (playerBubble == null)
            Debug.LogError("PlayerBubble을 찾을 수 없습니다!", gameObject);
        if (bubbleGameManager == null)
            Debug.LogError("BubbleGameManager를 찾을 수 없습니다!", gameObject);

        // Health is set here, so clicks before Start would act on a zero health and be ignored.
        nowHealth = maxHealth;
        animator = GetComponentInChildren<Animator>();
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();

        if (animator == null)
            Debug.LogError("Animator를 찾을 수 없습니다!", gameObject);
        if (spriteRenderer == null)
            Debug.LogError("SpriteRenderer를 찾을 수 없습니다!", gameObject);
        else
            originalColor = spriteRenderer.color;
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        OptionCardManager.OnShopVisibilityChanged.RemoveListener(OnShopVisibilityChangedHandler);
        PlayerBubble.OnDead.RemoveListener(OnDead);
    }

    private void OnDead()
    {
        Destroy(gameObject);
    }

    // 오버라이드되지 않아도 공통으로 동작하는 업데이트 로직
    protected virtual void Update()
    {
        // Derived classes call this and then repeat the same check themselves, because returning
        // here does not stop their Update.
        if (activeState == false)
        {
            return;
        }
    }

    // UnityEvent 구독을 통해 상점 표시 상태를 전달받아 active 상태를 토글
    private void OnShopVisibilityChangedHandler(bool state)
    {
        // 상점이 보이면 active를 false, 상점이 숨겨지면 true가 되도록 처리
        activeState = !state;
    }

    // 마우스 클릭 이벤트를 처리하는 기본 로직 (모든 EnemyBase에 공통 적용)
    // OnMouseDown도 유니티가 자동으로 호출합니다.
    private void OnMouseDown()
    {
        GotClicked();  // 공통적으로 클릭 이벤트 처리 후, 필요에 따라 파생 클래스에서 추가 동작
    }


    // 클릭 데미지 처리 및 사망 로직 (필요하면 오버라이드 가능)
    public void GotClicked()
    {
        // 이미 사망 처리된 경우 무시
        if (nowHealth <= 0)
        {
            return;
        }
        // Reads the static field directly and floors it, so a damage of 10.9 removes 10 health.
        nowHealth -= Mathf.FloorToInt(BubbleGameManager.clickDamage);
        if (nowHealth <= 0)
        {
            if (animator != null)
                animator.SetTrigger("Death");
            enemyDeadSound.Play();
            backLight.SetActive(false);
            bubbleGameManager.EnemyDeadScore(deathScore); // 점수 증가
            // The delay leaves time for the death animation and sound before the object is
            // removed.
            Destroy(gameObject, 0.5f);
        }
        else
        {
            enemyDamagedSound.Play();
            StartCoroutine(FlashEffect());
        }
    }

    // 데미지 효과 (예: 빨간색으로 잠깐 변경)
    private IEnumerator FlashEffect()
    {
        // spriteRenderer가 할당되어 있지 않은 경우는 생략
        if (spriteRenderer != null)
        {
            spriteRenderer.color = Color.red;
            // Uses scaled time, so the flash would freeze if timeScale were 0.
            yield return new WaitForSeconds(0.1f);
            spriteRenderer.color = originalColor;
        }
    }
}
