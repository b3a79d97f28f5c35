// A plain stand-in for Unity, not Unity's code: UI text and buttons, and the event system that clicks the selected button.
using System;

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = "";
	}

	public class Button : MonoBehaviour {
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public class ButtonClickedEvent {
			Action listeners;
			public void AddListener(Action call) { listeners += call; }
			public void Invoke() { if (listeners != null) listeners(); }
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		public GameObject firstSelectedGameObject;
		public GameObject currentSelectedGameObject { get; private set; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }

		// A press of Submit clicks the selected Button (the first selected one while none is), if it is shown.
		void Update() {
			GameObject selected = currentSelectedGameObject ?? firstSelectedGameObject;
			// Submit reaches only a Button here; Unity reaches any submit handler.
			if (Host.Pressed("Submit") && selected && selected.activeInHierarchy) selected.GetComponent<UI.Button>().onClick.Invoke();
		}
	}
}
