/*
 * Drives scenes built by the SceneTest helpers through text commands and checks three things:
 * object states, printed output and the on-screen message. Stage(n) builds a scene and waits 5
 * seconds before returning. Run clears the captured console output, runs its commands in order and
 * returns what they printed. The asserts cover stage-based locks, screen moves, the tap blocker,
 * the horror house route, the score table, item slots, text downloads and ads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : SceneTest
{
	[Fact]
	public void InitStage_BlocksAddUpBelowTheirThresholdAndStageZeroLocksNothing()
	{
		var gm = Stage(0);
		Assert.All(gm.up_screen.sc01_map, m => Assert.True(m.activeSelf));
		Assert.All(gm.screen.sc01_shadow, s => Assert.False(s.activeSelf));

		// At stage 7 the map entries up to index 6 are active and index 7 is not, so the cutoff
		// falls between 6 and 7.
		gm = Stage(7);
		Assert.False(gm.up_screen.sc01_map[7].activeSelf);
		Assert.True(gm.up_screen.sc01_map[6].activeSelf);
		Assert.True(gm.screen.sc08_shadow[1].activeSelf);
		Assert.False(gm.screen.sc08_shadow[0].activeSelf);

		// Stage 1 leaves only the first map entry active, and its shadow stays hidden.
		gm = Stage(1);
		Assert.True(gm.up_screen.sc01_map[0].activeSelf);
		Assert.False(gm.screen.sc01_shadow[0].activeSelf);
		Assert.All(gm.up_screen.sc01_map.Skip(1), m => Assert.False(m.activeSelf));
	}

	[Fact]
	public void LimitMethods_LockBelowTheirStageAndStageZeroOpensEverything()
	{
		var gm = Stage(2);
		// At stage 2 the window plays the lock sound, while the trash on the next line opens
		// normally.
		Assert.Contains("sound: lock", Run("tap Sc00_Window", "tap Sc00_Window_Close"));
		Run("call GameManager UpscreenClose", "tap Sc00_Trash", "tap Sc00_Trash_Close");
		Assert.True(Active("Sc00_Trash_Open"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 4", "tap Sc04_Window");
		// This lock plays no sound and only shows its message, which appears after "wait 1".
		Assert.DoesNotContain("sound: lock", Run("tap Sc04_Window_Close", "wait 1"));
		Assert.Equal("It is locked.", Text(gm));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 7", "tap Sc07_Locker", "tap Sc07_Locker_Close");
		Assert.False(Active("Sc07_Locker_Open"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 6", "tap Sc06_Bag");
		Assert.True(Active("Sc06_Bag_Close"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 9", "tap Sc09_Boat", "wait 2");
		Assert.Equal("The boat is not running yet.", Text(gm));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 3", "tap Sc03_Seat", "tap Sc03_Up_SeatBottom_01", "wait 1");
		Assert.Equal("Nothing under this seat.", Text(gm));

		// Stage 0 replays the same taps, and this time every one of them opens.
		gm = Stage(0);
		Run("tap Sc00_Window", "tap Sc00_Window_Close");
		Assert.True(Active("Sc00_Window_Open"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 4", "tap Sc04_Window", "tap Sc04_Window_Close");
		Assert.True(Active("Sc04_Window_Open"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 7", "tap Sc07_Locker", "tap Sc07_Locker_Close");
		Assert.True(Active("Sc07_Locker_Open"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 6", "tap Sc06_Bag");
		Assert.True(Active("Sc06_Bag_Open"));
		Run("call GameManager UpscreenClose", "call GameManager LocationMove 9", "tap Sc09_Boat", "wait 2");
		// With the boat running, the tap ends on screen 10.
		Assert.Equal(10, gm.screen.now_screen);
	}

	[Fact]
	public void LocationMove_RelativeMovesDependOnTheScreenAndAScreenWithNoCaseStays()
	{
		var gm = Stage(3);
		// Moving left from screen 9 lands on 8, and the right arrow is then shown.
		Run("call GameManager LocationMove 9", "call GameManager LocationMove left");
		Assert.Equal(8, gm.screen.now_screen);
		Assert.True(Active("BtnRight"));
		// Screen 4 has no case for "center", so now_screen stays at 4.
		Run("call GameManager LocationMove 4", "call GameManager LocationMove center");
		Assert.Equal(4, gm.screen.now_screen);
		Assert.True(Active("BtnLeft"));
		// From screen 7, "center" goes to screen 5 and prints that the music resumed.
		Assert.Contains("music resumed", Run("call GameManager LocationMove 7", "call GameManager LocationMove center"));
		Assert.Equal(5, gm.screen.now_screen);
	}

	[Fact]
	public void Blocker_StopsTapsUntilTheBarsHaveFadedIn()
	{
		// Calls Scenes.Stage directly instead of Stage, so the 5-second settle wait is skipped and
		// the taps land while the bars are still fading in.
		var gm = Scenes.Stage(0);
		Run("wait 1", "tap Sc00_Gate_Sign", "wait 1");
		Assert.Null(Text(gm));
		Assert.True(Active("Blocker"));
		// Partway through the fade the blocker is still up and the first button is disabled.
		Run("wait 1.3");
		Assert.False(gm.btn.btns[0].enabled);
		Run("wait 1", "tap Sc00_Gate_Sign");
		Assert.True(gm.btn.btns[0].enabled);
		Assert.False(Active("Blocker"));
		Assert.NotNull(Text(gm));
	}

	[Fact]
	public void HorrorHouse_StampRouteAndReset()
	{
		var gm = Stage(6);
		var house = gm.screen.sc06_horrorMove;
		house.Move(0);
		Assert.Equal(new[] { false, true, true, false }, house.sc06_horror_obj.Select(o => o.activeSelf));
		house.Reset();
		Assert.Equal(new[] { true, true, false, true }, house.sc06_horror_obj.Select(o => o.activeSelf));
		// The route 0,1,1,1,2,2 is recorded as "011122", shows the stamp and the first exit, and
		// hides the light.
		foreach (var n in new[] { 0, 1, 1, 1, 2, 2 }) house.Move(n);
		Assert.Equal("011122", house.move_num);
		Assert.True(house.sc06_stamp.activeSelf);
		Assert.True(house.sc06_horror_exit[0].gameObject.activeSelf);
		Assert.False(house.sc06_horror_light.gameObject.activeSelf);

		// Reset clears both the count and the recorded route, so a new route can start over.
		house.Reset();
		Assert.Equal(0, house.move_cnt);
		Assert.Equal(string.Empty, house.move_num);
		Assert.False(house.sc06_stamp.activeSelf);
		Assert.False(house.sc06_horror_exit[1].gameObject.activeSelf);
		Assert.True(house.sc06_horror_obj[0].activeSelf);
	}

	[Fact]
	public void SetScore_InsertsIntoTheTopThreeAndATieDisplacesNothing()
	{
		var gm = Scenes.MiniGame();
		Run("wait 0.1");
		gm.mini_02.score = 500;
		// After 500 is inserted the table reads 500, 400, 350, and the old lowest entry drops off.
		gm.MiniGame02Faild();
		Assert.Equal(new[] { "500", "400", "350" }, gm.score.Select(l => l.text));
		gm.mini_02.score = 350;
		// 350 ties the third entry and leaves the table unchanged.
		gm.MiniGame02Faild();
		Assert.Equal(new[] { "500", "400", "350" }, gm.score.Select(l => l.text));
		gm.mini_02.score = 450;
		// Sends the clear handler by name, which shows that a clear records its score just as a
		// failure does.
		gm.gameObject.SendMessage("MiniGame02Clear");
		Assert.Equal(new[] { "500", "450", "400" }, gm.score.Select(l => l.text));
	}

	[Fact]
	public void MiniGame02_HittingTheFeintLosesPointsAndFails()
	{
		var gm = Scenes.MiniGame();
		var mg = gm.mini_02;
		Run("wait 5");
		mg.wave_limit = 3;
		mg.score_norma = 20;
		mg.feint_range = 1;
		mg.move_min = mg.move_max = 0.5f;
		mg.BtnStart();
		// Runs 180 steps of about 1/60 s each and taps only while the feint is showing, so every
		// hit lands on the feint.
		for (int i = 0; i < 180; i++) Run(mg.feint.activeSelf ? "call MiniGame_02 TapBtn" : "", "wait 0.0167");
		Assert.True(mg.score < 0);
		Assert.True(gm.select_obj.activeSelf);
		// The negative score never enters the table, so the third entry is still "200".
		Assert.Equal("200", gm.score[2].text);
	}

	[Fact]
	public void Items_ASwitchOfBoxStartsAtUseAndAFullBoxDropsTheItem()
	{
		var gm = Stage(3);
		Run("call ItemManager ItemEnable a", "call ItemManager ItemEnable b", "call ItemManager ChangeItemState 0");
		Assert.Equal("a_use", gm.item.item_state);
		Run("call ItemManager ChangeItemState 1");
		Assert.Equal("b_use", gm.item.item_state);
		// With a to d already held, enabling e prints the error and e is not added to the box.
		var output = Run("call ItemManager ItemEnable c", "call ItemManager ItemEnable d", "call ItemManager ItemEnable e");
		Assert.Contains("その番号のアイテムはデータに存在しません", output);
		Assert.DoesNotContain("e", gm.item.box_state);
	}

	[Fact]
	public void TextDL_AFailedDownloadPrintsItsErrorAndKeepsNothing()
	{
		var gm = Stage(3);
		gm.StartCoroutine(gm.ui.text_dl.Init(3, new[] { "hint01" }));
		Run("wait 0.1");
		Assert.NotEqual(string.Empty, gm.ui.text_dl.GetData("hint"));
		// Points the next download at a path the server does not have.
		gm.ui.text_dl.url = server.url + "missing/";
		gm.StartCoroutine(gm.ui.text_dl.Init(3, new[] { "answer" }));
		Assert.Contains("404", Run("wait 0.1"));
		// The failed download also clears the hint that was loaded earlier.
		Assert.Equal(string.Empty, gm.ui.text_dl.GetData("hint"));
		Assert.Equal(string.Empty, gm.ui.text_dl.GetData("answer"));
	}

	[Fact]
	public void Banners_NoTopBannerOnIosTabletAndNoResumeAdsOnStageZeroOrWithoutAds()
	{
		// The constructor's DeleteAll wipes prefs for each test, so the terminal type is written
		// here, before the scene is built.
		PlayerPrefs.SetString("use_terminal", "ios_tablet");
		Scenes.Stage(3);
		var output = Run("wait 5");
		Assert.DoesNotContain("上段バナー", output);
		Assert.Contains("banner shown: 下段バナー", output);

		Stage(0);
		Assert.DoesNotContain("interstitial", Run("pause", "resume"));
		Stage(3);
		// With ads off, a pause and resume prints nothing at all.
		AdUtility.IsAd = false;
		Assert.Equal(string.Empty, Run("pause", "resume"));
	}
}
