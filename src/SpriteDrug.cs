/*
 * Scrolls this material's main texture vertically while dragging, starting from the offset at
 * press.
 */
using UnityEngine;


public class SpriteDrug : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	Vector3 press_pos;
	Vector2 press_offset;

	void OnMouseDown(){
		press_pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		press_offset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
		Debug.Log (press_offset);

	}
	void OnMouseDrag(){

		Vector3 drag_pos = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

		// The offset is wrapped into [0, 1). For example, 0.05 minus 100 px × 0.0007 gives -0.02,
		// which becomes 0.98.
		float offset_y = Mathf.Repeat(press_offset.y + (press_pos.y - drag_pos.y) * 0.0007f, 1.0f);

		Vector2 offset = new Vector2(0, offset_y);
		//以後のScrollの量はオフセットで変更できる。
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
