/*
 * Each Change_Rotation call applies the next Euler angles in change_rotation, wrapping after the
 * last.
 */
using UnityEngine;

public class ToggleRotation : MonoBehaviour {

	public int roll_state {get;set;}
	
	public GameObject target_object;
	[SerializeField] Vector3[] change_rotation;

	public void Change_Rotation(){

		// roll_state starts at 0, so the first call applies index 1; with three entries it goes 1,
		// 2, 0.
		if (roll_state == (change_rotation.Length - 1))
		{
			roll_state = 0;
		}
		else
		{
			roll_state += 1;
		}

		if(target_object == null)
		{
			transform.localEulerAngles = change_rotation [roll_state];

		}
		else
		{
			target_object.transform.localEulerAngles = change_rotation [roll_state];
		}
	}
}
