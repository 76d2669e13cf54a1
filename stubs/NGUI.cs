// Stand-in for NGUI: the tweens and widgets that src/ calls, written from their callers.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f);
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UI2DSprite : UIWidget { }

// Moves a factor between 0 and 1 over duration seconds; enabled while it plays.
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style;
	public float duration = 1f;
	float factor;
	float direction = 1f;

	/// <summary>
	/// The tween starts disabled, so it stays still until PlayForward or PlayReverse, whereas an
	/// NGUI tween left enabled in the scene plays from the start.
	/// </summary>
	protected UITweener() { enabled = false; }

	public void PlayForward() { direction = 1f; enabled = true; }
	public void PlayReverse() { direction = -1f; enabled = true; }

	public void ResetToBeginning()
	{
		factor = direction < 0 ? 1f : 0f;
		Sample(factor);
	}

	void Update()
	{
		factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
		if (style == Style.Loop && (factor > 1f || factor < 0f))
			factor -= (float)System.Math.Floor(factor);
		else if (style == Style.PingPong && (factor > 1f || factor < 0f))
		{
			factor = factor > 1f ? 2f - factor : -factor;
			direction = -direction;
		}
		else if (style == Style.Once && (factor >= 1f || factor <= 0f))
		{
			factor = factor >= 1f ? 1f : 0f;
			enabled = false;
		}
		Sample(factor);
	}

	protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	public float value { get; private set; }

	protected override void Sample(float f)
	{
		value = Mathf.Lerp(from, to, f);
		var widget = GetComponent<UIWidget>();
		if (widget != null) widget.color.a = value;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) => transform.localEulerAngles = Vector3.Lerp(from, to, f);
}

public class TweenColor : UITweener
{
	/// <summary>
	/// Both colours default to transparent black, whereas NGUI's TweenColor defaults them to white.
	/// </summary>
	public Color from, to;

	protected override void Sample(float f)
	{
		var widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, f);
	}
}
