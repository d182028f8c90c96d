using UnityEngine;

/// <summary>
/// Places a booster of a random type on the player's column a while after the last one is gone.
/// </summary>
public class BoosterSpawner : MonoBehaviour
{
    public static BoosterSpawner Instance;

    public GameObject BoosterPrefab;
    public bool BoosterAlive;

    private const float Pause = 3f;
    // Above the cars and within a chicken's reach, so that only the player picks it up.
    private const float HoverHeight = 1.3f;
    private float _waited;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (BoosterAlive)
            return;
        _waited += Time.deltaTime;
        if (_waited < Pause)
            return;
        _waited = 0;
        var booster = Instantiate(BoosterPrefab, new Vector3(Random.Range(-11.4f, 11.4f), HoverHeight, 0), Quaternion.identity);
        booster.GetComponent<Booster>().boosterType = (Booster.BoosterType)Random.Range(0, 3);
        BoosterAlive = true;
    }
}
