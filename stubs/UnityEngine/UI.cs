// Stand-in for Unity's UI (Canvas, RectTransform, Text, Image, Button, InputField, Dropdown) and
// UnityEvents. A tap inside a button invokes its onClick; a tap inside an input field or dropdown
// focuses it (see Engine.HandleUI).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
		public float scaleFactor = 1;
	}

	/// <summary>A world-space rect: sizeDelta (scaled) centred on the position.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(1, 1);
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

		internal bool WorldContains(Vector2 p)
		{
			Vector3 s = lossyScale;
			Vector3 c = position;
			return Mathf.Abs(p.x - c.x) <= Mathf.Abs(sizeDelta.x * s.x) / 2 && Mathf.Abs(p.y - c.y) <= Mathf.Abs(sizeDelta.y * s.y) / 2;
		}
	}
}

namespace UnityEngine.Events
{
	/// <summary>Listeners set in the Inspector (a target, a public method or property setter, at most one constant argument) are kept as data, so Instantiate points them at the clone.</summary>
	public abstract class UnityEventBase
	{
		internal class Persistent
		{
			public Object target;
			public string method;
			public object argument;
			public bool hasArgument;
		}

		internal List<Persistent> persistent = new List<Persistent>();

		/// <summary>The Inspector binding: calls target.method() or target.method(argument) (a property is set).</summary>
		public void AddPersistentListener(Object target, string method)
		{
			persistent.Add(new Persistent { target = target, method = method });
		}
		public void AddPersistentListener(Object target, string method, object argument)
		{
			persistent.Add(new Persistent { target = target, method = method, argument = argument, hasArgument = true });
		}

		internal UnityEventBase CloneWith(Func<Object, Object> remap)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			copy.persistent = persistent.Select(p => new Persistent { target = remap(p.target), method = p.method, argument = p.argument, hasArgument = p.hasArgument }).ToList();
			return copy;
		}

		protected void InvokePersistent(object[] dynamicArgs)
		{
			foreach (Persistent p in persistent.ToList()) {
				if (p.target == null) {
					continue;
				}
				object[] args = p.hasArgument ? new[] { p.argument } : dynamicArgs;
				PropertyInfo property = p.target.GetType().GetProperty(p.method);
				MethodInfo m = property != null && property.CanWrite ? property.SetMethod
					: p.target.GetType().GetMethods().FirstOrDefault(x => x.Name == p.method && x.GetParameters().Length == args.Length);
				// A method without parameters can be bound to any event; it gets no argument.
				if (m == null && !p.hasArgument) {
					m = p.target.GetType().GetMethods().FirstOrDefault(x => x.Name == p.method && x.GetParameters().Length == 0);
					args = new object[0];
				}
				try {
					m.Invoke(p.target, args);
				}
				catch (TargetInvocationException e) {
					Debug.LogException(e.InnerException);
				}
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { InvokePersistent(new object[0]); }
	}

	public class UnityEvent<T> : UnityEventBase
	{
		public void Invoke(T arg) { InvokePersistent(new object[] { arg }); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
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
		public float fillAmount = 1;
	}

	public class Selectable : Behaviour { }

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }

		public string text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent();
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}

		public class DropdownEvent : UnityEvent<int> { }

		public List<OptionData> options = new List<OptionData>();
		public Text captionText;
		public DropdownEvent onValueChanged = new DropdownEvent();
		int value_;

		/// <summary>Setting a new value shows its option and calls onValueChanged.</summary>
		public int value
		{
			get { return value_; }
			set {
				if (value == value_) return;
				value_ = value;
				RefreshShownValue();
				onValueChanged.Invoke(value);
			}
		}

		public void RefreshShownValue()
		{
			if (captionText != null && value_ >= 0 && value_ < options.Count) {
				captionText.text = options[value_].text;
			}
		}
	}
}
