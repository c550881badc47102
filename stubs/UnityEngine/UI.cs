// Stand-in for the Unity engine: the UI components and events that the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Button : Behaviour { }
	public class InputField : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Color color = Color.white; }
	public class Text : Behaviour { public string text = ""; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}
