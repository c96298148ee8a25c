// Stand-in for Unity's UI module (UnityEngine.UI): graphics keep their values, mesh effects work on a
// VertexHelper that a host fills, as the canvas would.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        /// <summary>
        /// Does nothing here; in Unity it queues a mesh rebuild that runs the mesh effects.
        /// </summary>
        public void SetVerticesDirty() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        public void SetNativeSize()
        {
            ((RectTransform)transform).sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class CanvasScaler : MonoBehaviour { }

    public abstract class BaseMeshEffect : MonoBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }

        public bool IsActive() { return enabled && gameObject.activeInHierarchy; }

        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
        public Vector2 effectDistance = new Vector2(1, -1);
        public bool useGraphicAlpha = true;

        /// <summary>
        /// Leaves the mesh unchanged here, where Unity's Shadow adds an offset copy in effectColor.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return vertices.Count; } }

        public void AddVert(UIVertex v) { vertices.Add(v); }

        public void AddTriangle(int a, int b, int c) { indices.AddRange(new[] { a, b, c }); }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }

        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in indices) stream.Add(vertices[i]);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            foreach (var v in stream)
            {
                indices.Add(vertices.Count);
                vertices.Add(v);
            }
        }

        public void Clear()
        {
            vertices.Clear();
            indices.Clear();
        }
    }
}
