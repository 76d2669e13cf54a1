/*
 * Plays the game's ending as a GameManager subclass. Start prepares the UI and scene, fades in and
 * shows the first ending text. Each BackBtnAction call then moves ed_event forward and starts the
 * next ending coroutine. The last of these moves to location 11 and plays a tweened scene.
 * NextEvent steps through that scene's text frames using op_event and finishes on the result
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Ending : GameManager {

	//---------------------------------------
	// ENDING変数
	//---------------------------------------
	public TweenAlpha[] ed_screen;
	/// <summary>
	/// Stays off until late in Ending_04, so only the replayed scene after the fade-out is shown
	/// tinted.
	/// </summary>
	public UnityStandardAssets.ImageEffects.SepiaTone sepia;



	//--------------------------------------
	// エンディング用シーン変数
	//--------------------------------------
	public TweenRotation op_deco_02;
	/// <summary>
	/// Played one at a time, 0.2 s apart, in Ending_04 before the sepia tint is enabled.
	/// </summary>
	public TweenAlpha[] op_kira;
	public GameObject op_lucky;
	public GameObject op_text_frame;
	public UILabel op_text_label;
	public GameObject result_obj;
	public GameObject result_frame;

	[TextArea(2,2)]
	public string[] op_text;
	/// <summary>
	/// Text-frame step of the replayed scene: 0 before the first NextEvent, then 1 and 2.
	/// </summary>
	int op_event;
	/// <summary>
	/// Back-button step: 0 until the first back press, then 1, 2 and 3 as Ending_02, Ending_03 and
	/// Ending_04 start; at 3 no further step runs.
	/// </summary>
	int ed_event;

	protected override IEnumerator Start () {

		// UIー＞アイテム＞画面
		ui.InitUI ();
		item.InitItem();
		screen.InitScreen();
		up_screen.InitUpscreen();
		bloom_control.Init();

		//タグ
		ui.tool.RePosition ();
		StartCoroutine (RandomPaulMove ());


		screen.blocker.SetActive (true);

		LocationMove ("" + start_location);
		yield return new WaitForSeconds (1.0f);

		InitStage ();

		StartCoroutine (AdsInit ());
		ads_limiter = true;


		yield return StartCoroutine (ui.fade.FadeIn (2.0f));


		TweenAlpha bottom_fade = ui.tool.bottom.obj.GetComponent<TweenAlpha> ();

		// Buttons go through AllBtnLimiter(true) only for the 0.01 s the bottom bar's fade runs,
		// then AllBtnLimiter(false).
		btn.AllBtnLimiter (true);

		ui.tool.bottom.obj.SetActive (true);
		bottom_fade.duration = 0.01f;
		bottom_fade.PlayForward ();
		yield return new WaitForSeconds (0.01f);
		btn.AllBtnLimiter (false);

		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Ending_01", 0);

		// Written only after the 2 s fade-in has completed, because the coroutine has yielded on
		// it.
		PlayerPrefs.SetString ("omake", "on");

	}

	protected override void StageUpdate () {}

	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null) {
		base.Gimmic (obj3d, obj2d);
	}

	public override void TapBtnAction () {
		base.TapBtnAction ();

		// A text whose gimmic tag is "fade" plays the second ending screen's alpha tween;
		// ed_screen[0] is played in Ending_02 instead.
		switch (ui.text.text_gimmic) {
		case "fade":
			ed_screen [1].PlayForward ();
			break;

		default:
			break;
		}
	}

	public override void BackBtnAction () {
		base.BackBtnAction ();

		// The branches are checked in order and each one raises ed_event, so one back press starts
		// at most one ending step.
		if (ed_event == 0) {
			ed_event = 1;
			StartCoroutine (Ending_02 ());
		
		} else if (ed_event == 1) {
			ed_event = 2;
			StartCoroutine (Ending_03 ());

		} else if (ed_event == 2) {
			ed_event = 3;
			StartCoroutine (Ending_04 ());
		}

	}

	public override void LocationEvent (int screen_num) {

		base.LocationEvent (screen_num);
	}

	/// <summary>
	/// エンディング
	/// </summary>
	/// <returns>The event.</returns>
	IEnumerator Ending_02 () {
		
		EventMode (true);
		// The first ending screen's alpha tween runs while the ending music starts, and the text
		// appears 3 s later.
		ed_screen [0].PlayForward ();

		AudioController.PlayMusic ("ending");
		yield return new WaitForSeconds (3.0f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Ending_02", 0);

	}

	IEnumerator Ending_03 () {

		EventMode (true);
		yield return new WaitForSeconds (2.0f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Ending_03", 0);

	}

	IEnumerator Ending_04 () {

		EventMode (true);

		ui.tool.move.obj.SetActive (false);
		AudioController.StopMusic (3.0f);
		// Yielding on the fade-out means LocationMove("11") happens while the screen is fully
		// dark.
		yield return StartCoroutine (ui.fade.FadeOut (3.0f));
		LocationMove ("11");

		yield return new WaitForSeconds (1.0f);

		AudioController.PlayMusic ("opening");
		op_deco_02.PlayForward ();
		op_lucky.GetComponent<TweenPosition> ().PlayForward ();

		// Starts are staggered by 0.2 s. For example, four entries take 0.8 s in the loop,
		// followed by another 0.6 s before the sepia tint is enabled.
		for (int i = 0; i < op_kira.Length; i++) {
			op_kira [i].PlayForward ();
			yield return new WaitForSeconds (0.2f);
		}
		yield return new WaitForSeconds (0.6f);
		sepia.enabled = true;

		yield return StartCoroutine (ui.fade.FadeIn (3.0f));
		yield return new WaitForSeconds (1.0f);
		// Started without yielding, so Ending_04 ends while Ending_05 runs.
		StartCoroutine (Ending_05());
	}

	IEnumerator Ending_05 () {

		// Rotates, swaps the sprite 0.15 s later, and shows the text after another 0.35 s.
		// Ending_06 plays the same rotation in reverse, so the three steps alternate direction.
		op_lucky.GetComponent<TweenRotation> ().PlayForward ();
		yield return new WaitForSeconds (0.15f);

		op_lucky.GetComponent<SpriteController> ().ChangeNum (0);
		yield return new WaitForSeconds (0.35f);

		ui.tool.bottom.obj.SetActive (true);

		op_text_label.text = op_text [0];
		op_text_frame.SetActive (true);
	
	}

	IEnumerator Ending_06 () {

		op_lucky.GetComponent<TweenRotation> ().PlayReverse ();
		yield return new WaitForSeconds (0.15f);

		op_lucky.GetComponent<SpriteController> ().ChangeNum (3);
		yield return new WaitForSeconds (0.35f);

		op_text_label.text = op_text [1];
		op_text_frame.SetActive (true);

	}

	IEnumerator Ending_07 () {

		op_lucky.GetComponent<TweenRotation> ().PlayForward ();
		yield return new WaitForSeconds (0.15f);

		op_lucky.GetComponent<SpriteController> ().ChangeNum (2);
		yield return new WaitForSeconds (0.35f);

		op_text_label.text = op_text [2];
		op_text_frame.SetActive (true);

	}

	IEnumerator GoResult(){
		// The result object is switched on while the screen is dark, and its frame appears only
		// after the 2 s fade-in.
		yield return StartCoroutine(ui.fade.FadeOut(3.0f));
		result_obj.SetActive (true);
		yield return new WaitForSeconds (0.1f);
		yield return StartCoroutine(ui.fade.FadeIn(2.0f));
		result_frame.SetActive (true);
	}

	public void NextEvent() {
		AudioController.Play ("btn_tap");
		// Each case first hides the current text frame, then starts the next coroutine.
		switch (op_event) {
		case 0:
			op_text_frame.SetActive (false);
			StartCoroutine (Ending_06());
			op_event = 1;
			break;
		case 1:
			op_text_frame.SetActive (false);
			StartCoroutine (Ending_07());
			op_event = 2;
			break;
		case 2:
			op_text_frame.SetActive (false);
			StartCoroutine (GoResult());
			break;
		default:
			break;
		}
	}
}
