/*
 * Fades obj in or out with its TweenAlpha, enabling its optional collider only for the fade's
 * duration; Init activates obj first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_Fade : MonoBehaviour {
	public GameObject obj;
	public TweenAlpha tween {get; set;}
	public Collider2D col2d {get; set;}

	//초기화
	public void Init() {
		obj.SetActive (true);
		tween = obj.GetComponent<TweenAlpha> ();
		if(obj.GetComponent<Collider2D>() != null) { //일시적인 비활성화(fade out) 용도로 터치 방지 콜라이더 삽입
			col2d = obj.GetComponent<Collider2D> ();
		}
	}

	//특정 UI의 Fade in(트윈)
	public IEnumerator FadeIn(float time) {
		if (col2d != null) col2d.enabled = true;
		tween.duration = time;
		// Fade-in plays the tween forward and fade-out plays it in reverse, so the alpha range is
		// the from and to already set on the tween.
		tween.PlayForward ();
		yield return new WaitForSeconds (time);
		if (col2d != null) col2d.enabled = false;
		yield break;
	}

	//특정 UI의 Fade out(트윈)
	public IEnumerator FadeOut(float time) {
		if (col2d != null) col2d.enabled = true;
		tween.duration = time;
		tween.PlayReverse ();
		yield return new WaitForSeconds (time);
		if (col2d != null) col2d.enabled = false;
		yield break;
	}
}
