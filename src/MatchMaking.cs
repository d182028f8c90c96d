using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The matchmaking screen: while it searches, the chickens wait; then the match loads.
/// </summary>
public class MatchMaking : MonoBehaviour
{
    private const float SearchSeconds = 2f;

    void OnEnable()
    {
        Settings.Instance.eMatchmakingActive = true;
        StartCoroutine(Search());
    }

    IEnumerator Search()
    {
        yield return new WaitForSecondsRealtime(SearchSeconds);
        Settings.Instance.eMatchmakingActive = false;
        SceneManager.LoadScene("Game");
    }
}
