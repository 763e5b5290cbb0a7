/*
 * Turns the world-space cursor movement from a press to its release, or to the cursor leaving the
 * collider, into one of four swipe events.
 */
using UnityEngine;

public class Swipe : MonoBehaviour {
    private Vector3 start_pos;
    private Vector3 end_pos;
    private Vector3 direction;
	private bool limiter = true;
	
	/// <summary>
	/// This is the minimum movement, in world units, along the dominant axis.
	/// </summary>
	private float threshold = 2.0f;
	
	[SerializeField]
	private UnityEngine.Events.UnityEvent swipe_up;
	[SerializeField]
	private UnityEngine.Events.UnityEvent swipe_down;
	[SerializeField]
	private UnityEngine.Events.UnityEvent swipe_left;
	[SerializeField]
	private UnityEngine.Events.UnityEvent swipe_right;
	
	private void OnMouseDown () {
		start_pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		limiter = false;
	}

    private void OnMouseUp () {
		end_pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		direction = end_pos - start_pos;
		// limiter lets only the first of exit or release fire per press; OnMouseDown clears it, and it
		// starts set, so leaving before any press fires nothing.
		if ( limiter == false ){
            Check();
		}
    }
	
	private void OnMouseExit () {
        end_pos = Camera.main.ScreenToWorldPoint( Input.mousePosition );
		direction = end_pos - start_pos;
		if ( limiter == false ){
            Check();
		}
    }

    /// <summary>
    /// A swipe needs one axis strictly larger than the other and above threshold. Direction (3, 1)
    /// fires swipe_right, (1.5, 0.5) fires nothing, and equal magnitudes fire neither.
    /// </summary>
    private void Check () {
		limiter = true;
		if ( Mathf.Abs( direction.y ) < Mathf.Abs( direction.x ) && Mathf.Abs( direction.x ) > threshold ) {
			if ( direction.x > 0.0f ) {
				swipe_right.Invoke();
			}
			else {
				swipe_left.Invoke();
			}
		}
			
		if ( Mathf.Abs( direction.x ) < Mathf.Abs( direction.y ) && Mathf.Abs( direction.y ) > threshold ){
			if ( direction.y > 0.0f ) {
				swipe_up.Invoke();
			}
			else {
				swipe_down.Invoke();
			}
		}

        Reset();
    }

    /// <summary>
    /// Clears the vectors after each check; OnMouseDown sets start_pos again before the next check
    /// counts.
    /// </summary>
    private void Reset () {
        start_pos = new Vector3(0f, 0f, 0f);
        end_pos = new Vector3(0f, 0f, 0f);
        direction = new Vector3(0f, 0f, 0f);
    }
}
