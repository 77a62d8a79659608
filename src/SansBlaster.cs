/*
 * Defines an empty ScriptableObject asset type created from the Scriptable Objects menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SansBlaster", menuName = "Scriptable Objects/SansBlaster")]
public class SansBlaster : ScriptableObject
{
}
