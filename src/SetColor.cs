using UnityEngine;

public static class SetColorExtension
{
	// Sets only the alpha of the sprite's colour.
	public static void SetColor(this SpriteRenderer sprite, float alpha)
	{
		Color color = sprite.color;
		color.a = alpha;
		sprite.color = color;
	}
}
