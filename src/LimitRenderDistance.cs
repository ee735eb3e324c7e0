using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000139 RID: 313
public class LimitRenderDistance : MonoBehaviour
{
	// Token: 0x06000AD7 RID: 2775 RVA: 0x000B9094 File Offset: 0x000B7299
	public void ChangeValue()
	{
		// Quality -1, 0 and 1 map to low, normal and high; any other value keeps the distances
		// renderDist already held.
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
			// Unity expects exactly 32 entries, one per layer; a 0 entry uses the camera's far
			// clip, so every other layer is unaffected.
			float[] array = new float[32];
			// NameToLayer returns -1 for an unknown layer name, which would throw here.
			array[LayerMask.NameToLayer(this.RenderLimitData[0].LayerName)] = this.renderDist[0];
			array[LayerMask.NameToLayer(this.RenderLimitData[1].LayerName)] = this.renderDist[1];
			this.SelfCamera.layerCullDistances = array;
			return;
		}
		Debug.LogError("LimitRenderDistance was not attached to a camera!", base.gameObject);
	}

	// Token: 0x06000AD8 RID: 2776 RVA: 0x000B90D4 File Offset: 0x000B72D4
	private void Awake()
	{
		// Same as ChangeValue, applied once when the object wakes.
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
			float[] array = new float[32];
			array[LayerMask.NameToLayer(this.RenderLimitData[0].LayerName)] = this.renderDist[0];
			array[LayerMask.NameToLayer(this.RenderLimitData[1].LayerName)] = this.renderDist[1];
			this.SelfCamera.layerCullDistances = array;
			return;
		}
		Debug.LogError("LimitRenderDistance was not attached to a camera!", base.gameObject);
	}

	// Token: 0x04000F75 RID: 3957
	public Camera SelfCamera;

	// Token: 0x04000F76 RID: 3958
	public float[] renderDist;

	// Token: 0x04000F77 RID: 3959
	public float[] lowDist;

	// Token: 0x04000F78 RID: 3960
	public float[] normDist;

	// Token: 0x04000F79 RID: 3961
	public float[] highDist;

	// Token: 0x04000F7A RID: 3962
	public List<LayerRenderLimitData> RenderLimitData = new List<LayerRenderLimitData>();
}
