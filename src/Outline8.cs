/*
 * Outlines a UI graphic with eight shadow copies, one for each pairing of -1, 0 and 1 times
 * effectDistance on x and y except the centre, giving nine times the original vertex count.
 */
using UnityEngine;
using UnityEngine.UI;

public class Outline8 : ModifiedShadow
{
    public override void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
    {
        if (!IsActive())
            return;

        verts.Capacity = verts.Count * 9;
        int start = 0;
        int count = verts.Count;
        for (int x = -1; x <= 1; x++)
        {
            for (int y = -1; y <= 1; y++)
            {
                if (x == 0 && y == 0)
                    continue;
                var end = start + count;
                ApplyShadow(verts, effectColor, start, end, effectDistance.x * x, effectDistance.y * y);
                start = end;
            }
        }
    }
}
