/*
 * Runs the game scene. At start it initializes the item, screen and upper-screen managers, moves
 * to start_location, adjusts scene objects for the current stage, loads hint texts and fades in.
 * Each frame, a click is tested first against 2D colliders and then against 3D colliders, and the
 * hit goes to Gimmic, which switches on the object name to change screens, show texts, open
 * containers or start coroutines. Every screen change goes through LocationMove, which then runs
 * LocationEvent and updates the toolbar. horror_exit and river_ride carry coroutine state over to
 * the back button and to app resume.
 */
using UnityEngine;
using System.Collections;


public class GameManager : GameEngine
{
	/// <summary>
	/// Screen number that Start passes to LocationMove as a string, so it takes the default branch
	/// and is read back with int.Parse.
	/// </summary>
	public int start_location;
	public BloomControl bloom_control;

	public bool intro_flg { get; set; }	// イントロが表示されているかどうかのフラグ
	public bool clear_flg {get;set;}	// ステージをクリアしているかどうかのフラグ
	public string hint_dl {get;set;}	// ヒントテロップを保存
	public string answer_dl {get;set;}	// 正解テロップを保存
	public string hint2_dl {get;set;}	// ヒント２テロップを保存
	public bool talk_flg {get;set;}		// ヒントテロップを一度開いたかどうかのフラグ
	/// <summary>
	/// Set when a screen 6 move ends with the light active; the next BackBtnAction clears it and
	/// starts ExitHorroHouse.
	/// </summary>
	private bool horror_exit;
	/// <summary>
	/// True from StartMoveRiver until EndMoveRiver; if the app resumes while it is true,
	/// OnApplicationPause ends the ride.
	/// </summary>
	private bool river_ride;
	/// <summary>
	/// Set true by WheelEvent.
	/// </summary>
	public bool wheel_exit { get; set; }


#region 初期化処理

	// Use this for initialization
	protected virtual IEnumerator Start () {

		// 各スクリプトの初期化
		ui.InitUI();
		item.InitItem();
		// InitScreen must run before the LocationMove below, because it stores the centre position
		// and sets now_screen to 0, which ScreenMove uses to place the previous screen.
		screen.InitScreen();
		up_screen.InitUpscreen();
		bloom_control.Init();
		StartCoroutine(RandomPaulMove());
		screen.blocker.SetActive(true);
		LocationMove(start_location.ToString());
		yield return new WaitForSeconds(1f);

		InitStage();
		StartCoroutine(AdsInit());

		// DL用テキストテロップ単体
		yield return StartCoroutine( HintTextInit(stage_num) );

		// Music and the 2 s fade start only after all three hint texts have loaded, because the
		// line above waits on HintTextInit.
		AudioController.PlayMusic("bgm_01");

		// フェード
		yield return StartCoroutine(ui.fade.FadeIn(2f));
		// ToolbarFade "in" also unlocks the buttons, makes the screen active and shows the
		// banners, so play starts once it ends.
		yield return StartCoroutine(ToolbarFade("in", 0.5f));
	}

