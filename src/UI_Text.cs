using UnityEngine;
using System.Collections;

/// <summary>
/// The text window. A line of Text/&lt;sheet&gt; is typed into the label; what follows a TAB on the
/// line is its gimmick.
/// </summary>
public class UI_Text : MonoBehaviour
{
	public GameObject obj;
	public UILabel label;
	public float speed;	// 1秒に表示する文字数
	public bool text_completed { get; set; }
	public string text_gimmic { get; set; }

	public void TextShow(string sheet, int num)
	{
		string[] lines = Resources.Load<TextAsset>("Text/" + sheet).text.Split('\n');
		string[] line = lines[num].TrimEnd('\r').Split('\t');
		text_gimmic = line.Length > 1 ? line[1] : string.Empty;
		StopAllCoroutines();
		obj.SetActive(true);
		StartCoroutine(TextType(line[0]));
	}

	public void TextClose()
	{
		StopAllCoroutines();
		obj.SetActive(false);
	}

	private IEnumerator TextType(string text)
	{
		text_completed = false;
		float count = 0f;
		while (count < text.Length)
		{
			label.text = text.Substring(0, (int)count);
			yield return null;
			count += speed * Time.deltaTime;
		}
		label.text = text;
		text_completed = true;
	}
}
