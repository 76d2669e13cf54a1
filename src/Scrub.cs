/*
 * Fades this sprite and the dummys sprites as the pointer drags across an object tagged "Touch".
 * The fade depends on the distance from the press point.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrub : MonoBehaviour
{
	public SpriteRenderer[] dummys;
	Vector3 start_pos;
	Vector3 direction_pos;
	
	void OnMouseDown() {
		start_pos = Input.mousePosition;
	}

	void OnMouseDrag()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit)){
			if(hit.collider.tag == "Touch"){
				// start_pos is set only on press, so the offset grows over the drag and the fade
				// keeps compounding on every drag frame.
				direction_pos = -(start_pos - Input.mousePosition);
				ScrubAction ();
			}
		}


	}
	void ScrubAction()
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		// Drags within 50 px on both axes do nothing. The x axis is checked first, so once x
		// passes 50 px either way, y is ignored.
		if (direction_pos.x > 50)
		{
			// Lerp clamps t to [0, 1]. For a 200 px drag, t = 0.1, so an alpha of 1 becomes 0.9 on
			// that frame.
			float alpha = Mathf.Lerp(sprite.color.a, 0, direction_pos.x * 0.0005f);
			GetComponent<SpriteRenderer>().SetColor(alpha);
			for(var i=0;i<dummys.Length;i++){
				dummys[i].SetColor(alpha);
			}
		}
		else if (direction_pos.x < -50)
		{
			float alpha = Mathf.Lerp(sprite.color.a, 0, direction_pos.x * -0.0005f);
			GetComponent<SpriteRenderer>().SetColor(alpha);
			for(var i = 0; i < dummys.Length; i++)
			{
				dummys[i].SetColor(alpha);
			}
		}
		else if (direction_pos.y > 50)
		{
			float alpha = Mathf.Lerp(sprite.color.a, 0, direction_pos.y * 0.0005f);
			GetComponent<SpriteRenderer>().SetColor(alpha);
			for(var i = 0; i < dummys.Length; i++)
			{
				dummys[i].SetColor(alpha);
			}
		}
		else if (direction_pos.y < -50)
		{
			float alpha = Mathf.Lerp(sprite.color.a, 0, direction_pos.y * -0.0005f);
			GetComponent<SpriteRenderer>().SetColor(alpha);
			for(var i = 0; i < dummys.Length; i++)
			{
				dummys[i].SetColor(alpha);
			}
		}
	}
}
