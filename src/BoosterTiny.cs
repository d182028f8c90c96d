/*
 * Effect component from a Tiny pickup. It sets the flag, applies TinySpeedupMultiplier as the
 * player speed boost and tweens the object's scale down over one second. The TinyEffectTime wait
 * starts only when that tween completes; afterwards speed returns to 1 and the scale tweens back
 * to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoosterTiny : MonoBehaviour
{
    void Start()
    {
        BoostersUI.Instance.OnTinyActivated();
        Settings.Instance.bTinyActive = true;
        Settings.Instance.PlayerSpeedBoost = Settings.Instance.TinySpeedupMultiplier;
        // The whole effect lasts the 1-second shrink plus TinyEffectTime, so a TinyEffectTime of 5
        // gives about 6 seconds.
        LeanTween.scale(this.gameObject, new Vector3(Settings.Instance.TinyScaleMultiplier, Settings.Instance.TinyScaleMultiplier, Settings.Instance.TinyScaleMultiplier), 1).setEase(LeanTweenType.easeInExpo).setDelay(0).setOnComplete(WaitForEffect);
    }

    void WaitForEffect()
    {
        StartCoroutine(Rollback());
    }

    IEnumerator Rollback()
    {
        yield return new WaitForSecondsRealtime(Settings.Instance.TinyEffectTime);

        Settings.Instance.bTinyActive = false;
        BoostersUI.Instance.OnTinyDeactivated();
        Settings.Instance.PlayerSpeedBoost = 1;
        LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.5f).setEase(LeanTweenType.easeInExpo);

        Destroy(this);
    }

}
