// Stand-in for Unity's UI package (UnityEngine.UI Button/Text/Image and UnityEngine.Events).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Text : MonoBehaviour { public string text; }

	/// <summary>
	/// Unlike Unity's Image, which carries a sprite and colour, this one is empty.
	/// </summary>
	public class Image : MonoBehaviour { }
}
