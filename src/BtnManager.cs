using UnityEngine;

public class BtnManager : MonoBehaviour
{
	public Collider[] btns;	// ツールバーのボタン

	// limitの間は全てのボタンを押せなくする
	public void AllBtnLimiter(bool limit)
	{
		for (int i = 0; i < btns.Length; i++)
		{
			btns[i].enabled = !limit;
		}
	}
}
