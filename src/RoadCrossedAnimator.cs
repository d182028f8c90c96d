using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its object's message for a second of real time.
/// </summary>
public class RoadCrossedAnimator : MonoBehaviour
{
    private Text _message;

    void Awake()
    {
        _message = GetComponent<Text>();
        _message.enabled = false;
    }

    public void Play()
    {
        StartCoroutine(Show());
    }

    IEnumerator Show()
    {
        _message.enabled = true;
        yield return new WaitForSecondsRealtime(1f);
        _message.enabled = false;
    }
}
