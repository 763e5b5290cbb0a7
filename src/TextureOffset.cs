/*
 * Scrolls a renderer's main texture by moving its offset; nothing here calls Run, so a caller must
 * invoke it each frame.
 */
using UnityEngine;

public class TextureOffset : MonoBehaviour
{
	public Vector2 speed;
	private Vector2 init_speed;

	private float offset_x;
	private float offset_y;

	void Start ()
	{
		if (GetComponent<Renderer>() == null) 
		{
			enabled = false;
		}
		init_speed = speed;
	}

	public void Run ()
	{
		// Speed is in hundredths per second and negated: speed.x = 50 moves the offset by -0.5 per
		// second, and it resets to 0 on reaching ±1.
		offset_x += Time.deltaTime * speed.x / 100 * -1f;
		offset_y += Time.deltaTime * speed.y / 100 * -1f;
		offset_x = (offset_x >= 1 || offset_x <= -1) ? 0 : offset_x;
		offset_y = (offset_y >= 1 || offset_y <= -1) ? 0 : offset_y;
		Vector2 total_offset = Vector2.right * offset_x + Vector2.up * offset_y;
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", total_offset);
	}

	public void SetSpeed(Vector2 arg_speed)
	{
		speed = arg_speed;
	}

	public void InitSpeed()
	{
		speed = init_speed;
	}

}
