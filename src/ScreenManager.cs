/*
 * Holds the screen objects and the per-scene references used by the game manager, and switches
 * screens by moving them. InitScreen stores screen 0's position as the centre and must run before
 * any move.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenManager : MonoBehaviour
{
	public List<GameObject> screen_set;	// スクリーンセットを参照
	private Vector3 center_pos {get;set;}	// スクリーン初期ポジションを保存
	public List<string> screen_name;
	public int now_screen {get;set;}		// 現在のスクリーン
	public int prev_screen {get;set;}		// 一つ前のスクリーン

	#region	シーン01
	public GameObject blocker;
	public GameObject[] sc01_shadow;		// 公園爆破、観覧車作動に使用
	#endregion

	#region シーン02
	public GameObject sc02_shadow;
	#endregion

	#region	シーン4
	public GameObject sc04_shadow;
	#endregion

	#region	シーン5
	public GameObject sc05_shadow;
	#endregion

	#region	シーン6
	public HorrorHouse sc06_horrorMove;
	public GameObject[] sc06_btnmove;
	public GameObject sc06_string;
	#endregion

	#region	シーン7
	public GameObject[] sc07_safe;
	#endregion

	#region	シーン8
	public GameObject[] sc08_shadow;
	#endregion

	#region	シーン10
	public TweenPosition[] sc10_move;
	#endregion

	#region	シーン11
	public TweenAlpha[] sc11_wheel_01;
	public TweenAlpha[] sc11_wheel_02;
	public TweenAlpha[] sc11_neon_01;
	public TweenAlpha[] sc11_neon_02;
	#endregion

	public void InitScreen()
	{
		center_pos = screen_set[0].transform.localPosition;
		now_screen = 0;
	}

	public void ScreenMove(int screen_num)
	{
		// The new screen takes the centre, and the old one takes the spot the new one had. For a
		// move from 0 to 3, screen 0 goes to screen 3's old position and 3 goes to the centre.
		// Moving to the current screen leaves everything in place.
		prev_screen = now_screen;
		now_screen = screen_num;
		Vector3 out_side = screen_set[now_screen].transform.localPosition;
		screen_set[prev_screen].transform.localPosition = out_side;
		screen_set[now_screen].transform.localPosition = center_pos;
	}
}
