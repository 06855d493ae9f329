// Stand-in for EZ GUI (AnBSoft EZ GUI / SpriteManager 2): SpriteRoot (the base of the sprite controls),
// SpriteText (a text label) and UIProgressBar (a bar). There is no renderer here: these keep the colour,
// the text, the value and the hidden state the game sets and reads; SpriteText prints a line when its text changes.
using System;
using UnityEngine;

// A drawn sprite: keeps its colour and whether it is hidden.
[Serializable]
public class SpriteRoot : MonoBehaviour
{
	[SerializeField]
	protected Color color = Color.white;
	[SerializeField]
	protected bool hidden;

	public virtual Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}

	// Hides or shows the sprite (its renderer, when it has one, follows).
	public virtual void Hide(bool tf)
	{
		hidden = tf;
		if (renderer != null)
			renderer.enabled = !tf;
	}

	public virtual bool IsHidden()
	{
		return hidden;
	}
}

// A text label: keeps its text and colour; each change of text prints "[text] <object>: <text>".
[Serializable]
public class SpriteText : MonoBehaviour
{
	[SerializeField]
	protected string text = "";
	[SerializeField]
	protected Color color = Color.white;

	public virtual string Text
	{
		get { return text; }
		set
		{
			string v = value ?? "";
			if (v == text)
				return;
			text = v;
			Debug.Log("[text] " + gameObject.name + ": " + v);
		}
	}

	public virtual Color Color
	{
		get { return color; }
		set { SetColor(value); }
	}

	public virtual void SetColor(Color c)
	{
		color = c;
	}
}

// A progress bar: Value runs from 0 (empty) to 1 (full).
[Serializable]
public class UIProgressBar : SpriteRoot
{
	[SerializeField]
	protected float barValue;

	public virtual float Value
	{
		get { return barValue; }
		set { barValue = Mathf.Clamp01(value); }
	}
}
