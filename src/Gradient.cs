/*
 * UI mesh effect that tints each vertex from bottomColor to topColor by its height within the
 * mesh's vertical extent.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {
    public Color32 topColor = Color.white;
    public Color32 bottomColor = Color.black;
    public override void ModifyMesh(VertexHelper helper) {
        if (!IsActive() || helper.currentVertCount == 0) {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        helper.GetUIVertexStream(vertexList);

        // The first pass finds the lowest and highest vertex y over the vertex stream.
        var bottomY = vertexList[0].position.y;
        var topY = vertexList[0].position.y;

        for (var i = 1; i < vertexList.Count; i++) {
            var y = vertexList[i].position.y;
            if (y > topY) {
                topY = y;
            } else if (y < bottomY) {
                bottomY = y;
            }
        }

        var uiElementHeight = topY - bottomY;

        UIVertex uiVertex = new UIVertex();
        for (var i = 0; i < helper.currentVertCount; i++) {
            helper.PopulateUIVertex(ref uiVertex, i);
            // A vertex at fraction (y-bottom)/height of the extent gets that mix. With bottom 0
            // and top 40, a vertex at y 10 is 25% of the way toward topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            helper.SetUIVertex(uiVertex, i);
        }
    }
}
