/*
 * Scrolls the renderer's main texture each frame by scrollSpeed per second, wrapping both offset
 * components into the 0 to 1 range.
 */
using UnityEngine;

public class LoopingSprite : MonoBehaviour {
	
	public Renderer renderer;
	public Vector2 scrollSpeed;

	Vector2 offset = new Vector2(0.0f,0.0f);

	void Update () {
		offset += scrollSpeed * Time.deltaTime;
		offset.x = offset.x % 1.0f;
		offset.y = offset.y % 1.0f;
		
		if (offset.x < 0){
			offset.x ++;
		}
		
		if (offset.y < 0){
			offset.y ++;
		}
		
		renderer.material.SetTextureOffset ("_MainTex", offset);
	}
}
