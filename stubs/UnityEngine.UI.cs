// Stand-in for Unity's UI (UnityEngine.UI): buttons whose click runs their listeners, texts and
// filled images, holding their values for the game to read. Also the empty UnityEngine.EventSystems
// namespace that InputAxisScrollbar names.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems { }

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public class ButtonClickedEvent
		{
			List<Action> calls = new List<Action>();
			public void AddListener(Action call) => calls.Add(call);
			public void Invoke()
			{
				foreach (Action call in calls.ToArray()) call();
			}
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
