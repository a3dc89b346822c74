using UnityEngine;

public class ShieldScroll : MonoBehaviour {
	
	public float scrollX;
	public float scrollY;
	// Use this for initialization
	void Start () {
		// Scroll speed depends on the time the object started, so later spawns scroll faster.
		scrollX = 5 * Time.time;
		scrollY = 5 * Time.time;
    }
	
	// Update is called once per frame
	void Update () {
	    float offsetX = Time.time * scrollX;
		float offsetY  = Time.time * scrollY;
        renderer.material.SetTextureOffset("_ShieldTexture", new Vector2(offsetX, offsetY));
        // The second texture scrolls at twice the offset for a layered look.
        renderer.material.SetTextureOffset("_ShieldTex2", new Vector2(offsetX, offsetY) * 2);
    }
}
