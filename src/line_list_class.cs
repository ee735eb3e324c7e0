/*
 * Serializable data for one line: a colour that starts red, a point list that starts empty, and
 * foldout flags and a point count kept alongside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class line_list_class
{
	public line_list_class()
	{
		this.color = new Color(1f, 0f, 0f);
		this.points = new List<Vector3>();
	}

	public Color color;

	public bool foldout;

	public bool point_foldout;

	public int point_length;

	public List<Vector3> points;
}
