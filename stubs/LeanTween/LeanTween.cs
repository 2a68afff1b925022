// Stand-in for the LeanTween asset: moveX of a RectTransform (its anchored x) over time with an ease,
// driven by the Update of a hidden "~LeanTween" object, as the asset does.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutCirc }

public class LTDescr
{
	public RectTransform rectTransform;
	public float from;
	public float to;
	public float time;
	public float passed;
	public LeanTweenType easeType = LeanTweenType.linear;

	public LTDescr setEase(LeanTweenType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	internal float Ease(float t)
	{
		if (easeType == LeanTweenType.linear) return t;
		t *= 2;
		if (t < 1) return -0.5f * ((float)Math.Sqrt(1 - t * t) - 1);
		t -= 2;
		return 0.5f * ((float)Math.Sqrt(1 - t * t) + 1);
	}
}

public class LeanTween : MonoBehaviour
{
	static LeanTween runner;
	readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr moveX(RectTransform rectTrans, float to, float time)
	{
		if (runner == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<LeanTween>();
		}
		LTDescr d = new LTDescr { rectTransform = rectTrans, from = rectTrans.anchoredPosition.x, to = to, time = time };
		runner.tweens.Add(d);
		return d;
	}

	void Update()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.rectTransform == null) { tweens.Remove(d); continue; }
			d.passed += Time.deltaTime;
			float ratio = d.time > 0 ? Math.Min(1f, d.passed / d.time) : 1f;
			Vector2 p = d.rectTransform.anchoredPosition;
			p.x = d.from + (d.to - d.from) * d.Ease(ratio);
			d.rectTransform.anchoredPosition = p;
			if (ratio >= 1f) tweens.Remove(d);
		}
	}
}
