using System;
using System.Collections.Generic;
using UnityEngine;

// Token: 0x02000140 RID: 320
[Serializable]
public class line_placement_class
{
	// Token: 0x06000ADE RID: 2782 RVA: 0x000B92D9 File Offset: 0x000B74D9
	public line_placement_class()
	{
		// Both members are created up front so a fresh instance never holds nulls.
		this.preimage = new image_class();
		this.line_list = new List<line_list_class>();
	}

	// Token: 0x04000F8E RID: 3982
	public bool foldout;

	// Token: 0x04000F8F RID: 3983
	public image_class preimage;

	// Token: 0x04000F90 RID: 3984
	public List<line_list_class> line_list;

	// Token: 0x04000F91 RID: 3985
	public bool line_list_foldout;
}
