/*
 * Serializable container that pairs an image_class with a list of lines, both created by the
 * constructor so neither starts null, plus two foldout flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class line_placement_class
{
	public line_placement_class()
	{
		this.preimage = new image_class();
		this.line_list = new List<line_list_class>();
	}

	public bool foldout;

	public image_class preimage;

	public List<line_list_class> line_list;

	public bool line_list_foldout;
}
