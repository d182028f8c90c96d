using UnityEngine;

/// <summary>
/// The settings panel, hidden until opened.
/// </summary>
public class SettingsPanel : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }
}
