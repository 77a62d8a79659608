/*
 * One clickable upgrade card. The manager fills it with an effect and an icon, and a click
 * broadcasts that effect on the static selection event, then closes the shop.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionCard : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image optionIcon;
    [SerializeField] private TextMeshProUGUI optionText;
    public EffectData effectData;

    public void Initialize(EffectData effectData, Sprite iconImage)
    {
        this.effectData = effectData;
        optionIcon.sprite = iconImage;
        optionText.text = effectData.GetDescription();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OptionCardManager.OnCardSelect.Invoke(effectData);
        FindFirstObjectByType<OptionCardManager>()?.HideShop();
    }
}
