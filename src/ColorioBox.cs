using UnityEngine;

/// <summary>Tints the sky: sets a named colour of the skybox material.</summary>
public static class ColorioBox
{
	public static void SetColorsSky(string propertyName, Color color)
	{
		RenderSettings.skybox.SetColor(propertyName, color);
	}
}
