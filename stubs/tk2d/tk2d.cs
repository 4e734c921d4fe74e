// Stand-in for 2D Toolkit's sprites, text, animator and UI controls. Plain components that keep what the
// scripts set, so that a test can read what the game shows; nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
}

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	public tk2dSpriteCollectionData Collection { get; set; }

	// The sprite set last, by name or by id (-1 when set by name).
	public string spriteName { get; private set; }
	public int spriteId { get; private set; } = -1;

	public void SetSprite(string name) { spriteName = name; spriteId = -1; }
	public void SetSprite(tk2dSpriteCollectionData collection, int id) { Collection = collection; spriteName = null; spriteId = id; }
	public void SetSprite(tk2dSpriteCollectionData collection, string name) { Collection = collection; SetSprite(name); }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip CurrentClip { get; private set; }
	public bool Playing { get; private set; }

	public void Play(string name) { CurrentClip = new tk2dSpriteAnimationClip { name = name }; Playing = true; }
	public void Stop() { Playing = false; }
	public bool IsPlaying(string name) { return Playing && CurrentClip.name == name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; }
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
}

public class tk2dUIBaseDemoController : MonoBehaviour
{
	protected void DoSetActive(Transform t, bool state) { t.gameObject.SetActive(state); }
}

public class tk2dUILayout : MonoBehaviour
{
}

public class tk2dButton : MonoBehaviour
{
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName;

	// A click, as the host delivers it: the OnClick event, then the inspector's message to its target.
	public void SimulateClick()
	{
		if (OnClick != null) OnClick();
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName)) sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value { get; set; }
}

public class tk2dUIToggleControl : MonoBehaviour
{
	public bool IsOn { get; set; }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public GameObject contentContainer;
	public float ContentLength { get; set; }
	public float VisibleAreaLength { get; set; }
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value { get; set; }
	public void SetScrollPercentWithoutEvent(float percent) { Value = percent; }
}

public class tk2dUITextInput : MonoBehaviour
{
	public string Text { get; set; } = "";
}

public class tk2dUIDropDownMenu : MonoBehaviour
{
	public string SelectedItem { get; set; }
}
