using UnityEngine;
using System.Collections;

public class ClearManager : MonoBehaviour
{
	public string url;

	// クリアしたステージをサーバーへ送る
	public IEnumerator ServerSend()
	{
		WWWForm form = new WWWForm();
		form.AddField("stage", GameEngine.stage_num);
		WWW www = new WWW(url, form);
		yield return www;
		Debug.Log(www.error != null ? www.error : www.text);
	}

	public void StageSave()
	{
		PlayerPrefs.SetInt("clear_" + GameEngine.stage_num, 1);
	}
}
