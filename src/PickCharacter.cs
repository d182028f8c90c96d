using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's row of chicken icons, one per chicken in list order: a click on icon i shows
/// chicken i.
/// </summary>
public class PickCharacter : MonoBehaviour
{
    public List<Image> icons;

    private CharacterSelection _characterSelection;

    void Start()
    {
        _characterSelection = GameObject.Find("CharactersList").GetComponent<CharacterSelection>();
        for (int i = 0; i < icons.Count; i++)
        {
            int n = i;
            icons[i].GetComponent<Button>().onClick.AddListener(() => _characterSelection.Toggle(n));
        }
        _characterSelection.Toggle(Player.Instance.CurrentChicken);
    }

    /// <summary>
    /// Owned chickens in full colour, the others greyed, the current one green.
    /// </summary>
    public void UpdateIconsState()
    {
        List<int> owned = Player.Instance.OwnedSkins;
        for (int i = 0; i < icons.Count; i++)
        {
            icons[i].color = i == Player.Instance.CurrentChicken ? Color.green : owned.Contains(i) ? Color.white : Color.gray;
        }
    }
}
