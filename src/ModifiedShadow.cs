using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
	public ModifiedShadow()
	{}

	/// <summary>
	/// Modify the vertex attributes of a Text Component to make a shadow effect.
	/// </summary>
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;

		var verts = ListPool<UIVertex>.Get();
		vh.GetUIVertexStream(verts);

		// Subclasses edit the flat triangle list in place. The mesh is rebuilt from it, so the
		// count must stay a multiple of three.
		ModifyVertices(verts);

		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
		ListPool<UIVertex>.Release(verts);
	}

    public virtual void ModifyVertices(List<UIVertex> verts){}
}
