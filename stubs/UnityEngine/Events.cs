// Stand-in for Unity's events (UnityEngine.Events) and the drag interfaces of UnityEngine.EventSystems.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }

        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { calls.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
