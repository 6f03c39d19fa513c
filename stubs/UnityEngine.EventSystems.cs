// Stand-in for UnityEngine.EventSystems (event data, EventSystem, EventTrigger, UIBehaviour) and UnityEngine.Events (UnityEvent, UnityAction): plain data and listener lists; the host delivers pointer events.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase { }

	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => m_calls.Add(call);
		public void Invoke()
		{
			foreach (var call in m_calls.ToArray()) call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
	}

	/// <summary>Present so scripts can switch it on and off; scene event wiring is the host's part.</summary>
	public class EventTrigger : MonoBehaviour { }

	public abstract class AbstractEventData { }

	public class BaseEventData : AbstractEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public GameObject pointerEnter { get; set; }
	}
}
