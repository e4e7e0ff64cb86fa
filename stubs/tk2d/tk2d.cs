// Stand-in for 2D Toolkit's UI items, buttons, sprites and text: not the real plug-in. The host clicks
// items and presses buttons; sprites, text and animators keep the state they are given.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour {
	public event Action OnClick;

	/// <summary>The host's click: raises OnClick unless the item or its object is off.</summary>
	public virtual void Click() {
		if (enabled && gameObject.activeInHierarchy && OnClick != null) OnClick();
	}
}

public class tk2dUIToggleButton : tk2dUIItem {
	bool isOn;
	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn {
		get { return isOn; }
		set {
			if (isOn == value) return;
			isOn = value;
			if (OnToggle != null) OnToggle(this);
		}
	}

	public override void Click() {
		if (!enabled || !gameObject.activeInHierarchy) return;
		base.Click();
		IsOn = !IsOn;
	}
}

public class tk2dUIManager : MonoBehaviour { }

public class tk2dButton : MonoBehaviour {
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent;

	public void Press() { if (ButtonDownEvent != null) ButtonDownEvent(this); }
	public void Release() { if (ButtonUpEvent != null) ButtonUpEvent(this); }
}

public class tk2dSprite : MonoBehaviour {
	public Color color { get; set; } = new Color(1, 1, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour {
	public string text { get; set; }
	public void Commit() { }
}

public class tk2dSpriteAnimator : MonoBehaviour {
	public string playing { get; private set; }
	public void Play(string name) { playing = name; }
	public void Stop() { playing = null; }
}
