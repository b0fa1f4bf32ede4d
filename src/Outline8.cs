/*
 * Draws an eight-direction outline around UI text. It does this by repeatedly applying Unity's
 * Shadow.ApplyShadowZeroAlloc to a pooled vertex list, then writing the result back into the mesh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Outline8 : Shadow
{
	protected Outline8()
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

		// Capacity is reserved for eight shadow copies plus the original vertices, so the appends
		// below do not reallocate.
		var neededCapacity = verts.Count * 9;
		if (verts.Capacity < neededCapacity)
			verts.Capacity = neededCapacity;

		var start = 0;
		var count = verts.Count;
		// Each call turns the range [start, end) into offset shadow vertices and appends the
		// unshifted originals after it. The next call then works on those appended originals. The
		// original glyphs end up in the last block, which is drawn on top of all eight shadows.
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y); //0
		start = count;
		count = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, 0); //1
		start = count;
		count = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y); //2
		start = count;
		count = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, -effectDistance.y); //3
		start = count;
		count = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y); //4
		start = count;
		count = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, 0, effectDistance.y); //5
		start = count;
		count = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y); //6
		start = count;
		count = verts.Count;
		ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, 0); //7

		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
		ListPool<UIVertex>.Release(verts);
	}
}
