using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The close-up views. Each view is named after the scene object that opens it.
/// </summary>
public class UpscreenManager : MonoBehaviour
{
	public List<GameObject> objects = new List<GameObject>();	// 拡大画面
	public string now_up {get;set;}		// 表示中の拡大画面

	#region	シーン00
	public GameObject[] sc00_window_open;	// [0]開 [1]閉
	public GameObject[] sc00_trashbox_open;
	#endregion

	#region	シーン01
	public GameObject[] sc01_map;
	#endregion

	#region	シーン03
	public GameObject sc03_box_open;
	public GameObject[] sc03_paul;		// キャスト
	#endregion

	#region	シーン04
	public GameObject[] sc04_window_open;
	#endregion

	#region	シーン06
	public GameObject sc06_string;
	#endregion

	#region	シーン07
	public GameObject[] sc07_safe;
	public GameObject sc07_ticket;
	public GameObject[] sc07_handle_dummy;
	public GameObject[] sc07_handle;
	public GameObject sc07_mark;
	public GameObject[] sc07_locker_open;
	#endregion

	#region	シーン09
	public GameObject[] sc09_box_open;
	#endregion

	#region	シーン11
	public TweenPosition sc11_gondola;
	#endregion

	public void InitUpscreen()
	{
		for (int i = 0; i < objects.Count; i++)
		{
			objects[i].SetActive(false);
		}
		now_up = string.Empty;
	}
}
