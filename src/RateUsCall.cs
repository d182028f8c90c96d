using UnityEngine;

/// <summary>
/// Opens the rate-us panel.
/// </summary>
public class RateUsCall : MonoBehaviour
{
    public GameObject RateUsPanel;

    public void Show()
    {
        RateUsPanel.SetActive(true);
    }
}
