/*
 * A pickup that lasts Settings.BoostersLifeTime real-time seconds, or until any collider enters
 * its trigger, whichever comes first. On contact it attaches the matching effect component to the
 * touching object, replacing any existing component of that type. Both paths clear
 * BoosterSpawner's BoosterAlive flag before destroying the pickup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Booster : MonoBehaviour
{
    [System.Serializable]
    public enum BoosterType {
        Phoenix,
        Tiny,
        Skin
    };

    public BoosterType boosterType;

    void Start()
    {
        StartCoroutine(EndLifeTime());
    }

    IEnumerator EndLifeTime()
    {
        // WaitForSecondsRealtime ignores Time.timeScale, so the lifetime keeps running when game
        // time is slowed or paused.
        yield return new WaitForSecondsRealtime( Settings.Instance.BoostersLifeTime );
        BoosterSpawner.Instance.BoosterAlive = false;
        Destroy(gameObject);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Removing an existing effect before adding a new one means a repeat pickup starts a fresh
        // effect with its own timer instead of stacking a second one.
        switch (boosterType.ToString())
        {
            case "Phoenix":
                if(other.gameObject.GetComponent<BoosterPhoenix>() != null)
                {
                    Destroy(other.gameObject.GetComponent<BoosterPhoenix>());
                }
                other.gameObject.AddComponent<BoosterPhoenix>();
                break;
            case "Tiny":
                if (other.gameObject.GetComponent<BoosterTiny>() != null)
                {
                    Destroy(other.gameObject.GetComponent<BoosterTiny>());
                }
                other.gameObject.AddComponent<BoosterTiny>();
                break;
            case "Skin":
                if (other.gameObject.GetComponent<BoosterSkin>() != null)
                {
                    Destroy(other.gameObject.GetComponent<BoosterSkin>());
                }
                other.gameObject.AddComponent<BoosterSkin>();
                break;
        }
        BoosterSpawner.Instance.BoosterAlive = false;
        Destroy(gameObject);
    }





}
