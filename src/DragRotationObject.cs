/*
 * Spins the object about its z axis as the cursor is dragged around it. A press, or re-entry
 * during a press, creates a temporary "dummy" object at the cursor, shows the axis object, aims it
 * at the dummy and records its angle. Each drag frame moves the dummy to the cursor, re-aims the
 * axis and rotates by the change in its z angle. Leaving the collider while pressed destroys the
 * dummy, and release also hides the axis.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragRotationObject : MonoBehaviour {
    
	[SerializeField]
	private GameObject axis;
	[SerializeField]
	private float axis_radius = 0.5f;
	
	private GameObject dummy;
	private Vector3 dummy_point;
	private Vector3 dummy_offset;

	private Vector3 axis_offset;
	
	private bool on_screen;
	private bool on_area;
	
	private void OnMouseDown () {
		on_screen = true;
		ResetPosition();
	}
	
	private void OnMouseUp () {
		on_screen = false;
		Destroy (dummy);
		axis.SetActive( false );
	}
	
	private void OnMouseEnter () {
		if ( on_screen ) {
			ResetPosition();
		}
	}
	
	private void OnMouseExit () {
		if ( on_screen ) {
			Destroy (dummy);
		}
	}

    private void OnMouseDrag () {
		StartCoroutine(DragRotation());
	}
	
	private void ResetPosition() {
		dummy = new GameObject( "dummy" );
		Vector3 touch_pos = Input.mousePosition;
		dummy.transform.position = Camera.main.ScreenToWorldPoint( new Vector3( touch_pos.x, touch_pos.y, dummy.transform.localPosition.z ) );
		dummy_point = Camera.main.WorldToScreenPoint(dummy.transform.position);
		Vector3 current_pos = Camera.main.ScreenToWorldPoint(new Vector3(touch_pos.x, touch_pos.y, dummy_point.z));
		dummy_offset = dummy.transform.position - current_pos;
		
		axis.SetActive( true );
		axis.transform.LookAt2D( dummy.transform , Vector2.up );
		axis_offset = axis.transform.localEulerAngles;
	}
	
	private IEnumerator DragRotation() {
		Vector3 touch_pos = Input.mousePosition;
		Vector3 current_pos = new Vector3(touch_pos.x, touch_pos.y, dummy_point.z);
		Vector3 current_offset = Camera.main.ScreenToWorldPoint(current_pos) + dummy_offset;
		
		// Whether to rotate is decided before the one-frame wait, from the dummy existing and the
		// axis being active.
		if ( dummy == null || axis.activeSelf == false ) {
			on_area = false;
		}
		else {
			on_area = true;
		}
		yield return null;
		
		if ( on_area ) {
			dummy.transform.position = current_offset;
			axis.transform.LookAt2D( dummy.transform , Vector2.up );
			float axis_z = axis.transform.localEulerAngles.z;
			// Turns by the angle gained since ResetPosition; for example, axis_offset.z = 30 and
			// axis_z = 45 rotate 15 degrees.
			transform.Rotate( new Vector3( 0.0f, 0.0f, 1.0f ), axis_z - axis_offset.z ); 
		}
    }
}
