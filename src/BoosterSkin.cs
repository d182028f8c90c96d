/*
 * Effect component from a Skin pickup. It gives the player a random avatar through GameController,
 * sets the skin flag and updates BoostersUI, then undoes all three after SkinEffectTime real-time
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoosterSkin : MonoBehaviour
{

    void Start()
    {
        GameController.Instance.ChangePlayerAvatarRND();
        BoostersUI.Instance.OnSkinActivated();
        Settings.Instance.bSkinActive = true;
        WaitForEffect();
    }

    void WaitForEffect()
    {
        // With SkinEffectInfinite set, no rollback starts, so the random avatar and the flag stay
        // until the component is removed.
        if (Settings.Instance.SkinEffectInfinite)
        {
            return;
        }
        StartCoroutine(Rollback());
    }

    IEnumerator Rollback()
    {
        yield return new WaitForSecondsRealtime(Settings.Instance.SkinEffectTime);

        Settings.Instance.bSkinActive = false;
        GameController.Instance.RevertPlayerAvatar();
        BoostersUI.Instance.OnSkinDeactivated();
        Destroy(this);
    }

}
