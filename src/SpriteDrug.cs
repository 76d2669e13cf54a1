using UnityEngine;


public class SpriteDrug : MonoBehaviour {
	Vector3 screenPoint;
	Vector3 offset;
	Vector3 test;
	Vector2 test2;

	void OnMouseDown(){
		test = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		test2 = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
		Debug.Log (test2);

	}
	void OnMouseDrag(){

		Vector3 test3 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

		// A vertical drag scrolls the texture and Repeat keeps the offset in 0..1. Example:
		// dragging 100 pixels down from offset 0 gives 0.07. This writes sharedMaterial, so every
		// renderer using the material scrolls too.
		float z = Mathf.Repeat(test2.y + (test.y - test3.y) * 0.0007f, 1.0f);

		Vector2 offset = new Vector2(0, z);
		//以後のScrollの量はオフセットで変更できる。
		GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
	}
}
