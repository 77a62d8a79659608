/*
 * Shows the game-over panel when the player bubble dies. A listener on the shared static death
 * event makes the canvas group visible and clickable, then writes the manager's score, truncated
 * to an int, into the result text. The death time is recorded alongside.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pairs a final score with a time; CompareTo compares only the score against a bare int, so the
/// time plays no part.
/// </summary>
public struct EndGameData : IComparable<int>
{
    public int point;
    public DateTime time;

    public EndGameData(int point, DateTime time)
    {
        this.point = point;
        this.time = time;
    }

    public int CompareTo(int other)
    {
        return point.CompareTo(other);
    }
}

public class GameOverUI : MonoBehaviour
{
    [SerializeField] private CanvasGroup viewGroup;
    [SerializeField] private TextMeshProUGUI resultText;

    private DateTime gameoverTime;

    private void Start()
    {
        // OnDead is a static field with an initializer, so it exists before any Start.
        PlayerBubble.OnDead.AddListener(OnDeadHandler);
        gameoverTime = new DateTime(0); // 초기화만 해줌
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        PlayerBubble.OnDead.RemoveListener(OnDeadHandler);
    }

    protected void OnDeadHandler()
    {
        Toggle(true);
        Init();
    }

    public void Toggle(bool state)
    {
        viewGroup.alpha = state ? 1 : 0;
        viewGroup.interactable = state;
        viewGroup.blocksRaycasts = state;
    }

    private void Init()
    {
        // The float score is cast, dropping the fraction, so 12.9 is shown as 12.
        int point = (int)FindFirstObjectByType<BubbleGameManager>().score;
        resultText.text = point.ToString();

        gameoverTime = DateTime.Now;
    }
}
