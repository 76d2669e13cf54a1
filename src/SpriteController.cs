using UnityEngine;

public class SpriteController : MonoBehaviour
{
	public string[] sprite_name;

	public void ChangeNum(int num)
	{
		GetComponent<UISprite>().spriteName = sprite_name[num];
	}
}
