using UnityEngine;

public class UI_Hint : MonoBehaviour
{
	public UILabel hint;
	public UILabel answer;
	public UILabel hint2;

	public void SetHintText(string hint_text, string answer_text, string hint2_text)
	{
		hint.text = hint_text;
		answer.text = answer_text;
		hint2.text = hint2_text;
	}
}
