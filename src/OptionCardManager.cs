/*
 * Opens an upgrade shop every ShopOpenTime seconds while the shop is closed. ShowShop resets the
 * timer, shows the panel, announces visibility, and fills each card with a distinct random effect.
 * HideShop, called from the exit button or a card click, reverses this. The player's death
 * disables the component, so the timer stops.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class OptionCardManager : MonoBehaviour
{
    [SerializeField] private List<OptionCard> cards;
    [SerializeField] private GameObject panel;
    [SerializeField] private Button exitButton;
    [SerializeField] public UpgradeOptionData upgradeOptionData;
    [SerializeField] public float ShopOpenTime = 30f; // 상점 오픈 시간

    public static UnityEvent<EffectData> OnCardSelect = new();
    public static UnityEvent<bool> OnShopVisibilityChanged = new();

    public float timer;
    private bool isShowing;
    private UnityAction onDead;

    private void Awake()
    {
        exitButton.onClick.AddListener(HideShop);
        PlayerBubble.OnDead.AddListener(onDead = () => { enabled = false; });
    }

    // 정적 이벤트에 남지 않도록 구독 해제
    private void OnDestroy()
    {
        PlayerBubble.OnDead.RemoveListener(onDead);
    }

    private void Update()
    {
        // Time spent with the shop open isn't counted, so the next opening comes a full
        // ShopOpenTime after it closes.
        if (isShowing) return;

        timer += Time.deltaTime;
        if (timer >= ShopOpenTime)
        {
            ShowShop();
        }
    }

    private void ShowShop()
    {
        timer = 0;
        isShowing = true;
        panel.SetActive(true);
        exitButton.gameObject.SetActive(true);
        OnShopVisibilityChanged?.Invoke(true);

        // Pick returns exactly cards.Count effects, so result[i] lines up with cards[i].
        List<EffectData> result = upgradeOptionData.Pick(cards.Count);

        for (int i = 0; i < cards.Count; i++)
        {
            OptionCard card = cards[i];
            EffectData data = result[i];
            card.Initialize(data, upgradeOptionData.GetIconSprite(data.effectType));
        }
    }

    public void HideShop()
    {
        panel?.SetActive(false);
        exitButton?.gameObject.SetActive(false);
        isShowing = false;
        OnShopVisibilityChanged?.Invoke(false);
    }
}
