/*
 * Tweens a sprite's color between its starting color and change_color, with its collider enabled
 * only while the tween runs. Init caches obj's components and records the starting color, so it
 * must run before either coroutine.
 */
using UnityEngine;
using System.Collections;

public class UI_Color : MonoBehaviour {
	public GameObject obj;
	public Color change_color;
	Color origin_color;
	public UI2DSprite sprite {get; set;}
	public TweenColor tween {get; set;}
	public Collider2D col2d {get; set;}

	//초기화
	public void Init() {
		sprite = obj.GetComponent<UI2DSprite> ();
		tween = obj.GetComponent<TweenColor> ();
		col2d = obj.GetComponent<Collider2D> ();
		// The color captured here is whatever the sprite shows at Init, so calling Init after a
		// change would record the changed color.
		origin_color = sprite.color;
	}

	//특정 UI의 Color 변경(트윈)
	public IEnumerator ColorChange(float time) {
		col2d.enabled = true;
		tween.from = origin_color;
		tween.to = change_color;
		tween.duration = time;
		// Restarting from the beginning makes each call begin at from, even if a previous tween is
		// still running.
		tween.ResetToBeginning ();
		tween.PlayForward ();
		yield return new WaitForSeconds (time);
		col2d.enabled = false;
		yield break;
	}

	//특정 UI의 Color 원복(트윈)
	public IEnumerator ColorReturn(float time) {
		col2d.enabled = true;
		tween.from = change_color;
		tween.to = origin_color;
		tween.duration = time;
		tween.ResetToBeginning ();
		tween.PlayForward ();
		yield return new WaitForSeconds (time);
		col2d.enabled = false;
		yield break;
	}
}
