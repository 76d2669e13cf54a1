using UnityEngine;
using System.Collections;

public class UI_Clear : MonoBehaviour
{
	public GameObject obj;

	public IEnumerator ClearShow(float wait)
	{
		yield return new WaitForSeconds(wait);
		obj.SetActive(true);
	}
}
