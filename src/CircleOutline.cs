/*
 * Draws a ring-shaped outline around a UI graphic by copying its vertices once per sample point on
 * several concentric ellipses, each copy offset and given the shadow color.
 * ModifiedShadow.ModifyMesh hands the vertex list to ModifyVertices, which calls ApplyShadow once
 * per sample; the setters clamp their values and mark the vertices dirty so the mesh is rebuilt.
 */
using UnityEngine;
using UnityEngine.UI;

public class CircleOutline : ModifiedShadow
{
    [SerializeField]
    private int m_circleCount = 2;

    [SerializeField]
    private int m_firstSample = 4;

    [SerializeField]
    private int m_sampleIncrement = 2;

    public int circleCount
    {
        get { return m_circleCount; }

        set
        {
            m_circleCount = Mathf.Max(value, 1);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public int firstSample
    {
        get { return m_firstSample; }

        set
        {
            m_firstSample = Mathf.Max(value, 2);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public int sampleIncrement
    {
        get { return m_sampleIncrement; }

        set
        {
            m_sampleIncrement = Mathf.Max(value, 1);
            if (graphic != null)
                graphic.SetVerticesDirty();
        }
    }

    public override void ModifyVertices(System.Collections.Generic.List<UIVertex> verts)
    {
        if (!IsActive())
            return;

        // Total samples over all rings as an arithmetic series: with firstSample 4, increment 2
        // and 2 circles this is (8 + 2) * 2 / 2 = 10, that is 4 + 6.
        int sampleCount = (m_firstSample * 2 + m_sampleIncrement * (m_circleCount - 1)) * m_circleCount / 2;
        verts.Capacity = verts.Count * (sampleCount + 1);
        int count = verts.Count;

        int start = 0;
        int sample = m_firstSample;
        // Ring i gets radius effectDistance * i / circleCount, so the outermost ring reaches
        // effectDistance.
        float radiusX = effectDistance.x / circleCount;
        float radiusY = effectDistance.y / circleCount;
        for (int i = 1; i <= m_circleCount; i++)
        {
            float cRadiusX = radiusX * i;
            float cRadiusY = radiusY * i;
            float stepRad = (2.0f * Mathf.PI / sample);
            // Odd rings start half a step round, so their points fall between those of the even
            // rings.
            float currentRad = (i % 2) * stepRad * 0.5f;
            for (int j = 0; j < sample; j++)
            {
                int end = start + count;
                ApplyShadow(verts, effectColor, start, end, cRadiusX * Mathf.Cos(currentRad), cRadiusY * Mathf.Sin(currentRad));
                start = end;
                currentRad += stepRad;
            }
            sample += m_sampleIncrement;
        }
    }
}
