using UnityEngine;

public class UI_Tool : MonoBehaviour
{
	[System.Serializable]
	public class Bar
	{
		public GameObject obj;
	}

	[System.Serializable]
	public class MoveBar : Bar
	{
		public GameObject btn_left;
		public GameObject btn_center;
		public GameObject btn_right;
	}

	public Bar top = new Bar();
	public Bar bottom = new Bar();
	public MoveBar move = new MoveBar();
	public Vector3 top_pos;
	public Vector3 bottom_pos;

	// Shows the arrows that GameManager.LocationMove answers on this screen.
	public void ChangeBtnMove(int screen_num)
	{
		bool side = screen_num == 4 || screen_num == 9;
		move.btn_left.SetActive(side);
		move.btn_right.SetActive(screen_num == 2 || screen_num == 8);
		move.btn_center.SetActive(!side);
	}

	// バナーのないシーンの位置へ
	public void RePosition()
	{
		top.obj.transform.localPosition = top_pos;
		bottom.obj.transform.localPosition = bottom_pos;
	}
}
