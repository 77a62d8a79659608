/*
 * Raises onClick on each pointer press; Awake creates a new event, so listeners must be added in
 * code afterward.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ClickEventDetecter : MonoBehaviour, IPointerDownHandler
{
    public UnityEvent onClick;

    private void Awake()
    {
        onClick = new UnityEvent();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onClick == null)
        {
            Debug.Log("OnClick is null!");
        }
        onClick?.Invoke();
    }
}
