using TMPro;
using UnityEngine;

/// <summary>
/// Adds score over time in proportion to the bubble's size, adds kill scores, and pauses the time
/// score while the shop is open.
/// </summary>
public class BubbleGameManager : MonoBehaviour
{
    public float score;                    // 점수
    private float scoreFloat;              // 점수 계산을 위한 float 값 (부드러운 증가)
    public TMP_Text scoreText;             // 점수 표시 텍스트 (TextMeshPro)

    private bool activeState = true;        // 게임 활성화 상태 (UI 등에 의해 OnShopVisibilityChanged로 제어)

    // 예: 시간 배율 및 클릭 데미지
    public static float timeScoreMultifly = 5f;
    public static float clickDamage = 10f;

    // PlayerBubble 참조 (SerializeField 대신 FindObjectOfType로 초기화)
    private PlayerBubble _playerBubble;
    /// <summary>
    /// The getter asks the first PlayerBubble found for its attack, the damage cards plus clickDamage,
    /// so it needs one in the scene; the setter writes only the static field.
    /// </summary>
    public static float ClickDamage { get => FindAnyObjectByType<PlayerBubble>().CalcAttackDemage();
        set => clickDamage = value;
    }

    private void Start()
    {
        // Resets timeScale on scene start so a value left over from a previous scene does not
        // carry into play.
        Time.timeScale = 1f; // 게임 시작 시 타임 스케일 초기화
        // PlayerBubble 컴포넌트 찾기
        _playerBubble = FindObjectOfType<PlayerBubble>();

        // OptionCardManager의 이벤트 구독 (UnityEvent)
        OptionCardManager.OnShopVisibilityChanged.AddListener(OnShopVisibilityChanged);

        if (_playerBubble == null)
        {
            Debug.LogError("PlayerBubble을 찾을 수 없습니다!");
        }

        // 초기 UI 업데이트
        UpdateScoreUI();
    }

    private void OnShopVisibilityChanged(bool state)
    {
        // Shop open means paused, so the flag is the inverse of the shop's visibility.
        activeState = !state;
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        OptionCardManager.OnShopVisibilityChanged.RemoveListener(OnShopVisibilityChanged);
    }

    private void FixedUpdate()
    {
        // 매 고정 프레임마다 점수 업데이트
        // ScoreUp() 내부에서 activeState에 따라 점수를 증가시킴.
        ScoreUp();
        UpdateScoreUI();
    }

    private void ScoreUp()
    {
        if (activeState == false)
        {
            return;
        }
        if (_playerBubble != null)
        {
            // PlayerBubble의 localScale x 값 (최소 1)
            float playerScale = Mathf.Max(1f, _playerBubble.transform.localScale.x);
            // Runs from FixedUpdate, so Time.deltaTime here is the fixed timestep and the rate
            // does not depend on frame rate.
            score += playerScale * Time.deltaTime * timeScoreMultifly;
        }
    }

    /// <summary>
    /// 적 사망 시 점수를 추가합니다.
    /// </summary>
    /// <param name="_score">추가할 점수</param>
    public void EnemyDeadScore(int _score)
    {
        score += _score;
        UpdateScoreUI();
    }

    private void UpdateScoreUI()
    {
        if (scoreText != null)
        {
            // The score accumulates as a float and is shown truncated toward zero, so 99.9
            // displays as 99.
            scoreText.text = ((int)score).ToString();
        }
        else
        {
            Debug.LogWarning("Score Text가 연결되지 않았습니다!");
        }
    }
}
