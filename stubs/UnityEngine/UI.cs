// Stand-in for Unity's UI components (plain, nothing drawn): texts, images, toggles, and alpha cross-fades.

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	/// <summary>color, plus a separate fade alpha that CrossFadeAlpha moves to its target over the duration.</summary>
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		float from = 1, to = 1, duration, elapsed;
		bool unscaled;
		public float alpha { get; private set; } = 1;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			from = this.alpha; to = alpha; this.duration = duration; elapsed = 0; unscaled = ignoreTimeScale;
			if (duration <= 0) this.alpha = alpha;
		}
		internal override void EngineTick()
		{
			if (alpha == to || duration <= 0) return;
			elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			alpha = elapsed >= duration ? to : from + (to - from) * elapsed / duration;
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MaskableGraphic
	{
		public float fillAmount = 1;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	/// <summary>isOn; a change of it calls the onValueChanged listeners (the scene wires them, as a scene file
	/// would). Press is the host's tap on the toggle.</summary>
	public class Toggle : Selectable
	{
		public class ToggleEvent
		{
			readonly System.Collections.Generic.List<System.Action<bool>> listeners = new System.Collections.Generic.List<System.Action<bool>>();
			public void AddListener(System.Action<bool> call) => listeners.Add(call);
			public void Invoke(bool value) { foreach (var l in listeners.ToArray()) l(value); }
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool ticked;
		public bool isOn { get => ticked; set { if (ticked == value) return; ticked = value; onValueChanged.Invoke(value); } }

		public void Press() { if (interactable) isOn = !isOn; }
	}
}
