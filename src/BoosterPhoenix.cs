/*
 * Effect component added by a Phoenix pickup. On Start it notifies BoostersUI and sets
 * bPhoenixActive, then after a real-time wait it clears the flag, notifies the UI again and
 * removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoosterPhoenix : MonoBehaviour
{
    void Start()
    {
        BoostersUI.Instance.OnPhoenixActivated();
        Settings.Instance.bPhoenixActive = true;
        StartCoroutine(Rollback());
        
    }

    IEnumerator Rollback()
    {
        // Waits for the shorter of the two settings; for example, 10 and 6 give a 6-second wait.
        if (Settings.Instance.PhoenixEffectTime <= Settings.Instance.BoostersLifeTime)
        {
            yield return new WaitForSecondsRealtime(Settings.Instance.PhoenixEffectTime);
        }
        else
        {
            yield return new WaitForSecondsRealtime(Settings.Instance.BoostersLifeTime);
        }
        BoostersUI.Instance.OnPhoenixDeactivated();
        Settings.Instance.bPhoenixActive = false;
        Destroy(this);
    }

}
