using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the whole seconds of the phoenix hatch down in its object's text, then removes itself.
/// </summary>
public class CountDownTimer : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        Text text = GetComponent<Text>();
        for (int left = Mathf.CeilToInt(Settings.Instance.PhoenixHatchTime); left > 0; left--)
        {
            text.text = left.ToString();
            yield return new WaitForSecondsRealtime(1f);
        }
        text.text = "";
        Destroy(this);
    }
}
