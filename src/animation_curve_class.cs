using System;
using UnityEngine;

/// <summary>A curve that turns a filter value (0..1) into a pick among a list.</summary>
[Serializable]
public class animation_curve_class
{
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
}
