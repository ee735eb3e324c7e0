/*
 * Sets per-layer cull distances on a camera from Config.Quality. Awake and ChangeValue copy the
 * low, normal or high pair into renderDist. They write the pair into a new 32-slot array at the
 * layers named by the first two RenderLimitData entries. Every other layer stays zero, which Unity
 * reads as the camera's far clip plane.
 */
using System.Collections.Generic;
using UnityEngine;

public class LimitRenderDistance : MonoBehaviour
{
	public void ChangeValue()
	{
		// A Quality outside -1..1 keeps renderDist unchanged. Every distance array needs at least
		// two entries.
		if (Config.Quality == -1)
		{
			this.renderDist[0] = this.lowDist[0];
			this.renderDist[1] = this.lowDist[1];
		}
		if (Config.Quality == 0)
		{
			this.renderDist[0] = this.normDist[0];
			this.renderDist[1] = this.normDist[1];
		}
		if (Config.Quality == 1)
		{
			this.renderDist[0] = this.highDist[0];
			this.renderDist[1] = this.highDist[1];
		}
		if (this.SelfCamera != null)
		{
			float[] cullDistances = new float[32];
			// Both layer names must exist, since NameToLayer returns -1 for an unknown name.
			cullDistances[LayerMask.NameToLayer(this.RenderLimitData[0].LayerName)] = this.renderDist[0];
			cullDistances[LayerMask.NameToLayer(this.RenderLimitData[1].LayerName)] = this.renderDist[1];
			this.SelfCamera.layerCullDistances = cullDistances;
			return;
		}
		Debug.LogError("LimitRenderDistance was not attached to a camera!", base.gameObject);
	}

	private void Awake()
	{
		if (Config.Quality == -1)
		{
			this.renderDist[0] = this.lowDist[0];
			this.renderDist[1] = this.lowDist[1];
		}
		if (Config.Quality == 0)
		{
			this.renderDist[0] = this.normDist[0];
			this.renderDist[1] = this.normDist[1];
		}
		if (Config.Quality == 1)
		{
			this.renderDist[0] = this.highDist[0];
			this.renderDist[1] = this.highDist[1];
		}
		if (this.SelfCamera != null)
		{
			float[] cullDistances = new float[32];
			cullDistances[LayerMask.NameToLayer(this.RenderLimitData[0].LayerName)] = this.renderDist[0];
			cullDistances[LayerMask.NameToLayer(this.RenderLimitData[1].LayerName)] = this.renderDist[1];
			this.SelfCamera.layerCullDistances = cullDistances;
			return;
		}
		Debug.LogError("LimitRenderDistance was not attached to a camera!", base.gameObject);
	}

	public Camera SelfCamera;

	public float[] renderDist;

	public float[] lowDist;

	public float[] normDist;

	public float[] highDist;

	public List<LayerRenderLimitData> RenderLimitData = new List<LayerRenderLimitData>();
}
