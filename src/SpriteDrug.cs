/*
 * Scrolls the material's main texture vertically while the pointer is dragged, measured from where
 * the press began.
 */
using UnityEngine;

public class SpriteDrug : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;

    private Vector3 touch_start;
    Vector2 start_offset;

    void OnMouseDown()
    {
        touch_start = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        start_offset = this.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Debug.Log(start_offset);
    }

    void OnMouseDrag()
    {
        Vector3 touch_pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        
        // Dragging down 100 pixels adds 0.07 to the start offset, and Mathf.Repeat wraps the
        // result into the range 0 to 1.
        float y = Mathf.Repeat(start_offset.y + (touch_start.y - touch_pos.y) * 0.0007f, 1);
        Vector2 new_offset = new Vector2(0, y);
        // sharedMaterial is the shared asset, so every renderer using it scrolls together.
        this.GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", new_offset);
    }
}
