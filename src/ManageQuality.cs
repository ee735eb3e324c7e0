using UnityEngine;

/// <summary>
/// Applies the quality chosen in the pause dialog (0 fast, 0.5 normal, 1 high): the camera's render
/// distances follow Config.Quality.
/// </summary>
public class ManageQuality : MonoBehaviour
{
	public float quality;
	public LimitRenderDistance renderDistance;

	public void SetQuality(float level)
	{
		quality = level;
		renderDistance.ChangeValue();
	}
}
