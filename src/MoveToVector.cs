using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tweens the object to m_position over duration once at Start; StopTween ends the tween.
/// </summary>
public class MoveToVector : MonoBehaviour
{
    [SerializeField]
    private Vector3 m_position;
    [SerializeField]
    private float duration;
    [SerializeField]
    private Ease easingType;
    private Tween myTween;

    // Start is called before the first frame update
    void Start()
    {

        MoveToPosition();
    }

    public void MoveToPosition()
    {
        // m_position으로 duration 동안 이동하는 애니메이션 생성.
        myTween = transform.DOMove(m_position, duration)
            .SetEase(easingType);
    }

    public void StopTween()
    {
        // Calling this a second time calls Kill on null, so StopTween should only run once per
        // tween.
        myTween.Kill();
        myTween = null;
    }
}
