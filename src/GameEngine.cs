using UnityEngine;

/// <summary>
/// Base of every scene controller: holds the managers of the scene and the common view, text and
/// input-lock actions.
/// </summary>
public class GameEngine : MonoBehaviour
{
	public static int stage_num;	// 遊ぶステージ(0はフリープレイ)

	public UIManager ui;
	public ItemManager item;
	public ScreenManager screen;
	public UpscreenManager up_screen;
	public BtnManager btn;
	public ClearManager clear;
	public GameObject ui_camera;

	protected bool ads_limiter;

	// 拡大画面を表示
	public void UpscreenShow(string up_name, string sound)
	{
		if (sound != "soundoff")
		{
			AudioController.Play(sound);
		}
		for (int i = 0; i < up_screen.objects.Count; i++)
		{
			up_screen.objects[i].SetActive(up_screen.objects[i].name == up_name);
		}
		up_screen.now_up = up_name;
	}

	// 拡大画面を閉じる
	public void UpscreenClose()
	{
		up_screen.InitUpscreen();
		TextClose();
	}

	public void TextShow(string sheet, int num)
	{
		ui.text.TextShow(sheet, num);
	}

	public void TextClose()
	{
		ui.text.TextClose();
	}

	// イベント中は画面をブロックし、下のバーを隠す
	public void EventMode(bool on)
	{
		screen.blocker.SetActive(on);
		ui.tool.bottom.obj.SetActive(!on);
	}

	public void ScreenActive(bool active)
	{
		screen.blocker.SetActive(!active);
	}
}
