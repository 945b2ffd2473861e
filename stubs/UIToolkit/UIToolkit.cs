// Replacement for the sprite GUI toolkit, not the toolkit itself: small and working, written from
// the game's calls. Every image is one blank placeholder of 64 x 64 px. Positions are the callers':
// x from the left of the screen, y minus the pixels from its top.
using System;
using System.Collections.Generic;
using UnityEngine;

// The toolkit's object in each scene.
public class UI : MonoBehaviour
{
	public static UIToolkit firstToolkit;

	public virtual void Awake () { firstToolkit = new UIToolkit(); }

	public virtual void Update () { firstToolkit.Update(Input.touches); }
}

public class UIToolkit
{
	// In the order they were added.
	public readonly List<UISprite> sprites = new List<UISprite>();
	internal readonly List<UIAnimation> animations = new List<UIAnimation>();
	internal readonly List<UISpriteAnimation> spriteAnimations = new List<UISpriteAnimation>();

	public UISprite addSprite (string name, int x, int y, int depth) { return Add(new UISprite(), name, x, y); }

	public UISprite addSprite (string name) { return addSprite(name, 0, 0, 0); }

	internal T Add<T> (T sprite, string name, int x, int y) where T : UISprite
	{
		sprite.toolkit = this;
		sprite.name = name;
		sprite.position = new Vector3(x, y, 0);
		sprites.Add(sprite);
		return sprite;
	}

	// Hands the frame's touches to the buttons and moves the animations on.
	internal void Update (Touch[] touches)
	{
		foreach (Touch touch in touches) {
			Vector2 p = new Vector2(touch.position.x, touch.position.y - Screen.height);
			foreach (UISprite s in sprites.ToArray()) {
				UIButton button = s as UIButton;
				if (button == null || button.destroyed)
					continue;
				if (touch.phase == TouchPhase.Began && !button.hidden && button.Holds(p)) {
					button.touched = true;
					if (button.onTouchDown != null)
						button.onTouchDown(button);
				} else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && button.touched) {
					button.touched = false;
					if (button.onTouchUp != null)
						button.onTouchUp(button);
					if (button.onTouchUpInside != null && !button.hidden && button.Holds(p))
						button.onTouchUpInside(button);
				}
			}
		}
		foreach (UIAnimation a in animations.ToArray())
			a.Step();
		animations.RemoveAll(a => a.done);
		foreach (UISpriteAnimation a in spriteAnimations.ToArray())
			a.Step();
		spriteAnimations.RemoveAll(a => !a.isPlaying);
	}
}

public class UIAnimation
{
	public bool autoreverse;
	internal bool done;
	internal UISprite sprite;
	internal bool scale;
	internal Vector3 from, to;
	internal float start, duration;
	internal Func<float, float> ease;
	bool reversed;

	// Waits for the end, reversal included.
	public System.Collections.IEnumerator chain ()
	{
		while (!done)
			yield return null;
	}

	internal void Step ()
	{
		float t = duration > 0 ? Math.Clamp((Time.time - start) / duration, 0, 1) : 1;
		Vector3 value = from + (to - from) * ease(t);
		if (scale)
			sprite.scale = value;
		else
			sprite.color.a = value.x;
		if (t < 1)
			return;
		if (autoreverse && !reversed) {
			reversed = true;
			Vector3 back = from;
			from = to;
			to = back;
			start = Time.time;
		} else
			done = true;
	}
}

public class UISpriteAnimation
{
	public bool isPlaying;
	internal UISprite sprite;
	internal string name;
	internal float frameTime, start;
	internal string[] frames;
	internal int repeats;
	bool loop;

	public void SetLoop (bool loop) { this.loop = loop; }

	public void stop () { isPlaying = false; }

	// One image each frameTime; once through (and repeats more), or for ever when looping.
	internal void Step ()
	{
		if (!isPlaying || sprite.destroyed)
			return;
		int index = (int)((Time.time - start) / frameTime);
		if (!loop && index >= frames.Length * (repeats + 1)) {
			isPlaying = false;
			index = frames.Length - 1;
		}
		sprite.setSpriteImage(frames[index % frames.Length]);
	}
}

public static class Easing
{
	public static class Linear
	{
		public static float easeIn (float t) { return t; }
	}
}
