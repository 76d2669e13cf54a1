using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Downloads a stage's text files from the server; each line is "key,text".
/// </summary>
public class TextDL : MonoBehaviour
{
	public string url;
	private Dictionary<string, string> data = new Dictionary<string, string>();

	public IEnumerator Init(int num, string[] names)
	{
		data.Clear();
		for (int i = 0; i < names.Length; i++)
		{
			WWW www = new WWW(url + num + "/" + names[i] + ".txt");
			yield return www;
			if (www.error != null)
			{
				Debug.Log(www.error);
				continue;
			}
			foreach (string line in www.text.Split('\n'))
			{
				int cut = line.IndexOf(',');
				if (cut > 0) data[line.Substring(0, cut)] = line.Substring(cut + 1).TrimEnd('\r');
			}
		}
	}

	public string GetData(string key)
	{
		string text;
		return data.TryGetValue(key, out text) ? text : string.Empty;
	}
}
