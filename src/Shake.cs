/*
 * Counts shakes from device acceleration and invokes shake_event once when shake_max is reached;
 * it stops checking after that.
 */
using UnityEngine;
using UnityEngine.Events;

public class Shake : MonoBehaviour {
	public float sensitivity;
	public int shake_max;

	float katamuki_x;
	float katamuki_y;
	/// <summary>
	/// 検出用
	/// </summary>
	int shake_cnt;
	bool shake_check;
	bool shake_clear;

	[SerializeField] UnityEvent shake_event;

	void Update() {
		if (!shake_clear)
		{
			katamuki_x = Input.acceleration.x;
			katamuki_y = Input.acceleration.x;

			// A shake is counted only on a swing below -sensitivity that follows a swing above
			// +sensitivity.
			if (sensitivity < katamuki_x)
			{
				shake_check = true;
			}
			else if (sensitivity * -1.0f > katamuki_x && shake_check)
			{
				shake_cnt++;
				shake_check = false;
			}
			if (shake_cnt >= shake_max)
			{
				shake_clear = true;
				shake_event.Invoke();
			}

		}
	}
}
