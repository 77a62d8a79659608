/*
 * Asset holding the upgrade effects and their icons. Pick draws distinct random effects for the
 * shop's cards, and GetIconSprite finds each card's icon by effect type.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public struct EffectData
{
    [SerializeField] private string description;
    [SerializeField] private float point;
    [SerializeField] public UpgradeType effectType;

    /// <summary>
    /// The point is appended to the description with two decimals, so point 1.5 adds "1.50".
    /// </summary>
    public string GetDescription() => description + string.Format("{0:F2}", point);
    public float GetPoint() => point;
    

}

[CreateAssetMenu(fileName = "UpgradeOption", menuName = "UpgradeOption")]
public class UpgradeOptionData : ScriptableObject
{
    [SerializeField] private List<OptionImageData> OptionImage;
    [SerializeField] private List<EffectData> data;

    public Sprite GetIconSprite(UpgradeType type)
    {
        // Returns the first matching entry's sprite; if none matches, it logs and returns null.
        foreach (OptionImageData data in OptionImage)
        {
            if (data.type == type)
                return data.sprite;
        }

        Debug.Log("카드 아이콘 못찾음!");
        return null;
    }

    public List<EffectData> Pick(int count)
    {
        int[] indexes = new int[count];
        List<EffectData> result;

        bool checkDuplicate(int num)
        {
            foreach (var index in indexes)
                if (index == num) return true;
            return false;
        }

        // Slots start at -1, which Random.Range(0, data.Count) never yields, so unfilled slots
        // never count as duplicates; zeros would wrongly block index 0.
        for (int i = 0; i < count; i++)
            indexes[i] = -1;

        for (int i = 0; i < count; i++)
        {
            int temp = 0;
            // Redraws until the index is unused, so every returned effect comes from a different
            // entry.
            do
            {
                temp = Random.Range(0, data.Count);
            } while (checkDuplicate(temp));
            indexes[i] = temp;
        }

        result = new List<EffectData>();
        foreach (int idx in indexes)
            result.Add(data[idx]);

        return result;
    }
}

public enum UpgradeType
{
    Demage,
    shrinkSpeedUp,
    shrinkSpeedDown,
    GetBiggerAmoutUp,
    MoveSpeedUp
}

[System.Serializable]
public struct OptionImageData
{
    public UpgradeType type;
    public Sprite sprite;
}
