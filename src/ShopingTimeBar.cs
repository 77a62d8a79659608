using UnityEngine;
using UnityEngine.UI;

public class ShopingTimeBar : MonoBehaviour
{
    [SerializeField] private Image fillArea;
    private OptionCardManager optionCardManager;
    bool pause = false;

    void Start()
    {
        optionCardManager = FindFirstObjectByType<OptionCardManager>();
        // The ratio is clamped to 0..1 for the fill. ShopOpenTime must be nonzero.
        fillArea.fillAmount = Mathf.Clamp(optionCardManager.timer / optionCardManager.ShopOpenTime,0,1);

        // Freezes the bar at its value at death.
        PlayerBubble.OnDead.AddListener(() => { pause = true; });
    }
    void LateUpdate()
    {
        if (pause == true)
            return;

        fillArea.fillAmount = Mathf.Clamp(optionCardManager.timer / optionCardManager.ShopOpenTime, 0, 1);
    }
}
