/// <summary>A layer whose render distance LimitRenderDistance sets.</summary>
[System.Serializable]
public class LayerRenderLimitData
{
	public string LayerName;
}
