using UnityEngine;
using System.Collections;

/// <summary>
/// Flickers the SpriteRenderer on and off at random moments until FlashStop.
/// </summary>
public class RandomFlash : MonoBehaviour
{
	public float min_wait = 0.05f;
	public float max_wait = 0.3f;

	public void FlashStart()
	{
		StopAllCoroutines();
		StartCoroutine(Flash());
	}

	public void FlashStop()
	{
		StopAllCoroutines();
		GetComponent<SpriteRenderer>().enabled = false;
	}

	private IEnumerator Flash()
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		while (true)
		{
			sprite.enabled = !sprite.enabled;
			yield return new WaitForSeconds(Random.Range(min_wait, max_wait));
		}
	}
}
