/*
 * Fills a bar with the shop manager's timer as a fraction of ShopOpenTime, clamped to 0..1, so 15
 * of 30 seconds shows half full. After the player dies the bar stops updating and keeps its last
 * fill.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopingTimeBar : MonoBehaviour
{
    [SerializeField] private Image fillArea;
    private OptionCardManager optionCardManager;
    bool pause = false;
    UnityAction onDead;

    void Start()
    {
        optionCardManager = FindFirstObjectByType<OptionCardManager>();
        fillArea.fillAmount = Mathf.Clamp(optionCardManager.timer / optionCardManager.ShopOpenTime,0,1);

        PlayerBubble.OnDead.AddListener(onDead = () => { pause = true; });
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        PlayerBubble.OnDead.RemoveListener(onDead);
    }
    void LateUpdate()
    {
        if (pause == true)
            return;

        fillArea.fillAmount = Mathf.Clamp(optionCardManager.timer / optionCardManager.ShopOpenTime, 0, 1);
    }
}
