/*
 * Swaps the attached Image's sprite every frame according to the player bubble's X scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class SizeFace : MonoBehaviour
{
    [SerializeField]private SizeFaceData lame;
    [SerializeField]private SizeFaceData nice;
    [SerializeField]private SizeFaceData awesome;
    PlayerBubble player;
    Image imageComponent;
    void Start()
    {
        player = FindFirstObjectByType<PlayerBubble>();
        imageComponent = GetComponent<Image>();
    }

    void Update()
    {
        // Thresholds are tested from highest to lowest and the first one met wins. With judgelines
        // 1 and 3, scale 2 shows nice, 3 shows awesome, and anything below 1 shows lame.
        if (player.transform.localScale.x >= awesome.judgeline)
            imageComponent.sprite = awesome.sprite;
        else if (player.transform.localScale.x >= nice.judgeline)
            imageComponent.sprite = nice.sprite;
        else
            imageComponent.sprite = lame.sprite;
    }
}

[System.Serializable]
public struct SizeFaceData
{
    public float judgeline;
    public Sprite sprite;
}
