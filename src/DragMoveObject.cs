/*
 * Moves the object with mouse drags while keeping the grab point under the cursor, so it does not
 * jump to the cursor on press. OnMouseDown stores the object's screen depth and its offset from
 * the cursor's world point, OnMouseDrag reuses both each frame, and OnMouseUp clears them. When
 * limit_on is set, each axis follows the cursor only while its local coordinate lies within the
 * limits, and OverReset then clamps the local position back into range.
 */
using UnityEngine;

public class DragMoveObject : MonoBehaviour {
	
	public bool limit_on;
	public Vector3 limit_min;
	public Vector3 limit_max;
	private Vector3 screen_point;
	private Vector3 offset;

	/// <summary>
	/// While set, drag frames are ignored.
	/// </summary>
	public bool pause_flg {get; set;}

	private void OnMouseDown () {
		Vector3 touch_pos = Input.mousePosition;
		screen_point = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 current_pos = Camera.main.ScreenToWorldPoint(
			new Vector3(touch_pos.x, touch_pos.y, screen_point.z));
		offset = transform.position - current_pos;
	}
	
	private void OnMouseUp () {
		screen_point = new Vector3(0, 0, 0);
		offset = new Vector3(0, 0, 0);
	}
	
	private void OnMouseDrag () {
		if ( pause_flg ) {
			return ; 
		}
		Vector3 touch_pos = Input.mousePosition;
		Vector3 current_pos = new Vector3(touch_pos.x, touch_pos.y, screen_point.z);
		// The cursor projected at the depth recorded on press, plus the grab offset, gives the new
		// world position.
		Vector3 current_offset = Camera.main.ScreenToWorldPoint(current_pos) + offset;
		
		if (limit_on) {
			// The 0.01 margin lets an axis that OverReset left exactly on a bound still move. For
			// example, with limit_max.x = 2 and local x = 2 the check passes, so x follows the
			// cursor, and an overshoot to 2.3 is pulled back to 2.
			if ( transform.localPosition.x <= limit_max.x + 0.01f ) {
				if ( transform.localPosition.x >= limit_min.x - 0.01f ) {
					transform.position = new Vector3( current_offset.x, transform.position.y, transform.position.z);
				}
			}
			if ( transform.localPosition.y <= limit_max.y + 0.01f ) {
				if ( transform.localPosition.y >= limit_min.y - 0.01f ) {
					transform.position = new Vector3( transform.position.x, current_offset.y, transform.position.z);
				}
			}
			if ( transform.localPosition.z <= limit_max.z + 0.01f ) {
				if ( transform.localPosition.z >= limit_min.z - 0.01f ) {
					transform.position = new Vector3( transform.position.x, transform.position.y, current_offset.z);
				}
			}
			OverReset();
		}
		else {
			transform.position = current_offset;
		}
	}

	private void OverReset () {
		if ( transform.localPosition.x > limit_max.x ) {
			transform.localPosition = new Vector3( limit_max.x, transform.localPosition.y, transform.localPosition.z );
		}
		if ( transform.localPosition.x < limit_min.x ) {
			transform.localPosition = new Vector3( limit_min.x, transform.localPosition.y, transform.localPosition.z );
		}
		if ( transform.localPosition.y > limit_max.y ) {
			transform.localPosition = new Vector3( transform.localPosition.x, limit_max.y, transform.localPosition.z );
		}
		if ( transform.localPosition.y < limit_min.y ) {
			transform.localPosition = new Vector3( transform.localPosition.x, limit_min.y, transform.localPosition.z );
		}
		if ( transform.localPosition.z > limit_max.z ) {
			transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, limit_max.z );
		}
		if ( transform.localPosition.z < limit_min.z ) {
			transform.localPosition = new Vector3( transform.localPosition.x, transform.localPosition.y, limit_min.z );
		}
	}
}