	void Update()
	{
		// A 2D collider under the click takes priority: the 3D ray is cast only when OverlapPoint
		// finds nothing.
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			//  UI系の処理
			Camera cam = ui_camera.GetComponent<Camera>();
			// 2D colliders are tested at the click's world point as seen by ui_camera, while 3D
			// objects use a ray from Camera.main.
			Vector3 wp = cam.ScreenToWorldPoint(Input.mousePosition);
			Collider2D hit2d = Physics2D.OverlapPoint(wp);

			// 背景オブジェクト用
			if (hit2d)
			{
				// In this class Gimmic acts only on its first argument, so a 2D hit reaches only
				// overrides that handle obj2d.
				Gimmic(null, hit2d.transform);
			}
			// 3D系レイ用
			else if (Physics.Raycast(ray, out hit, Mathf.Infinity))
			{
				Gimmic(hit.transform);
			}
		}
		// Runs every frame whether or not there was a click.
		StageUpdate();
	}

	/// <summary>
	/// Per-frame hook for subclasses, called after click handling; empty here.
	/// </summary>
	protected virtual void StageUpdate()
	{

	}

	// Stage初期化
	protected void InitStage()
	{
		// Stage 0 skips every change. Otherwise the checks are cumulative thresholds: each block
		// whose bound is above stage_num runs. For stage_num 3, the blocks for below 4 through
		// below 8 run and hide map entries 3 to 7. A stage_num of 8 or more changes nothing.
		if (stage_num != 0)
		{
			if (stage_num < 1)
			{
				up_screen.sc01_map[0].SetActive(false);
				screen.sc01_shadow[0].SetActive(true);
			}
			if (stage_num < 2)
			{
				up_screen.sc01_map[1].SetActive(false);
				screen.sc02_shadow.SetActive(true);
				up_screen.sc03_box_open.SetActive(false);
			}
			if (stage_num < 3)
			{
				up_screen.sc01_map[2].SetActive(false);
				screen.sc04_shadow.SetActive(true);
			}
			if (stage_num < 4)
			{
				up_screen.sc01_map[3].SetActive(false);
				screen.sc01_shadow[2].SetActive(true);
			}
			if (stage_num < 5)
			{
				up_screen.sc01_map[4].SetActive(false);
				screen.sc05_shadow.SetActive(true);
				screen.sc01_shadow[4].SetActive(true);
				screen.sc06_string.SetActive(true);
				up_screen.sc06_string.SetActive(true);
			}
			if (stage_num < 6)
			{
				up_screen.sc01_map[5].SetActive(false);
				screen.sc01_shadow[1].SetActive(true);
			}
			if (stage_num < 7)
			{
				up_screen.sc01_map[6].SetActive(false);
				screen.sc08_shadow[0].SetActive(true);
				screen.sc07_safe[0].SetActive(false);
				screen.sc07_safe[1].SetActive(true);
				up_screen.sc07_safe[0].SetActive(false);
				up_screen.sc07_safe[1].SetActive(true);
				up_screen.sc07_ticket.SetActive(true);
				up_screen.sc07_handle_dummy[0].SetActive(false);
				up_screen.sc07_handle[0].SetActive(false);
				up_screen.sc07_handle[2].SetActive(true);
				up_screen.sc07_mark.SetActive(false);
			}
			if (stage_num < 8)
			{
				up_screen.sc01_map[7].SetActive(false);
				screen.sc08_shadow[1].SetActive(true);
				screen.sc01_shadow[3].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Calls Init only when an AdManager instance exists, then ends after one frame.
	/// </summary>
	protected IEnumerator AdsInit()
	{
		if(AdManager.Instance != null)
		{
			AdManager.Instance.Init();
		}
		yield return null;
	}

	/// <summary>
	/// Loads three texts in turn. Each Init is waited on before GetData reads its result, and the
	/// three values are stored in the properties and then passed together to SetHintText.
	/// </summary>
	protected IEnumerator HintTextInit(int num)
	{
		yield return ui.text_dl.Init(num, new string[]{"hint01"});
		hint_dl = ui.text_dl.GetData("hint");
		yield return ui.text_dl.Init(num, new string[]{"answer"});
		answer_dl = ui.text_dl.GetData("answer");
		yield return ui.text_dl.Init(num, new string[]{"hint02"});
		hint2_dl = ui.text_dl.GetData("hint");
		ui.hint.SetHintText(hint_dl, answer_dl, hint2_dl);
	}

#endregion

	/// <summary>
	/// Any upscreen object with the clicked name opens its upscreen view, and the name is then also
	/// checked in the switch below, so one click can do both. Screen moves use LocationMove with a
	/// fixed screen number. Other cases show a numbered Common text, open or close a container, or
	/// start a coroutine. Names with no case do nothing.
	/// </summary>
	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		string obj3d_name = string.Empty;
		if (obj3d != null)
		{
			obj3d_name = obj3d.name;
			// The loop does not stop at the first match, so objects that share a name each open
			// the view once.
			for (int i = 0; i < up_screen.objects.Count; i++)
			{
				if (up_screen.objects[i].transform.name == obj3d_name)
				{
					AudioController.Play("upscreen");
					UpscreenShow(obj3d_name, "upscreen");
				}
			}
			switch (obj3d_name)
			{
				// シーン01
				case "Sc01_Gate_01":	//入口
					AudioController.Play("step");
                    LocationMove ("2");
					break;
				case "Sc01_Gate_02": 	//公園
					AudioController.Play("step");
                    LocationMove ("8");
					break;
				case "Sc01_Gate_03":
					AudioController.Play("step");
                    LocationMove ("5");
					break;
				
				// シーン02
				case "Sc02_Theater":
					AudioController.Play("step");
                    LocationMove ("3");
					break;
				
				// シーン05
				case "Sc05_Horror":
					AudioController.Play("step");
                    LocationMove ("6");
					break;
				case "Sc05_Coaster":
					AudioController.Play("step");
                    LocationMove ("7");
					break;
				
				// シーン08
				case "Sc08_Side":
					AudioController.Play("step");
                    LocationMove ("9");
					break;
				case "Sc08_Wheel":
					AudioController.Play("step");
                    LocationMove ("11");
					break;
					
				// キャスト影
				case "Sc02_Shadow_01":
					UpscreenShow ("TextUp", "upscreen");
					TextShow("Common", 8);
					break;
				case "Sc04_Shadow_01":
					UpscreenShow ("TextUp", "upscreen");
					TextShow("Common", 10);
					break;
				case "Sc05_Shadow_01":
					UpscreenShow ("TextUp", "upscreen");
					TextShow("Common", 8);
					break;
				
				// Tapping an open object closes it with no check; tapping a closed one goes
				// through a Limit method, which opens it only when the stage allows.
				case "Sc00_Window_Open":
					Sc00_OpenWindow(false);
					break;
				case "Sc00_Window_Close":
					Sc00_LimitGate();
					break;
				case "Sc00_Gate_Sign":
					TextShow("Common", 38);
					break;
				case "Sc00_Trash_Open":
					Sc00_OpenTrashBox(false);
					break;
				case "Sc00_Trash_Close":
					Sc00_LimitTrashBox();
					break;
				case "Sc00_Stamp":
					TextClose();
					break;
				case "Sc03_Up_SeatBottom_01":
					// On stage 3 these seat bottoms show no text.
					if(stage_num != 3)TextShow("Common", 26);
					break;
				case "Sc03_Up_SeatBottom_02":
					if(stage_num != 3)TextShow("Common", 26);
					break;
				case "Sc03_Up_SeatBottom_03":
					if(stage_num != 3)TextShow("Common", 26);
					break;
					
				case "Sc04_Window_Open":
					Sc04_OpenWindow(false);
					break;
				case "Sc04_Window_Close":
					Sc04_LimitWindow();
					break;
				case "Sc04_Use_Tray":
					TextShow("Common", 28);
					break;
				case "Sc04_WagonWall":
					TextShow("Common", 44);
					break;

				// Each button starts a screen 6 move in direction 0, 1 or 2.
				case "Sc06_BtnLeft":
					StartCoroutine(MoveHorroHouse(0));
					break;
				case "Sc06_BtnCenter":
					StartCoroutine(MoveHorroHouse(1));
					break;
				case "Sc06_BtnRight":
					StartCoroutine(MoveHorroHouse(2));
					break;
				case "Sc06_Exit_01":
					AudioController.Play("open_door_02");
					StartCoroutine(OpenExitDoor());
					break;
				case "Sc06_String":
					TextShow("Common", 30);
					break;
				case "Sc06_Bag":
					Sc06_LimitBag();
					break;

				case "Sc07_Locker_Open":
					Sc07_OpenLocker(false);
					break;
				case "Sc07_Locker_Close":
					Sc07_LimitLocker();
					break;
				case "Sc07_Ticket":
					TextShow("Common", 32);
					break;
				case "Sc07_Use_Tray":
					TextShow("Common", 28);
					break;
				case "Sc07_Handle_No":
					TextShow("Common", 36);
					break;

				case "Sc08_Shadow_01":
					UpscreenShow ("TextUp", "upscreen");
					TextShow("Common", 8);
					break;
				case "Sc08_Shadow_02":
					UpscreenShow ("TextUp", "upscreen");
					TextShow("Common", 8);
					break;
				case "Sc08_Game_01":
					TextShow("Common", 40);
					break;
				case "Sc08_Game_02":
					TextShow("Common", 42);
					break;
				case "Sc09_Box_Open":
					Sc09_OpenBox(false);
					break;
				// Unlike the other containers, this box opens with no stage check.
				case "Sc09_Box_Close":
					TextClose();
					Sc09_OpenBox(true);
					break;
				case "Sc09_Chain_Lock":
					TextShow("Common", 0);
					break;
				case "Sc09_Boat":
					Sc09_LimitBoat();
					break;

				default:
					break;
			}
		}
	}

	/// <summary>
	/// Clears text_gimmic only once the text has completed; before that the tap does nothing here.
	/// </summary>
	public virtual void TapBtnAction()
	{
		if(ui.text.text_completed)
		{
			ui.text.text_gimmic = string.Empty;
		}
	}
	/// <summary>
	/// Closes the text or the whole upscreen through CommonText, then closes, without sound, any
	/// container whose open object is active. If horror_exit is set, it is consumed here and the
	/// exit from screen 6 starts.
	/// </summary>
	public virtual void BackBtnAction()
	{
		CommonText(up_screen.now_up);
		if (up_screen.sc00_window_open[0].activeSelf) Sc00_OpenWindow(false, false);
		if (up_screen.sc00_trashbox_open[0].activeSelf) Sc00_OpenTrashBox(false, false);
		if (up_screen.sc04_window_open[0].activeSelf) Sc04_OpenWindow(false, false);
		if (up_screen.sc07_locker_open[0].activeSelf) Sc07_OpenLocker(false, false);
		if (up_screen.sc09_box_open[0].activeSelf) Sc09_OpenBox(false, false);
		if (horror_exit)
		{
			horror_exit = false;
			StartCoroutine(ExitHorroHouse());
		}
	}

#region ロケーション関係

	/// <summary>
	/// Entering screen 6 pauses the music and entering screen 5 resumes it; other screens leave the
	/// music alone. It runs at the end of every LocationMove.
	/// </summary>
	public virtual void LocationEvent(int screen_num)
	{
		switch (screen_num)
		{
			case 5:
				AudioController.UnpauseMusic();
				break;
			case 6:
				AudioController.PauseMusic();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// "left", "right" and "center" are relative moves looked up from the current screen. Any other
	/// string must be a screen number, and int.Parse throws for anything else. For example,
	/// "center" from 11 goes to 8, and "left" from 9 goes to 8. A relative move from a screen with
	/// no entry changes nothing, but LocationEvent and the toolbar update still run for the current
	/// screen.
	/// </summary>
	public void LocationMove(string move)
	{
		int	prev_num = screen.now_screen;
		switch (move)
		{
			case "left":
				switch (prev_num)
				{
					case 4:
						screen.ScreenMove(2);
						break;
					case 9:
						screen.ScreenMove(8);
						break;
				}
				break;
			case "right":
				switch (prev_num)
				{
					case 2:
						screen.ScreenMove(4);
						break;
					case 8:
						screen.ScreenMove(9);
						break;
				}
				break;
			case "center":
				switch (prev_num)
				{
					case 0:
						screen.ScreenMove(1);
						break;
					case 1:
						screen.ScreenMove(0);
						break;
					case 2:
						screen.ScreenMove(1);
						break;
					case 3:
						screen.ScreenMove(2);
						break;
					case 5:
						screen.ScreenMove(1);
						break;
					case 6:
						screen.ScreenMove(5);
						break;
					case 7:
						screen.ScreenMove(5);
						break;
					case 8:
						screen.ScreenMove(1);
						break;
					case 10:
						screen.ScreenMove(9);
						break;
					case 11:
						screen.ScreenMove(8);
						break;
				}
				break;
			default:
				int num = int.Parse(move);
				screen.ScreenMove(num);
				break;
		}

		// The event and toolbar use the screen actually shown after the move.
		LocationEvent(screen.now_screen);
		ui.tool.ChangeBtnMove(screen.now_screen);
	}

	/// <summary>
	/// Acts only when AdUtility.IsAd is true. Going to the background pauses all audio. Coming back
	/// on any stage but 0 shows an interstitial, resumes audio, and ends a river ride in progress
	/// so the player returns to screen 9.
	/// </summary>
	void OnApplicationPause(bool Pause)
	{
		if(AdUtility.IsAd)
		{
			if(Pause == false)
			{
				if(stage_num != 0)
				{
					AdInterstitial.Instance.InterstitialShow();
					if(AudioController.Instance != null) AudioController.UnpauseAll();
					if (river_ride) StartCoroutine(EndMoveRiver());
				}
			}
			else
			{
				if(AudioController.Instance != null) AudioController.PauseAll();
			}
		}
	}
	
	
#endregion

#region ステージ関係

	/* ステージクリア */
	public IEnumerator StageClear()
	{
		// Hides the upscreen, screens, bottom toolbar and banners, then fades the toolbars in
		// reverse over 1 s while the music stops. After that wait it plays the clear sound, starts
		// clear.ServerSend without waiting for it, saves the stage, clears ads_limiter and waits
		// on the clear display.
		var	top_fade = ui.tool.top.obj.GetComponent<TweenAlpha>();
		var	bottom_fade = ui.tool.bottom.obj.GetComponent<TweenAlpha>();

		UpscreenClose();
		ScreenActive(false);
		ui.tool.bottom.obj.SetActive(false);
		// The top banner is skipped when the stored use_terminal preference is "ios_tablet";
		// ToolbarFade makes the same check.
		if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
		{
			AdManager.Instance.BannerHide(new string[]{"上段バナー"});
		}
		AdManager.Instance.BannerHide(new string[]{"下段バナー"});
		AdManager.Instance.BannerHide(new string[]{"下段バナーUP"});

		top_fade.duration = 1f;
		bottom_fade.duration = 1f;

		top_fade.PlayReverse();
		bottom_fade.PlayReverse();
		AudioController.StopMusic();
		yield return new WaitForSeconds(1f);
		AudioController.Play ("stage_clear");
		StartCoroutine(clear.ServerSend());
		clear.StageSave();
		ads_limiter = false;
		yield return StartCoroutine(ui.clear.ClearShow(-1f));
        
	}

	/* ゲート制限関係 */
	private void Sc00_LimitGate()
	{
		// Stages 1 to 7 get the lock sound and text 0; stage 0 and stages from 8 up open the
		// window. The other Limit methods follow the same pattern with their own bounds: trash box
		// from stage 2, Sc04 window and locker from 3, bag from 6, boat from 7.
		if (stage_num == 0 || stage_num > 7)
		{
			TextClose();
			Sc00_OpenWindow(true);
		}
		else
		{
			AudioController.Play("lock");
			TextShow("Common", 0);
		}
	}
	private void Sc00_LimitTrashBox()
	{
		if (stage_num == 0 || stage_num > 1)
		{
			TextClose();
			Sc00_OpenTrashBox(true);
		}
		else
		{
			AudioController.Play("lock");
			TextShow("Common", 0);
		}
	}
	private void Sc04_LimitWindow()
	{
		if (stage_num == 0 || stage_num > 2)
		{
			TextClose();
			Sc04_OpenWindow(true);
		}
		else
		{
			// Shows text 0 with no lock sound, unlike the gate and trash box; the locker below
			// does the same.
			TextShow("Common", 0);
		}
	}
	private void Sc06_LimitBag()
	{
		// The bag never locks; the stage only decides which bag upscreen opens.
		if (stage_num == 0 || stage_num > 5)
		{
			UpscreenShow ("Sc06_Bag_Open", "upscreen");
		}
		else
		{
			UpscreenShow ("Sc06_Bag_Close", "upscreen");
		}
	}
	private void Sc07_LimitLocker()
	{
		if (stage_num == 0 || stage_num > 2)
		{
			TextClose();
			Sc07_OpenLocker(true);
		}
		else
		{
			TextShow("Common", 0);
		}
	}
	private void Sc09_LimitBoat()
	{
		// On allowed stages the ride starts; otherwise text 34 is shown over the text upscreen.
		if (stage_num == 0 || stage_num > 6)
		{
			StartCoroutine(StartMoveRiver());
		}
		else
		{
			UpscreenShow ("TextUp", "upscreen");
			TextShow("Common", 34);
		}
	}

	/* ミニゲーム成功・失敗 */

	/* ミニゲーム開始時に不具合が発生するため、一部の機能を停止させる */
	public void StartMiniGame()
	{
		// Both toolbars stay hidden for the whole mini game; each result method below turns them
		// back on before it closes the upscreen and shows its Common text.
		ui.tool.top.obj.SetActive(false);
		ui.tool.bottom.obj.SetActive(false);
	}

	/* ミニゲーム1 失敗 */
	public void MiniGame01Faild()
	{
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow ("TextShow", "upscreen");
		TextShow("Common", 12);
	}

	/* ミニゲーム1 成功 */
	protected virtual void MiniGame01Clear()
	{
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow ("TextShow", "upscreen");
		TextShow("Common", 14);
	}

	/* ミニゲーム2 失敗 */
	public virtual void MiniGame02Faild()
	{
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow ("TextShow", "upscreen");
		TextShow("Common", 16);
	}

	/* ミニゲーム2 成功 */
	protected virtual void MiniGame02Clear()
	{
		ui.tool.top.obj.SetActive(true);
		ui.tool.bottom.obj.SetActive(true);
		UpscreenClose();
		UpscreenShow ("TextShow", "upscreen");
		TextShow("Common", 18);
	}

	/* 窓 開閉　号令 */
	public void Sc00_OpenWindow(bool open, bool sound = true)
	{
		// Index 0 is the open object and index 1 the closed one, and they are always set opposite.
		// BackBtnAction passes sound false to close without playing the sound.
		if(sound)
		{
			AudioController.Play("open_slide");
		}
		up_screen.sc00_window_open[0].SetActive(open);
		up_screen.sc00_window_open[1].SetActive(!open);
	}
	public void Sc00_OpenTrashBox(bool open, bool sound = true)
	{
		if(sound)
		{
			AudioController.Play("open_box_02");
		}
		up_screen.sc00_trashbox_open[0].SetActive(open);
		up_screen.sc00_trashbox_open[1].SetActive(!open);
	}
	public void Sc04_OpenWindow(bool open, bool sound = true)
	{
		if(sound)
		{
			AudioController.Play("open_slide");
		}
		up_screen.sc04_window_open[0].SetActive(open);
		up_screen.sc04_window_open[1].SetActive(!open);
	}
	public void Sc07_OpenLocker(bool open, bool sound = true)
	{
		if(sound)
		{
			AudioController.Play("open_locker");
		}
		up_screen.sc07_locker_open[0].SetActive(open);
		up_screen.sc07_locker_open[1].SetActive(!open);
	}
	public void Sc09_OpenBox(bool open, bool sound = true)
	{
		if(sound)
		{
			AudioController.Play("open_box_01");
		}
		up_screen.sc09_box_open[0].SetActive(open);
		up_screen.sc09_box_open[1].SetActive(!open);
	}

	// 10にオブジェクト移動したところから
	public void Sc10_Return()
	{
		// Ends the river ride from screen 10; the same coroutine also runs on app resume while
		// river_ride is true.
		StartCoroutine(EndMoveRiver());
	}

	/* 各パーツのフェード */
	protected IEnumerator ToolbarFade(string mode, float fade_time = 0.5f)
	{
		var	top_fade = ui.tool.top.obj.GetComponent<TweenAlpha>();
		var	bottom_fade = ui.tool.bottom.obj.GetComponent<TweenAlpha>();

		// Buttons are locked for the length of the fade. "in" activates the toolbars before
		// playing them forward; "out" plays them in reverse and deactivates them after the wait.
		// Any other mode skips the fade but still unlocks the buttons and activates the screen.
		// Banners follow the mode unless ads_limiter is set.
		btn.AllBtnLimiter(true);
		if (mode == "in")
		{
			top_fade.gameObject.SetActive(true);
			bottom_fade.gameObject.SetActive(true);

			top_fade.duration = fade_time;
			bottom_fade.duration = fade_time;

			top_fade.PlayForward();
			bottom_fade.PlayForward();
			yield return new WaitForSeconds(fade_time);
		}
		else if (mode == "out")
		{
			top_fade.duration = fade_time;
			bottom_fade.duration = fade_time;

			top_fade.PlayReverse();
			bottom_fade.PlayReverse();
			yield return new WaitForSeconds(fade_time);
			top_fade.gameObject.SetActive(false);
			bottom_fade.gameObject.SetActive(false);
		}
		btn.AllBtnLimiter(false);
		ScreenActive(true);
		if(! ads_limiter)
		{
			if (mode == "in")
			{
				if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
				{
					AdManager.Instance.BannerShow(new string[]{"上段バナー"});
				}
				AdManager.Instance.BannerShow(new string[]{"下段バナー"});
			}
			else if (mode == "out")
			{
					if (PlayerPrefs.GetString("use_terminal", string.Empty) != "ios_tablet")
					{
						AdManager.Instance.BannerHide(new string[]{"上段バナー"});
					}
					AdManager.Instance.BannerHide(new string[]{"下段バナー"});
			}
		}
	}

	/* キャストの動き */
	protected IEnumerator RandomPaulMove()
	{
		// sc03_paul needs at least 17 entries. Pairs i and i+8 (0 to 15) start together after a
		// random delay of 0 to 0.5 s each, then 16.
		for (int i = 0; i < 8; i++)
		{
			float random = Random.Range(0f, 0.5f);
			// Eight random waits of up to 0.5 s each put the last pair up to 4 s after the start,
			// and entry 16 starts 0.3 s after that.
			yield return new WaitForSeconds(random);
			up_screen.sc03_paul[i].GetComponent<TweenPosition>().PlayForward();
			up_screen.sc03_paul[i + 8].GetComponent<TweenPosition>().PlayForward();
		}
		yield return new WaitForSeconds(0.3f);
		up_screen.sc03_paul[16].GetComponent<TweenPosition>().PlayForward();
	}


	/* 移動ボタン(6) */
	IEnumerator MoveHorroHouse(int num)
	{
		// Hides the centre move button and all screen 6 buttons and turns EventMode on while the
		// fade covers the Move call. If the light is active afterwards, the ghost text shows with
		// the bottom toolbar and horror_exit is set, with EventMode left on. Otherwise EventMode
		// turns off, the buttons return unless move_cnt has reached 6, and two exact move_num
		// sequences each show their own text.
		AudioController.Play ("step");
		ui.tool.move.btn_center.SetActive(false);
		EventMode(true);
		for (int i = 0; i < screen.sc06_btnmove.Length; i++)
		{
			screen.sc06_btnmove[i].SetActive(false);
		}
		yield return StartCoroutine (ui.fade.FadeOut (0.5f));
		screen.sc06_horrorMove.Move(num);
		yield return StartCoroutine (ui.fade.FadeIn (0.5f));
		if (screen.sc06_horrorMove.sc06_horror_light.gameObject.activeSelf)
		{
			yield return new WaitForSeconds (1f);
			AudioController.Play ("ghost");
			ui.tool.bottom.obj.SetActive (true);
			UpscreenShow ("TextUp", "soundoff");
			TextShow ("Common", 20);
			horror_exit = true;
		}
		else
		{
			EventMode (false);
			if (screen.sc06_horrorMove.move_cnt != 6)
			{
				for (int i = 0; i < screen.sc06_btnmove.Length; i++)
				{
					screen.sc06_btnmove [i].SetActive (true);
				}
			}
			if (screen.sc06_horrorMove.move_num == "012210")
			{
				UpscreenShow ("TextUp", "upscreen");
				TextShow ("Common", 46);
			}
			else if (screen.sc06_horrorMove.move_num == "011122")
			{
				UpscreenShow ("TextUp", "upscreen");
				TextShow ("Common", 48);
			}
		}
	}

	/* ２番(おばけやしき)から抜け出す演出 */
	IEnumerator ExitHorroHouse()
	{
		// Resets the screen 6 state behind a 1 s fade and moves to screen 5, which through
		// LocationEvent resumes the music paused when screen 6 was entered. The move buttons are
		// turned back on so the next entry starts fresh.
		EventMode(true);
		yield return StartCoroutine (ui.fade.FadeOut (1f));
		screen.sc06_horrorMove.Reset ();
		LocationMove ("5");
		yield return StartCoroutine (ui.fade.FadeIn (1f));
		EventMode(false);
		for (int i = 0; i < screen.sc06_btnmove.Length; i++)
		{
			screen.sc06_btnmove [i].SetActive (true);
		}
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Common", 50);
	}

	/* 2番(おばけやしき)の出口を開く */
	IEnumerator OpenExitDoor()
	{
		// Plays both exit tweens, then after 1 s runs the same exit as the back button. EventMode
		// stays on until ExitHorroHouse turns it off.
		EventMode(true);
		screen.sc06_horrorMove.sc06_horror_exit [0].PlayForward ();
		screen.sc06_horrorMove.sc06_horror_exit [1].PlayForward ();
		yield return new WaitForSeconds (1f);
		StartCoroutine (ExitHorroHouse ());
	}

	/* 眠気りバー関係 */
	IEnumerator StartMoveRiver()
	{
		AudioController.Play ("bell");
		// Set before the first wait, so a resume during the fade still ends the ride. The screen
		// 10 tween starts behind the fade, and EventMode is left on for the ride.
		river_ride = true;
		EventMode(true);
		yield return StartCoroutine (ui.fade.FadeOut(1f));
		screen.sc10_move [0].PlayForward ();
		LocationMove("10");
		yield return StartCoroutine (ui.fade.FadeIn (0.5f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
	}
	IEnumerator EndMoveRiver()
	{
		// Cleared first so a resume while this coroutine runs does not start it again. The tween
		// is disabled and reset to its start so the next ride replays from the beginning; the
		// player then returns to screen 9 with text 24.
		river_ride = false;
		EventMode(true);
		yield return StartCoroutine (ui.fade.FadeOut(1f));
		screen.sc10_move [0].enabled = false;
		screen.sc10_move [0].ResetToBeginning ();
		LocationMove("9");
		yield return StartCoroutine (ui.fade.FadeIn (0.5f));
		EventMode(false);
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Common", 24);
	}

	/* 観覧車ゴンドラ関係 */
	protected IEnumerator WheelEvent()
	{
		// Sets wheel_exit and restarts the gondola tween from its start by disabling, resetting
		// and playing it. After a fixed 12 s it closes the upscreen behind a 1 s fade and turns
		// EventMode off.
		EventMode(true);
		ScreenActive(true);
		ui.tool.bottom.obj.SetActive(true);
		wheel_exit = true;
		up_screen.sc11_gondola.enabled = false;
		up_screen.sc11_gondola.ResetToBeginning();
		up_screen.sc11_gondola.PlayForward();
		yield return new WaitForSeconds(12f);
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeOut(1f));
		UpscreenClose();
		yield return StartCoroutine(ui.fade.FadeIn(1f));
		EventMode(false);
	}

#endregion

	/*	全てテキストを閉じる、それ以外は個々で実装 */
	public void CommonText(string obj_name)
	{
		// "TextUp" closes the whole upscreen; any other name closes only the text.
		switch (obj_name)
		{
			case "TextUp":
				UpscreenClose();
				break;
			default:
				TextClose();
				break;
		}
	}

}
