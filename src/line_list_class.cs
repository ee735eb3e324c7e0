using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x0200013F RID: 319
[Serializable]
public class line_list_class
{
	// Token: 0x06000ADD RID: 2781 RVA: 0x000B92BA File Offset: 0x000B74BA
	public line_list_class()
	{
		// New lines default to red with no points.
		this.color = new Color(1f, 0f, 0f);
		this.points = new List<Vector3>();
	}

	// Token: 0x04000F89 RID: 3977
	public Color color;

	// Token: 0x04000F8A RID: 3978
	public bool foldout;

	// Token: 0x04000F8B RID: 3979
	public bool point_foldout;

	// Token: 0x04000F8C RID: 3980
	public int point_length;

	// Token: 0x04000F8D RID: 3981
	public List<Vector3> points;
}
