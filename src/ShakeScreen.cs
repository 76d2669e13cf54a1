using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// 指定したオブジェクトを揺らす
/// </summary>
[RequireComponent(typeof(TweenPosition))]
public class ShakeScreen : MonoBehaviour {

	TweenPosition tween;

	Vector3 init_position;

	public Vector3 shake_position;

	public void Init(){
		if (this.GetComponent<TweenPosition>() == null)
		{
			this.gameObject.AddComponent<TweenPosition>();
		}
		tween = this.GetComponent<TweenPosition>();
		// The shake swings between where the object was at Init and that position plus
		// shake_position.
		init_position = transform.localPosition;
	}

	void Start () {
		Init();
	}

	/// <summary>
	/// 呼び出すと指定した時間・速度で揺らす
	/// </summary>
	/// <returns>The start.</returns>
	/// <param name="time">Time.</param>
	/// <param name="speed">Speed.</param>
	public IEnumerator ShakeStart(float time, float speed){

		// speed is the length of one loop pass. time is how many seconds to keep looping.
		SetShakeTween(speed);
		tween.ResetToBeginning();
		tween.PlayForward();

		float counter = 0;
		while (counter < (time - 0.001f))
		{
			counter += Time.deltaTime;
			yield return null;
		}
		// Switching to Once lets the current pass finish and disable the tween, so the coroutine
		// ends only after the motion has stopped, with the object back where it was at Init.
		tween.style = UITweener.Style.Once;

		while (tween.enabled == true)
		{
			yield return null;
		}
		transform.localPosition = init_position;

	}

	void SetShakeTween(float set_speed){
		tween.from = init_position;
		tween.to = init_position + shake_position;
		tween.duration = set_speed;
		tween.style = UITweener.Style.Loop;
	}
}
