/*
 * Fades a sprite out while the pointer is dragged over this object's collider, and fires the clear
 * event once the sprite is fully scrubbed away. Each drag frame starts a short coroutine that
 * samples the pointer, waits briefly and samples again. Progress counts only when both screen
 * coordinates have grown past the sensitivity threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Scrub : MonoBehaviour
{
    public GameObject scrub_obj;
    public SpriteRenderer scrub_sprite;
    public float scrub_time;
    /// <summary>
    /// Accumulated scrub progress; once it passes 1 the sprite is cleared.
    /// </summary>
    float scrub_count;

    /// <summary>
    /// Minimum growth, in screen pixels, that each coordinate needs between the two samples.
    /// </summary>
    float sensitivity = 0.005f;

    [SerializeField]
    UnityEvent clear;


    void OnMouseDrag()
    {
        // Starts a new coroutine every drag frame, so several checks can be pending at once.
        StartCoroutine(ScrubCheck());
    }

    IEnumerator ScrubCheck()
    {
        Vector3 old_position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        yield return new WaitForSeconds(0.01f);

        Vector3 new_position = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        if (Mathf.Abs(Input.mousePosition.x) >= Mathf.Abs(old_position.x) + sensitivity)
        {
            if(Mathf.Abs(Input.mousePosition.y) >= Mathf.Abs(old_position.y) + sensitivity)
            {
                // With scrub_time 1 and a 0.02 s frame, each qualifying check adds 0.002.
                scrub_count += Time.deltaTime / (scrub_time * 10);

                float r = scrub_sprite.color.r;
                float g = scrub_sprite.color.g;
                float b = scrub_sprite.color.b;
                // Lerps from the current alpha rather than the starting one, so each step removes
                // a fraction of what remains.
                float a = Mathf.Lerp(scrub_sprite.color.a, 0, scrub_count);

                if (1f >= scrub_count)
                {
                    scrub_sprite.color = new Color(r, g, b, a);
                }
                else if (scrub_obj.GetComponent<Collider>().enabled)
                {
                    // Checks that run once the collider is off, pending or from later drag frames,
                    // skip this branch, so clear fires once unless the collider is re-enabled.
                    scrub_obj.GetComponent<Collider>().enabled = false;
                    scrub_sprite.color = new Color(r, g, b, 0);

                    if (clear != null)
                    {
                        clear.Invoke();
                    }
                }
            }
        }        
    }
}
