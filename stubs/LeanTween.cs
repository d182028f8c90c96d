// Stand-in for the LeanTween package: scale tweens run over the frames, on scaled time.
using System;
using UnityEngine;

/// <summary>
/// Only two eases exist in this stub; LeanTween defines many more.
/// </summary>
public enum LeanTweenType { linear, easeInExpo }

public class LTDescr
{
	internal GameObject target;
	internal Vector3 from, to;
	internal float seconds, delay, elapsed;
	internal bool begun;
	LeanTweenType _ease;
	Action _onComplete;

	public LTDescr setEase(LeanTweenType ease) { _ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { _onComplete = onComplete; return this; }

	/// <summary>One frame of the tween; false once it is over.</summary>
	internal bool Tick()
	{
		if (!target) return false;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return true;
		if (!begun) { begun = true; from = target.transform.localScale; }
		float t = seconds <= 0 ? 1 : Mathf.Min((elapsed - delay) / seconds, 1);
		float k = _ease == LeanTweenType.easeInExpo ? (t == 0 ? 0 : Mathf.Pow(2, 10 * (t - 1))) : t;
		target.transform.localScale = from + (to - from) * k;
		if (t < 1) return true;
		_onComplete?.Invoke();
		return false;
	}
}

public static class LeanTween
{
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		var tween = new LTDescr { target = gameObject, to = to, seconds = time };
		Host.tweens.Add(tween.Tick);
		return tween;
	}
}
