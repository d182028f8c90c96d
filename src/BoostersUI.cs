/*
 * Keeps one static instance and shows or hides each of three booster icons by switching its object
 * on or off. Each booster has a pair of calls, one to show and one to hide. The three icons must
 * be assigned before any of these calls run.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icons of the boosters in effect, shown while each one lasts.
/// </summary>
public class BoostersUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. If more than one BoostersUI wakes, the last one to wake is kept.
    /// </summary>
    public static BoostersUI Instance;

    public Image PhoenixIcon;
    public Image TinyIcon;
    public Image SkinIcon;

    void Awake()
    {
        Instance = this;
    }

    public void OnPhoenixActivated() { PhoenixIcon.gameObject.SetActive(true); }
    public void OnPhoenixDeactivated() { PhoenixIcon.gameObject.SetActive(false); }
    public void OnTinyActivated() { TinyIcon.gameObject.SetActive(true); }
    public void OnTinyDeactivated() { TinyIcon.gameObject.SetActive(false); }
    public void OnSkinActivated() { SkinIcon.gameObject.SetActive(true); }
    public void OnSkinDeactivated() { SkinIcon.gameObject.SetActive(false); }
}
