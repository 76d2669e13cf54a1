/*
 * Shows the stage number's last digit; stage 23 gives sprite stage_num_03.
 */
using UnityEngine;

public class UI_Joint : MonoBehaviour {
	public GameObject obj;	
	public UISprite st_num_01;

	//초기화
	public void Init() {
		int stage_01 = GameEngine.stage_num % 10;
		st_num_01.spriteName = "stage_num_0"+stage_01;
	}
}
