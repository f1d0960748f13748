// Engine stand-in (UnityEngine.UI, UnityEngine.Events): UI components as plain records, and buttons
// that call methods by name as a button wired in a Unity scene does.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}
}

namespace UnityEngine.Events
{

	// One call wired in the scene: a public method by name on the target object's components,
	// with an optional argument.
	[Serializable]
	public class PersistentCall
	{
		public GameObject target;
		public string method = "";
		public string arg;

		public void Invoke()
		{
			bool any = false;
			List<Object> receivers = new List<Object>(target.GetComponents<Component>());
			receivers.Insert(0, target);
			// Calls the method on the GameObject and on every component that has it, unlike Unity,
			// whose persistent call goes to the one object it names.
			foreach (Object c in receivers)
			{
				MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null,
					arg == null ? Type.EmptyTypes : FindParam(c.GetType()), null);
				if (m == null) continue;
				Type p = arg == null ? null : m.GetParameters()[0].ParameterType;
				Color color;
				object[] args = arg == null ? null : new object[] { p == typeof(Color) && Color.TryParseHexString(arg, out color) ? color
					: Convert.ChangeType(arg, p, System.Globalization.CultureInfo.InvariantCulture) };
				Engine.Call(c, m, args);
				any = true;
			}
			if (!any) Debug.LogError("Missing method " + method + " on " + target.name);
		}
		Type[] FindParam(Type t)
		{
			foreach (MethodInfo m in t.GetMethods()) if (m.Name == method && m.GetParameters().Length == 1) return new Type[] { m.GetParameters()[0].ParameterType };
			return new Type[] { typeof(string) };
		}
	}

	[Serializable]
	public class UnityEvent
	{
		public List<PersistentCall> calls = new List<PersistentCall>();
		public void Invoke()
		{
			foreach (PersistentCall c in calls.ToArray()) c.Invoke();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		private float fill = 1f;
		// Kept within 0..1, as Unity's Image does.
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}
	public class Text : Graphic { public string text = ""; }
	public class Button : MonoBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public Image image { get { return GetComponent<Image>(); } }
	}
	public class ScrollRect : MonoBehaviour
	{
		public float verticalNormalizedPosition;
		public float horizontalNormalizedPosition;
	}
}
