using System;
using UnityEngine;

/// <summary>
/// Shapes its filter's placement value: its condition through its curve is combined with the value
/// by output, then the value moves toward that by strength (strength), by its smoothstep (smooth) or
/// by the condition itself (lerp).
/// </summary>
[Serializable]
public class subfilter_class
{
	public condition_type_enum type;
	public subfilter_mode_enum mode;
	public subfilter_output_enum output;
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public float strength = 1f;
}
