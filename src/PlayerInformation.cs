using UnityEngine;

/// <summary>
/// The chickens of the game; their prefabs are art, given where the asset is made.
/// </summary>
public class PlayerInformation : ScriptableObject
{
    public CharacterClass characterClass = new CharacterClass();
}
