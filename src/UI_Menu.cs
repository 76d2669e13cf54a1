/*
 * Labels the menu with the stage's last digit and shows or hides it.
 */
using UnityEngine;

public class UI_Menu : MonoBehaviour {
	public GameObject obj;
	public GameObject close;
	public UISprite st_num_01;

	//초기화
	public void Init() {
		// Stage 12 maps to sprite stage_num_02.
		int stage_01 = GameEngine.stage_num % 10;
		st_num_01.spriteName = "stage_num_0"+stage_01;
	}

	//메뉴 온오프
	public void MenuChange(bool enable) {
		obj.SetActive (enable);
	}
}
