/* Stand-in for UnityEngine.EventSystems.EventSystem and EventTrigger (engine): current system, selection with Select/Deselect events, module ticking, raycasts. */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	// Called by StandIn.Host.Reset: forgets the UI's static registries.
	internal static class UIState
	{
		internal static void Reset()
		{
			EventSystems.EventSystem.ResetStatics();
			UI.Selectable.allSelectables.Clear();
			UI.Graphic.s_ActiveGraphics.Clear();
			EventSystems.BaseRaycaster.s_Raycasters.Clear();
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		// Most recently enabled first; current is the head of the list.
		static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

		public static EventSystem current
		{
			get { return s_EventSystems.Count > 0 ? s_EventSystems[0] : null; }
			// An event system that is not in the list is ignored here without a word, where Unity
			// logs an error.
			set
			{
				int index = s_EventSystems.IndexOf(value);
				if (index >= 0) { s_EventSystems.RemoveAt(index); s_EventSystems.Insert(0, value); }
			}
		}

		internal static void ResetStatics() { s_EventSystems.Clear(); }

		readonly List<BaseInputModule> m_SystemInputModules = new List<BaseInputModule>();
		BaseInputModule m_CurrentInputModule;
		[SerializeField] GameObject m_FirstSelected;
		[SerializeField] bool m_sendNavigationEvents = true;
		[SerializeField] int m_DragThreshold = 10;
		GameObject m_CurrentSelected;
		bool m_HasFocus = true;
		bool m_SelectionGuard;
		BaseEventData m_DummyData;

		protected EventSystem() { }

		public bool sendNavigationEvents { get { return m_sendNavigationEvents; } set { m_sendNavigationEvents = value; } }
		public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }
		public BaseInputModule currentInputModule => m_CurrentInputModule;
		public GameObject firstSelectedGameObject { get { return m_FirstSelected; } set { m_FirstSelected = value; } }
		public GameObject currentSelectedGameObject => m_CurrentSelected;
		[Obsolete("lastSelectedGameObject is no longer supported")]
		public GameObject lastSelectedGameObject => null;
		public bool isFocused => m_HasFocus;
		public bool alreadySelecting => m_SelectionGuard;

		BaseEventData baseEventDataCache { get { if (m_DummyData == null) m_DummyData = new BaseEventData(this); return m_DummyData; } }

		public void UpdateModules()
		{
			m_SystemInputModules.Clear();
			m_SystemInputModules.AddRange(GetComponents<BaseInputModule>());
			for (int i = m_SystemInputModules.Count - 1; i >= 0; i--)
				if (!(m_SystemInputModules[i] && m_SystemInputModules[i].IsActive())) m_SystemInputModules.RemoveAt(i);
		}

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard)
			{
				Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
				return;
			}
			m_SelectionGuard = true;
			try
			{
				if (selected == m_CurrentSelected) return;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			finally { m_SelectionGuard = false; }
		}

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, baseEventDataCache); }

		// Higher module priorities, sorting layer, order and depth first; then nearer; then the order found.
		static int RaycastComparer(RaycastResult lhs, RaycastResult rhs)
		{
			// Unity first puts the module whose event camera has the greater depth ahead; this
			// comparer skips the camera depth and goes straight to the priorities.
			if (lhs.module != rhs.module && lhs.module != null && rhs.module != null)
			{
				if (lhs.module.sortOrderPriority != rhs.module.sortOrderPriority) return rhs.module.sortOrderPriority.CompareTo(lhs.module.sortOrderPriority);
				if (lhs.module.renderOrderPriority != rhs.module.renderOrderPriority) return rhs.module.renderOrderPriority.CompareTo(lhs.module.renderOrderPriority);
			}
			// Compares the raw sorting-layer ids, where Unity compares the layers' order values,
			// so layers whose id order differs from their drawing order sort differently here.
			if (lhs.sortingLayer != rhs.sortingLayer) return rhs.sortingLayer.CompareTo(lhs.sortingLayer);
			if (lhs.sortingOrder != rhs.sortingOrder) return rhs.sortingOrder.CompareTo(lhs.sortingOrder);
			if (lhs.depth != rhs.depth) return rhs.depth.CompareTo(lhs.depth);
			return lhs.distance != rhs.distance ? lhs.distance.CompareTo(rhs.distance) : lhs.index.CompareTo(rhs.index);
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			var found = new List<RaycastResult>();
			foreach (var module in BaseRaycaster.s_Raycasters.ToArray())
				if (module != null && module.IsActive()) module.Raycast(eventData, found);
			var order = Enumerable.Range(0, found.Count).ToList();
			// Ties fall back to the order found, so equal hits keep the raycasters' order; Unity's
			// List.Sort gives no such promise.
			order.Sort((a, b) => { int c = RaycastComparer(found[a], found[b]); return c != 0 ? c : a.CompareTo(b); });
			raycastResults.Clear();
			raycastResults.AddRange(order.Select(i => found[i]));
		}

		public bool IsPointerOverGameObject() { return IsPointerOverGameObject(PointerInputModule.kMouseLeftId); }
		public bool IsPointerOverGameObject(int pointerId)
		{
			return m_CurrentInputModule != null && m_CurrentInputModule.IsPointerOverGameObject(pointerId);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			s_EventSystems.Remove(this);
			// The system enabled last becomes current here; Unity appends it, so the earliest
			// enabled system stays current until it is disabled.
			s_EventSystems.Insert(0, this);
		}

		protected override void OnDisable()
		{
			if (m_CurrentInputModule != null) { m_CurrentInputModule.DeactivateModule(); m_CurrentInputModule = null; }
			s_EventSystems.Remove(this);
			base.OnDisable();
		}


		protected virtual void OnApplicationFocus(bool hasFocus) { m_HasFocus = hasFocus; }

		protected virtual void Update()
		{
			if (current != this) return;
			// The module list is rebuilt from this GameObject's components every frame; Unity
			// refreshes it when an input module is enabled or disabled.
			UpdateModules();
			foreach (var module in m_SystemInputModules.ToArray()) if (module != null) module.UpdateModule();

			bool changedModule = false;
			var wanted = m_SystemInputModules.Find(m => m.IsModuleSupported() && m.ShouldActivateModule());
			if (wanted == null && m_CurrentInputModule == null) wanted = m_SystemInputModules.Find(m => m.IsModuleSupported());
			if (wanted != null && wanted != m_CurrentInputModule) { ChangeEventModule(wanted); changedModule = true; }
			if (!changedModule && m_CurrentInputModule != null) m_CurrentInputModule.Process();
		}

		void ChangeEventModule(BaseInputModule module)
		{
			if (m_CurrentInputModule == module) return;
			if (m_CurrentInputModule != null) m_CurrentInputModule.DeactivateModule();
			if (module != null) module.ActivateModule();
			m_CurrentInputModule = module;
		}

		/// <summary>
		/// Gives only the selected object; Unity also appends the current input module's text, or
		/// No module.
		/// </summary>
		public override string ToString() { return "<b>Selected:</b>" + currentSelectedGameObject; }
	}

	public enum EventTriggerType
	{
		PointerEnter = 0, PointerExit = 1, PointerDown = 2, PointerUp = 3, PointerClick = 4, Drag = 5, Drop = 6, Scroll = 7,
		UpdateSelected = 8, Select = 9, Deselect = 10, Move = 11, InitializePotentialDrag = 12, BeginDrag = 13, EndDrag = 14,
		Submit = 15, Cancel = 16
	}

	public class EventTrigger : MonoBehaviour,
		IPointerEnterHandler, IPointerExitHandler, IInitializePotentialDragHandler, IPointerDownHandler, IPointerUpHandler,
		IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler,
		IUpdateSelectedHandler, ISelectHandler, IDeselectHandler, IMoveHandler, ISubmitHandler, ICancelHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates;

		protected EventTrigger() { }

		public List<Entry> triggers
		{
			get { if (m_Delegates == null) m_Delegates = new List<Entry>(); return m_Delegates; }
			set { m_Delegates = value; }
		}

		[Obsolete("Please use triggers instead (UnityUpgradable) -> triggers", true)]
		public List<Entry> delegates { get { return triggers; } set { triggers = value; } }

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (var ent in triggers.ToArray())
				if (ent.eventID == id && ent.callback != null) ent.callback.Invoke(eventData);
		}

		public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Execute(EventTriggerType.Drag, eventData); }
		public virtual void OnDrop(PointerEventData eventData) { Execute(EventTriggerType.Drop, eventData); }
		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
		public virtual void OnSelect(BaseEventData eventData) { Execute(EventTriggerType.Select, eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { Execute(EventTriggerType.Deselect, eventData); }
		public virtual void OnScroll(PointerEventData eventData) { Execute(EventTriggerType.Scroll, eventData); }
		public virtual void OnMove(AxisEventData eventData) { Execute(EventTriggerType.Move, eventData); }
		public virtual void OnUpdateSelected(BaseEventData eventData) { Execute(EventTriggerType.UpdateSelected, eventData); }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Execute(EventTriggerType.InitializePotentialDrag, eventData); }
		public virtual void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
		public virtual void OnSubmit(BaseEventData eventData) { Execute(EventTriggerType.Submit, eventData); }
		public virtual void OnCancel(BaseEventData eventData) { Execute(EventTriggerType.Cancel, eventData); }
	}
}
