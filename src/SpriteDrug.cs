using UnityEngine;

public class SpriteDrug : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;

    private Vector3 test;
    Vector2 test2;

    /// <summary>
    /// Stores the touch point and current texture offset so the drag scrolls relative to them.
    /// </summary>
    void OnMouseDown()
    {
        test = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        test2 = this.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Debug.Log(test2);
    }

    void OnMouseDrag()
    {
        Vector3 ma = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
        
        // Dragging 100 pixels down adds 0.07 to the y offset; Repeat keeps it within 0 to 1.
        float y = Mathf.Repeat(test2.y + (test.y - ma.y) * 0.0007f, 1);
        Vector2 offset2 = new Vector2(0, y);
        // sharedMaterial changes every object sharing this material.
        this.GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset2);
    }
}
