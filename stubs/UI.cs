// Stand-in for UnityEngine.Events, UnityEngine.UI, TextMeshPro (TMPro), Unity Analytics'
// AnalyticsEvent and the UnityEngine.Serialization namespace. UI elements keep their values;
// nothing is drawn. AnalyticsEvent keeps each event and prints it instead of sending it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase<TAction> where TAction : Delegate
	{
		protected readonly List<TAction> listeners = new List<TAction>();
		public void AddListener(TAction call) { listeners.Add(call); }
		public void RemoveListener(TAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
	}

	public class UnityEvent : UnityEventBase<UnityAction>
	{
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
	{
		public void Invoke(T0 arg0) { foreach (var l in listeners.ToArray()) l(arg0); }
	}

	public class UnityEvent<T0, T1, T2> : UnityEventBase<UnityAction<T0, T1, T2>>
	{
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var l in listeners.ToArray()) l(arg0, arg1, arg2); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
	}

	public class Slider : Behaviour
	{
		/// <summary>
		/// A plain field: no min or max clamps it and no change event fires, unlike Unity's Slider.
		/// </summary>
		public float value;
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}
}

namespace TMPro
{
	public class TMP_Text : UnityEngine.UI.Graphic
	{
		public string text = "";
	}

	public class TextMeshPro : TMP_Text { }

	public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class AnalyticsEvent
	{
		/// <summary>Every event sent, in order (the stand-in keeps them instead of sending them).</summary>
		public static readonly List<(string name, IDictionary<string, object> data)> Sent = new List<(string, IDictionary<string, object>)>();

		public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData)
		{
			Sent.Add((customEventName, eventData));
			Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", eventData.Select(p => p.Key + ": " + p.Value)) + "}");
			return AnalyticsResult.Ok;
		}
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		/// <summary>
		/// The old name is dropped. Unity uses it to load data saved under that name.
		/// </summary>
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
