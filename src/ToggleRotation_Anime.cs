/*
 * Steps cyclically through change_rotation, but animates each change with the target's
 * TweenRotation. It keeps the target's collider disabled until the tween's duration has passed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class ToggleRotation_Anime : MonoBehaviour
{
    public int roll_state { get; set; }
    public int pre_roll_state;
    public GameObject target_object;

    [SerializeField]
    Vector3[] change_rotation;

    

    public void Change_Rotation()
    {
        // Saved before the index changes, because Rotate_Animation tweens from this entry.
        pre_roll_state = roll_state;

        if (roll_state == change_rotation.Length - 1)
        {
            roll_state = 0;
            // Wrapping back uses a separate coroutine that tweens from the target's current angles
            // instead of the last array entry.
            StartCoroutine(Rotate_Animation_zero());
        }
        else
        {
            roll_state++;
            StartCoroutine(Rotate_Animation());
        }
    }

    IEnumerator Rotate_Animation()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _tween.from = change_rotation[pre_roll_state];
        _tween.to = change_rotation[roll_state];
        _tween.ResetToBeginning();

        _collider.enabled = false;
        _tween.PlayForward();

        // WaitForSeconds uses scaled time, so the collider comes back after the tween's duration.
        yield return new WaitForSeconds(_tween.duration);

        _collider.enabled = true;

    }

    IEnumerator Rotate_Animation_zero()
    {
        TweenRotation _tween = target_object.GetComponent<TweenRotation>();
        Collider _collider = target_object.GetComponent<Collider>();

        _tween.from = target_object.transform.localEulerAngles;
        _tween.to = change_rotation[0];
        _tween.ResetToBeginning();

        _collider.enabled = false;
        _tween.PlayForward();

        yield return new WaitForSeconds(_tween.duration);

        _collider.enabled = true;

    }
}
