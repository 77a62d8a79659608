using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(HPmodule))]
[RequireComponent(typeof(ClickEventDetecter))]
public class EnemyLifeHandler : MonoBehaviour
{
    private HPmodule hpModule;
    private ClickEventDetecter clickEventDetecter;
    void Start()
    {
        hpModule = GetComponent<HPmodule>();
        // Both listeners are added in Start, after the Awake of HPmodule and ClickEventDetecter
        // has created the events they replace.
        hpModule.OnDeath.AddListener((HP data) =>
        {
            Destroy(gameObject);
            Debug.Log($"{gameObject.name}꾸엑!");
        });

        clickEventDetecter = GetComponent<ClickEventDetecter>();
        clickEventDetecter.onClick.AddListener(() =>
        {
            // Damage comes from the player's attack calculation, which adds the damage cards to the
            // static clickDamage field.
            hpModule.LossHP(BubbleGameManager.ClickDamage);
            Debug.Log($"클릭!");
        });
    }
}
