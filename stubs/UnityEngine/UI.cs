// Plain stand-in of the Unity engine: the UI components, their events and the event system's interfaces.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void Invoke() { if (calls != null) calls(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Scrollbar : MonoBehaviour
	{
		/// <summary>
		/// A plain field here that nothing clamps, unlike Unity's Scrollbar, which keeps value
		/// between 0 and 1.
		/// </summary>
		public float value;
	}

	public class Button : MonoBehaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISelectHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler { void OnDeselect(BaseEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
	// The scenes that the host registers, in build order.
	public static class SceneManager
	{
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static string activeScene;
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
	}
}
