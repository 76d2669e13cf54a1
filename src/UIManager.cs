using UnityEngine;

public class UIManager : MonoBehaviour
{
	public UI_Fade fade;
	public UI_Tool tool;
	public UI_Text text;
	public UI_Hint hint;
	public UI_Clear clear;
	public TextDL text_dl;
	public UI_Menu menu;
	public UI_Joint joint;

	//초기화
	public void InitUI()
	{
		fade.Init();
		menu.Init();
		joint.Init();
		text.obj.SetActive(false);
		clear.obj.SetActive(false);
	}
}
