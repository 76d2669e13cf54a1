/*
 * Each test loads a scene through Stage, Scenes.Stage, Scenes.MiniGame or Scenes.Ending, drives it
 * with text commands passed to Run (wait, tap, call, drag, pinch, tilt, pause, resume), and checks
 * both the text Run returns and the state of the scene's objects. The checked lines are what the
 * audio and server classes print: AudioController calls show up as lines such as "sound: step" or
 * "music paused", and GameServer keeps each POST as its path and form in server.posts. Saved
 * progress is read back through PlayerPrefs, which is kept in a file beside the program. Several
 * tests check the same scene again after further commands, so their steps build on each other in
 * order.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the project, in the order of the job list.
public class JobTests : SceneTest
{
	[Fact]
	public void Start_FadesInPlaysMusicShowsBarsHintsAndMovesEveryCast()
	{
		var gm = Scenes.Stage(3);
		var output = Run("wait 5");
		Assert.Contains("music: bgm_01", output);
		Assert.Contains("banner shown: 上段バナー", output);
		Assert.Contains("banner shown: 下段バナー", output);
		Assert.Equal(0f, Get<UIWidget>("Fade").color.a);
		Assert.Equal(1f, Get<UIWidget>("TopBar").color.a);
		// The expected hint is the text of server/3/hint01.txt, trimmed and without its first five
		// characters, so the label has to come from the file that GameServer serves for stage 3.
		Assert.Equal(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "server", "3", "hint01.txt")).Trim().Substring(5), gm.ui.hint.hint.text);
		Assert.Equal(0, gm.screen.now_screen);
		// Every sc03_paul cast must have its TweenPosition playing, and a tween stays disabled
		// until PlayForward or PlayReverse.
		Assert.All(gm.up_screen.sc03_paul, p => Assert.True(p.GetComponent<TweenPosition>().enabled));
	}

	[Fact]
	public void StageLocks_HideTheMapsAndShowTheShadowsOfLaterStages()
	{
		// With stage 3 loaded, map index 2 is shown and index 3 is hidden, while the shadow of
		// screen 4 is already hidden and that of screen 5 is still shown.
		var gm = Stage(3);
		Assert.True(gm.up_screen.sc01_map[2].activeSelf);
		Assert.False(gm.up_screen.sc01_map[3].activeSelf);
		Assert.False(gm.screen.sc04_shadow.activeSelf);
		Assert.True(gm.screen.sc05_shadow.activeSelf);
		Assert.True(gm.screen.sc07_safe[1].activeSelf);
		Assert.True(gm.up_screen.sc07_ticket.activeSelf);
	}

	[Fact]
	public void Walking_GatesAndArrowsMoveTheScreen()
	{
		var gm = Stage(3);
		Run("call GameManager LocationMove center");
		Assert.Contains("sound: step", Run("tap Sc01_Gate_01"));
		Assert.Equal(2, gm.screen.now_screen);
		// The screen that has become current sits at x = 0, so a move brings that screen to the
		// origin.
		Assert.Equal(0f, gm.screen.screen_set[2].transform.position.x);
		Run("call GameManager LocationMove right");
		// Right from screen 2 leads to screen 4, where only the left arrow is left active.
		Assert.Equal(4, gm.screen.now_screen);
		Assert.True(Active("BtnLeft"));
		Assert.False(Active("BtnCenter"));
		Assert.False(Active("BtnRight"));
	}

	[Fact]
	public void CloseUps_OpenOnTapAndCloseWithBackOrUpscreenClose()
	{
		var gm = Stage(1);
		// The two-second wait lets the shadow's text appear before it is read.
		Run("call GameManager LocationMove 2", "tap Sc02_Shadow_01", "wait 2");
		Assert.True(Active("TextUp"));
		Assert.StartsWith("A shadow", Text(gm));
		Run("call GameManager BackBtnAction");
		Assert.False(Active("TextUp"));
		Assert.Null(Text(gm));

		Run("call GameManager LocationMove 0", "tap Sc00_Window");
		Assert.Equal("Sc00_Window", gm.up_screen.now_up);
		Run("call GameManager UpscreenClose");
		Assert.False(Active("Sc00_Window"));
		Assert.Equal(string.Empty, gm.up_screen.now_up);
	}

	[Fact]
	public void LidsAndLocks_OpenByStageOrShowTheLockedText()
	{
		var gm = Stage(3);
		// At stage 3 the window lid is still locked, so the tap plays the lock sound and shows the
		// locked text instead of opening the lid.
		var output = Run("tap Sc00_Window", "tap Sc00_Window_Close", "wait 1");
		Assert.Contains("sound: lock", output);
		Assert.Equal("It is locked.", Text(gm));
		Assert.False(Active("Sc00_Window_Open"));
		Run("call GameManager UpscreenClose", "tap Sc00_Trash", "tap Sc00_Trash_Close");
		Assert.True(Active("Sc00_Trash_Open"));
		Assert.False(Active("Sc00_Trash_Close"));
		Assert.Contains("sound: open_box_02", Run("tap Sc00_Trash_Open"));
		Assert.True(Active("Sc00_Trash_Close"));
		Run("call GameManager BackBtnAction", "tap Sc00_Trash_Close", "call GameManager BackBtnAction");
		Assert.False(Active("Sc00_Trash_Open"));
	}

	[Fact]
	public void Texts_ShowTheirLineAndTheTapButtonClearsAFinishedGimmick()
	{
		var gm = Stage(3);
		Run("tap Sc00_Gate_Sign", "wait 2");
		Assert.Equal("The sign says: park closed.", Text(gm));
		// After the first TapBtnAction the gimmick name is still fade, and only a tap after the
		// three-second wait clears it to empty.
		Run("call GameManager TextShow Ending_02 0", "call GameManager TapBtnAction");
		Assert.Equal("fade", gm.ui.text.text_gimmic);
		Run("wait 3", "call GameManager TapBtnAction");
		Assert.Equal(string.Empty, gm.ui.text.text_gimmic);
	}

	[Fact]
	public void HorrorHouse_DeskRouteOpensTheExitAndAWrongRouteBringsTheGhost()
	{
		var gm = Stage(6);
		Assert.Contains("music paused", Run("call GameManager LocationMove 6"));
		// This order of the six room buttons, with 1.1 s between taps, is the route that reaches
		// the desk, while the second half of the test presses left six times to take a wrong
		// route.
		foreach (var b in new[] { "Left", "Center", "Right", "Right", "Center", "Left" }) Run("tap Sc06_Btn" + b, "wait 1.1");
		Run("wait 1");
		Assert.True(Active("Sc06_Desk"));
		Assert.StartsWith("A reception desk", Text(gm));
		Assert.False(Active("Sc06_BtnLeft"));
		var output = Run("tap Sc06_Exit_01", "wait 4");
		Assert.Contains("music resumed", output);
		Assert.Equal(5, gm.screen.now_screen);
		Assert.StartsWith("You made it out", Text(gm));

		Run("call GameManager LocationMove 6");
		for (int i = 0; i < 6; i++) Run("tap Sc06_BtnLeft", "wait 1.1");
		// By the end of the extra 1.5 s wait, the wrong route has brought the ghost sound and the
		// light.
		output = Run("wait 1.5");
		Assert.Contains("sound: ghost", output);
		Assert.True(Active("Sc06_Light"));
		Run("call GameManager BackBtnAction", "wait 3");
		Assert.Equal(5, gm.screen.now_screen);
		Assert.False(Active("Sc06_Light"));
	}

	[Fact]
	public void RiverRide_GoesToScreen10AndComesBackWithItsText()
	{
		var gm = Stage(7);
		// The ride takes the view to screen 10 within 2 s and back to screen 9 by 8 s, and it ends
		// with the pier text.
		Run("call GameManager LocationMove 9", "tap Sc09_Boat", "wait 2");
		Assert.Equal(10, gm.screen.now_screen);
		Run("wait 6");
		Assert.Equal(9, gm.screen.now_screen);
		Assert.Equal("The boat came back to the pier.", Text(gm));

		Run("call GameManager UpscreenClose", "tap Sc09_Boat", "wait 2");
		Assert.Equal(10, gm.screen.now_screen);
		// A pause and a resume during the second ride must not stop it, so the screen still
		// returns to 9 after 4 s in all.
		Run("pause", "resume", "wait 2");
		Assert.Equal(9, gm.screen.now_screen);
	}

	[Fact]
	public void StageClear_HidesBarsPostsSavesAndShowsTheClearPanel()
	{
		var gm = Stage(3);
		var output = Run("call GameManager StageClear", "wait 2");
		Assert.Contains("banner hidden: 下段バナー", output);
		Assert.Contains("sound: stage_clear", output);
		// GameServer records a POST as its path and form, so "/clear stage=3" is a POST to /clear
		// with the field stage set to 3.
		Assert.Contains("/clear stage=3", server.posts);
		Assert.Equal(1, PlayerPrefs.GetInt("clear_3"));
		Assert.Equal(0f, Get<UIWidget>("TopBar").color.a);
		Assert.True(Active("ClearPanel"));
	}

	[Fact]
	public void PauseAndResume_PauseTheAudioAndShowTheInterstitial()
	{
		Stage(3);
		Assert.Contains("audio paused", Run("pause"));
		var output = Run("resume");
		Assert.Contains("interstitial shown", output);
		Assert.Contains("audio resumed", output);
	}

	[Fact]
	public void MiniGame01_AFullMeterRingsTheBellAndAWeakOneFails()
	{
		var gm = Stage(3);
		// A hit after 0.95 s of the meter is the full-meter case, and the later hit after 0.2 s is
		// too weak to ring the bell.
		var output = Run("call MiniGame_01 GameStart", "wait 0.95", "call MiniGame_01 PowerBtn", "wait 5");
		Assert.Contains("sound: gong", output);
		Assert.True(Get<ParticleSystem>("Cracker_02").isPlaying);
		Assert.StartsWith("The bell rang!", Text(gm));
		Assert.True(Active("BtnStart"));

		output = Run("call MiniGame_01 GameStart", "wait 0.2", "call MiniGame_01 PowerBtn", "wait 3");
		Assert.Equal("The anchor fell back. Try again.", Text(gm));
		// Assert.Single requires the failed run to show the up-screen exactly once.
		Assert.Single(output.Split('\n'), l => l == "sound: upscreen");

		// A stronger tester rings the bell within 0.3 s of the hit: no failure follows the clear.
		Get<MiniGame_01>("MiniGame_01").max_velo = 200f;
		output = Run("call GameManager UpscreenClose", "call MiniGame_01 GameStart", "wait 0.95", "call MiniGame_01 PowerBtn", "wait 5");
		Assert.StartsWith("The bell rang!", Text(gm));
		Assert.Single(output.Split('\n'), l => l == "sound: upscreen");
	}

	[Fact]
	public void Items_FillCycleAndEmpty()
	{
		var gm = Stage(3);
		// The second ItemEnable passes false, which fills the next box without changing
		// item_state, so the state stays at key_use from the first call.
		Run("call ItemManager ItemEnable key", "call ItemManager ItemEnable map false");
		Assert.Equal(new[] { "key", "map", "none", "none" }, gm.item.box_state);
		Assert.Equal("key_use", gm.item.item_state);
		// ChangeItemState 0 moves the first box's state from key_use to key_up, and then to empty.
		Run("call ItemManager ChangeItemState 0");
		Assert.Equal("key_up", gm.item.item_state);
		Run("call ItemManager ChangeItemState 0");
		Assert.Equal(string.Empty, gm.item.item_state);
		Run("call ItemManager ItemDisable key");
		Assert.Equal("none", gm.item.box_state[0]);
		// Emptying a box also disables its Collider2D, and Physics2D.OverlapPoint skips disabled
		// colliders, so the box no longer answers taps.
		Assert.False(gm.item.item_box[0].GetComponent<Collider2D>().enabled);
		Run("call ItemManager ItemAllReset");
		Assert.All(gm.item.box_state, s => Assert.Equal("none", s));
	}

	[Fact]
	public void MiniGame02_ScoresAreKeptInTheTopThreeBetweenRuns()
	{
		var gm = Scenes.MiniGame();
		Run("wait 5", "call Manager09 EazyMode");
		Assert.False(gm.select_obj.activeSelf);
		// Each pass taps when the target shows and otherwise waits 0.0167 s, about one 1/60 s
		// frame, so the loop gives up after at most 30 / (1/60) = 1800 passes.
		for (int i = 0; i < 30 / Engine.DeltaTime && !gm.select_obj.activeSelf; i++)
			Run(gm.mini_02.target.activeSelf ? "call MiniGame_02 TapBtn" : "wait 0.0167");
		Assert.True(gm.select_obj.activeSelf);
		int score = gm.mini_02.score;
		Assert.True(score > 0 && score % 20 == 0);
		// The table is 400, 350 and the better of this score and 200: a score of 240 gives 400,
		// 350, 240, while a score of 120 leaves 400, 350, 200.
		var table = new[] { "400", "350", (score > 200 ? score : 200).ToString() };
		Assert.Equal(table, gm.score.Select(l => l.text));

		// Loading the scene anew must show the same table, so the scores have to outlive the
		// scene.
		var again = Scenes.MiniGame();
		Run("wait 0.1");
		Assert.Equal(table, again.score.Select(l => l.text));
	}

	[Fact]
	public void Ending_RunsThePartsTheEpilogueAndTheResults()
	{
		var gm = Scenes.Ending();
		Run("wait 4");
		Assert.StartsWith("The gate of the park", Text(gm));
		Assert.Equal("on", PlayerPrefs.GetString("omake"));
		Assert.Contains("music: ending", Run("call GameManager BackBtnAction", "wait 3.5"));
		Run("call Ending TapBtnAction", "wait 0.5");
		Assert.True(gm.ed_screen[1].value > 0f);
		Run("wait 2", "call GameManager BackBtnAction", "wait 4");
		Assert.StartsWith("You are free.", Text(gm));
		Run("call GameManager BackBtnAction", "wait 12");
		Assert.Equal(11, gm.screen.now_screen);
		Assert.True(gm.sepia.enabled);
		Assert.Equal("Thank you for playing.", gm.op_text_label.text);
		Run("call Ending NextEvent", "wait 1", "call Ending NextEvent", "wait 1");
		Assert.Equal("See you again.", gm.op_text_label.text);
		Assert.Equal("lucky_03", gm.op_lucky.GetComponent<UISprite>().spriteName);
		Run("call Ending NextEvent", "wait 6");
		Assert.True(gm.result_frame.activeInHierarchy);
		// The closing BackBtnAction must not start any music.
		Assert.DoesNotContain("music:", Run("call GameManager BackBtnAction", "wait 4"));
	}

	[Fact]
	public void BloomControl_PulsesBetweenMinAndMaxIntensity()
	{
		var gm = Scenes.Stage(3);
		gm.bloom_control.min_intensity = 0.5f;
		float peak = 0f, trough = 2f;
		// The loop runs 9 / (1/60) = 540 frames, and the trough is taken only once the peak has
		// reached 1.95, so the starting intensity cannot count as the low point.
		for (int i = 0; i < 9 / Engine.DeltaTime; i++)
		{
			Engine.Step();
			peak = System.Math.Max(peak, gm.bloom_control.bloom.bloomIntensity);
			if (peak >= 1.95f) trough = System.Math.Min(trough, gm.bloom_control.bloom.bloomIntensity);
		}
		Assert.InRange(peak, 1.95f, 2f);
		Assert.InRange(trough, 0.49f, 0.51f);
	}

	[Fact]
	public void Pinch_TwoFingersSpreadingGiveTheZoomValue()
	{
		Stage(3);
		Run("pinch 200 450");
		Assert.Equal(0.5f, Get<Pinch>("Pinch").zoom_value, 3);
	}

	[Fact]
	public void Scrub_DraggingOverTheTouchObjectFadesTheSpriteAndItsDummies()
	{
		Stage(3);
		Run("drag Scrub 110 0");
		float alpha = Get<SpriteRenderer>("Scrub").color.a;
		// A drag of 110 units fades the sprite only part of the way, and its dummy follows to the
		// same alpha.
		Assert.InRange(alpha, 0.5f, 0.95f);
		Assert.Equal(alpha, Get<SpriteRenderer>("Scrub_Dummy").color.a);
	}

	[Fact]
	public void Shake_FiresItsEventOnceAfterShakeMaxShakes()
	{
		Stage(3);
		// Eight tilts of alternating sign are sent, and the event line must appear only once, so
		// shakes past the maximum do not fire it again.
		var output = Run("tilt 1", "tilt -1", "tilt 1", "tilt -1", "tilt 1", "tilt -1", "tilt 1", "tilt -1");
		Assert.Single(output.Split('\n'), l => l == "shake event");
	}

	[Fact]
	public void ShakeScreen_ShakesForTheTimeAndComesToRest()
	{
		Stage(3);
		var tween = Get<TweenPosition>("ShakeScreen");
		Run("call ShakeScreen ShakeStart 1 0.1", "wait 0.55");
		Assert.True(tween.enabled);
		Run("wait 0.6");
		Assert.False(tween.enabled);
		// Comparing the formatted string tests the rest position to two decimals per axis.
		Assert.Equal("(0.00, 0.00, 0.00)", Find("ShakeScreen").transform.localPosition.ToString());
	}

	[Fact]
	public void SpriteDrug_AVerticalDragScrollsTheTexture()
	{
		Stage(3);
		Run("drag SpriteDrug 0 -100");
		// A vertical drag of 100 units gives a texture offset of 0.07, compared to three decimals.
		Assert.Equal(0.07f, Get<Renderer>("SpriteDrug").sharedMaterial.GetTextureOffset("_MainTex").y, 3);
	}

	[Fact]
	public void ToggleRotation_EachCallStepsTheRotation()
	{
		Stage(3);
		Run("call ToggleRotation Change_Rotation");
		// One call turns the object to 90 degrees on z, and three calls bring it back to 0.
		Assert.Equal("(0.00, 0.00, 90.00)", Find("ToggleRotation").transform.localEulerAngles.ToString());
		Run("call ToggleRotation Change_Rotation", "call ToggleRotation Change_Rotation");
		Assert.Equal("(0.00, 0.00, 0.00)", Find("ToggleRotation").transform.localEulerAngles.ToString());
	}

	[Fact]
	public void TouchEffect_ATapMovesTheEffectThereAndPlaysIt()
	{
		Stage(3);
		Run("tap Sc00_Gate_Sign");
		// The tap moves the effect to the tapped object's x and starts it playing.
		Assert.Equal(Find("Sc00_Gate_Sign").transform.position.x, Find("Effect").transform.position.x);
		Assert.True(Get<ParticleSystem>("Effect").isPlaying);
	}

	[Fact]
	public void UI_Color_ChangesTheColourAndReturnsIt()
	{
		Stage(3);
		Run("call UI_Color Init", "call UI_Color ColorChange 1", "wait 0.5");
		// At 0.5 s the change is still running and the collider is on, and by 1.1 s the sprite is
		// red and its collider is off.
		Assert.True(Get<Collider2D>("ColorSprite").enabled);
		Run("wait 0.6");
		Assert.Equal(new Color(1f, 0f, 0f).ToString(), Get<UI2DSprite>("ColorSprite").color.ToString());
		Assert.False(Get<Collider2D>("ColorSprite").enabled);
		Run("call UI_Color ColorReturn 1", "wait 1.1");
		Assert.Equal(new Color(1f, 1f, 1f).ToString(), Get<UI2DSprite>("ColorSprite").color.ToString());
	}

	[Fact]
	public void UI_MenuAndJoint_OpenCloseAndShowTheStageNumber()
	{
		Stage(13);
		Assert.Equal("stage_num_03", Get<UISprite>("MenuStageNum").spriteName);
		Assert.Equal("stage_num_03", Get<UISprite>("JointStageNum").spriteName);
		Run("call UI_Menu MenuChange true");
		Assert.True(Active("MenuPanel"));
		Run("call UI_Menu MenuChange false");
		Assert.False(Active("MenuPanel"));
	}

	[Fact]
	public void Triggers_FireOnEnterStayExitAndPosition()
	{
		var gm = Stage(3);
		var base_trigger = Get<UnityPhysicsTrigger>("Base");
		Assert.Equal("Anchor", base_trigger.object_name);
		Run("call MiniGame_01 GameStart", "wait 0.2", "call MiniGame_01 PowerBtn", "wait 0.4");
		// While the anchor is lifted the trigger's object name is empty, and it reads Anchor again
		// once the anchor is back.
		Assert.Equal(string.Empty, base_trigger.object_name);
		Run("wait 1");
		Assert.Equal("Anchor", base_trigger.object_name);
		// A hit with the meter at the bottom never lifts the anchor: Stay reports the failure.
		Run("call GameManager UpscreenClose", "call MiniGame_01 GameStart", "call MiniGame_01 PowerBtn", "wait 2");
		Assert.Equal("The anchor fell back. Try again.", Text(gm));

		Run("call GameManager LocationMove 10");
		// Placing the boat at the end point of its first move is enough for the scene to send the
		// view back to screen 9.
		Find("Sc10_Boat").transform.localPosition = gm.screen.sc10_move[0].to;
		Run("wait 3");
		Assert.Equal(9, gm.screen.now_screen);
	}
}
