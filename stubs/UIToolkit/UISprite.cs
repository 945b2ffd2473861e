// Replacement for the sprite GUI toolkit, not the toolkit itself: sprites and buttons, with only
// the members that the game calls. Each sprite's image is a blank placeholder of 64 x 64 px.
using System;
using UnityEngine;

public class UIObject
{
	public Vector3 position;
}

public class UISprite : UIObject
{
	public string name;
	public bool hidden;
	/// <summary>
	/// Every sprite starts at 64 × 64 here, whatever its image, whereas the real toolkit takes a
	/// sprite's size from its image's frame in the texture atlas.
	/// </summary>
	public float width = 64, height = 64;
	public Color color = Color.white;
	public Vector3 eulerAngles;
	public Vector3 scale = new Vector3(1, 1, 1);
	public bool autoRefreshPositionOnScaling = true;
	internal UIToolkit toolkit;
	internal bool destroyed, centred;
	readonly System.Collections.Generic.Dictionary<string, UISpriteAnimation> spriteAnimations = new System.Collections.Generic.Dictionary<string, UISpriteAnimation>();

	public void setSize (float width, float height)
	{
		this.width = width;
		this.height = height;
	}

	public void setSpriteImage (string name) { this.name = name; }

	// From now on the position names the sprite's centre.
	public void centerize () { centred = true; }

	public void destroy ()
	{
		destroyed = true;
		toolkit.sprites.Remove(this);
	}

	public void positionFromTopLeft (float top, float left) { pixelsFromTopLeft((int)(top * Screen.height), (int)(left * Screen.width)); }
	public void positionFromTopRight (float top, float right) { pixelsFromTopRight((int)(top * Screen.height), (int)(right * Screen.width)); }
	public void positionFromBottomRight (float bottom, float right) { Place(Screen.width - right * Screen.width - width, bottom * Screen.height + height); }
	public void positionCenter () { Place(Screen.width / 2f - width / 2, Screen.height / 2f + height / 2); }
	public void pixelsFromTopLeft (int top, int left) { Place(left, Screen.height - top); }
	public void pixelsFromTopRight (int top, int right) { Place(Screen.width - right - width, Screen.height - top); }
	public void pixelsFromBottomLeft (int bottom, int left) { Place(left, bottom + height); }

	// The top left corner at x from the left and y pixels up from the bottom.
	void Place (float x, float y)
	{
		position = new Vector3(x, y - Screen.height, position.z);
		centred = false;
	}

	internal bool Holds (Vector2 p)
	{
		float left = centred ? position.x - width / 2 : position.x;
		float top = centred ? position.y + height / 2 : position.y;
		return p.x >= left && p.x <= left + width && p.y <= top && p.y >= top - height;
	}

	public UIAnimation alphaFromTo (float duration, float from, float to, Func<float, float> ease)
	{
		color.a = from;
		return Animate(false, new Vector3(from, 0, 0), new Vector3(to, 0, 0), duration, ease);
	}

	public UIAnimation alphaTo (float duration, float to, Func<float, float> ease) { return alphaFromTo(duration, color.a, to, ease); }

	public UIAnimation scaleFromTo (float duration, Vector3 from, Vector3 to, Func<float, float> ease) { return Animate(true, from, to, duration, ease); }

	// A new animation of the same kind replaces the one running.
	UIAnimation Animate (bool scale, Vector3 from, Vector3 to, float duration, Func<float, float> ease)
	{
		foreach (UIAnimation running in toolkit.animations)
			if (running.sprite == this && running.scale == scale)
				running.done = true;
		UIAnimation a = new UIAnimation { sprite = this, scale = scale, from = from, to = to, duration = duration, ease = ease, start = Time.time };
		toolkit.animations.Add(a);
		return a;
	}

	public UISpriteAnimation addSpriteAnimation (string name, float frameTime, string[] frames)
	{
		UISpriteAnimation a = new UISpriteAnimation { sprite = this, name = name, frameTime = frameTime, frames = frames };
		spriteAnimations[name] = a;
		return a;
	}

	public void playSpriteAnimation (string name, int loops)
	{
		UISpriteAnimation a = spriteAnimations[name];
		a.repeats = loops;
		a.start = Time.time;
		a.isPlaying = true;
		setSpriteImage(a.frames[0]);
		if (!toolkit.spriteAnimations.Contains(a))
			toolkit.spriteAnimations.Add(a);
	}
}

public class UIButton : UISprite
{
	public string nameValue;
	public Action<UIButton> onTouchDown, onTouchUpInside, onTouchUp;
	internal bool touched;

	public static UIButton create (string normal, string highlighted, int x, int y) { return UI.firstToolkit.Add(new UIButton(), normal, x, y); }

	public static UIButton create (string normal, string highlighted) { return create(normal, highlighted, 0, 0); }
}
