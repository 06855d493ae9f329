// Stand-in for EZ GUI's animations (AnBSoft EZ GUI): EZAnimation (modes, interpolation, completion delegate),
// FadeSprite (fades a SpriteRoot's colour) and FadeText (fades a SpriteText's colour).
// A fade runs from the start colour to the end colour over its duration (after its delay), stepped each frame
// by a runner component on the target's object; with pingPong it then runs back and forth until stopped.
// A duration of 0 sets the end colour at once. Every mode runs start -> end (the callers give both).
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class EZAnimation
{
	public enum ANIM_MODE
	{
		To,
		By,
		FromTo
	}

	// t: time so far, start: the value at 0, delta: the change by the end, duration: the whole time.
	public delegate float Interpolator(float t, float start, float delta, float duration);

	public delegate void CompletionDelegate(EZAnimation anim);

	public static float linear(float t, float start, float delta, float duration)
	{
		if (duration <= 0f)
			return start + delta;
		return start + delta * Mathf.Clamp01(t / duration);
	}

	// Runs back and forth between the start and the end until stopped.
	public bool pingPong;

	protected ANIM_MODE mode;
	protected Interpolator interpolator;
	protected float duration;
	protected float delay;
	protected float elapsed;
	protected bool backwards;
	protected bool running;
	protected CompletionDelegate startDelegate;
	protected CompletionDelegate endDelegate;
	protected bool startCalled;

	public virtual bool Running
	{
		get { return running; }
	}

	public virtual void Stop()
	{
		running = false;
	}

	protected void Begin(ANIM_MODE mode, Interpolator interp, float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		this.mode = mode;
		interpolator = interp ?? linear;
		this.duration = duration;
		this.delay = delay;
		startDelegate = startDel;
		endDelegate = endDel;
		running = true;
		if (delay <= 0f)
		{
			CallStart();
			Apply(0f);
			if (duration <= 0f)
				Finish();
		}
	}

	// Advances by dt seconds (called each frame by the runner).
	public virtual void Step(float dt)
	{
		if (!running)
			return;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return;
			dt = -delay;
			CallStart();
		}
		elapsed += dt;
		while (running && elapsed >= duration)
		{
			if (!pingPong || duration <= 0f)
			{
				Finish();
				return;
			}
			elapsed -= duration;
			backwards = !backwards;
		}
		if (running)
			Apply(Fraction(elapsed));
	}

	protected float Fraction(float t)
	{
		float f = interpolator(t, 0f, 1f, duration);
		return backwards ? 1f - f : f;
	}

	protected void CallStart()
	{
		if (startCalled)
			return;
		startCalled = true;
		if (startDelegate != null)
			startDelegate(this);
	}

	protected void Finish()
	{
		Apply(backwards ? 0f : 1f);
		running = false;
		if (endDelegate != null)
			endDelegate(this);
	}

	// Sets the target to the value at fraction f (0 start, 1 end).
	protected abstract void Apply(float f);

	// The object whose runner steps this animation.
	internal abstract GameObject Owner { get; }

	protected void Attach()
	{
		GameObject go = Owner;
		if (go == null)
			return;
		EZAnimationRunner runner = (EZAnimationRunner)go.GetComponent(typeof(EZAnimationRunner));
		if (runner == null)
			runner = go.AddComponent<EZAnimationRunner>();
		runner.Add(this);
	}

	internal abstract bool SameTarget(EZAnimation other);
}

// Steps the EZAnimations on its object each frame (while the object is active).
public class EZAnimationRunner : MonoBehaviour
{
	protected List<EZAnimation> anims = new List<EZAnimation>();

	public virtual void Add(EZAnimation anim)
	{
		foreach (EZAnimation a in anims)
			if (a != anim && a.GetType() == anim.GetType() && a.SameTarget(anim))
				a.Stop();
		anims.RemoveAll(a => !a.Running);
		if (anim.Running)
			anims.Add(anim);
	}

	public virtual void Update()
	{
		float dt = Time.deltaTime;
		foreach (EZAnimation a in anims.ToArray())
			if (a.Owner == gameObject)
				a.Step(dt);
			else
				a.Stop();
		anims.RemoveAll(a => !a.Running);
	}
}

// Fades the colour of a sprite or a text (T) from a start colour to an end colour.
public abstract class ColorFade<T> : EZAnimation where T : Component
{
	protected T target;
	protected Color start;
	protected Color end;

	protected static F Start<F>(F f, T target, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel) where F : ColorFade<T>
	{
		f.target = target;
		f.start = begin;
		f.end = dest;
		f.Begin(mode, interp, dur, delay, startDel, endDel);
		f.Attach();
		return f;
	}

	protected abstract void SetColor(Color c);

	protected override void Apply(float t)
	{
		if ((UnityEngine.Object)target != null)
			SetColor(Color.Lerp(start, end, t));
	}

	internal override GameObject Owner
	{
		get { return (UnityEngine.Object)target != null ? target.gameObject : null; }
	}

	internal override bool SameTarget(EZAnimation other)
	{
		ColorFade<T> o = other as ColorFade<T>;
		return o != null && (UnityEngine.Object)o.target == target;
	}
}

// Fades a sprite's colour.
public class FadeSprite : ColorFade<SpriteRoot>
{
	public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur)
	{
		return Do(sprite, mode, begin, dest, interp, dur, 0f, null, null);
	}

	public static FadeSprite Do(SpriteRoot sprite, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new FadeSprite(), sprite, mode, begin, dest, interp, dur, delay, startDel, endDel);
	}

	protected override void SetColor(Color c)
	{
		target.SetColor(c);
	}
}

// Fades a text's colour.
public class FadeText : ColorFade<SpriteText>
{
	public static FadeText Do(SpriteText text, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur)
	{
		return Do(text, mode, begin, dest, interp, dur, 0f, null, null);
	}

	public static FadeText Do(SpriteText text, ANIM_MODE mode, Color begin, Color dest, Interpolator interp, float dur, float delay, CompletionDelegate startDel, CompletionDelegate endDel)
	{
		return Start(new FadeText(), text, mode, begin, dest, interp, dur, delay, startDel, endDel);
	}

	protected override void SetColor(Color c)
	{
		target.SetColor(c);
	}
}
