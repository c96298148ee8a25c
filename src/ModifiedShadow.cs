/*
 * Base for shadow-style UI effects: ModifyMesh reads the graphic's triangle stream, lets a
 * subclass's ModifyVertices add copies through ApplyShadow, then rebuilds the mesh from the grown
 * list.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModifiedShadow : Shadow
{
    public ModifiedShadow()
    {}

    protected void ApplyShadow(System.Collections.Generic.List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
    {
        UIVertex vt;

        var neededCpacity = verts.Count + (end - start);
        if (verts.Capacity < neededCpacity)
            verts.Capacity = neededCpacity;

        // Each vertex is appended unchanged at the end and its own slot is overwritten with the
        // offset, recoloured copy, so after successive calls the untouched originals sit last and
        // draw above the shadows.
        for (int i = start; i < end; ++i)
        {
            vt = verts[i];
            verts.Add(vt);

            Vector3 v = vt.position;
            v.x += x;
            v.y += y;
            vt.position = v;
            var newColor = color;
            if (useGraphicAlpha)
                newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
            vt.color = newColor;
            verts[i] = vt;
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var verts = new System.Collections.Generic.List<UIVertex>();
        vh.GetUIVertexStream(verts);

        ModifyVertices(verts);

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }

    public virtual void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
    {}
}
