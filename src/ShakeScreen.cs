/*
 * Replays a position tween shake_cnt times, restarting it every shake_speed seconds, and then
 * fires shake_event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(TweenPosition))]
public class ShakeScreen : MonoBehaviour
{
    public TweenPosition tween;
    public float shake_speed;
    public int shake_cnt;
    
    [SerializeField]
    UnityEvent shake_event;
    
    public void ShakeStart()
    {
        StartCoroutine(Shaking());
    }
    
    IEnumerator Shaking()
    {
        // The duration matches the wait below, so each run ends just as the next one restarts.
        tween.duration = shake_speed;
        
        for (int i = 0; i < shake_cnt; i++)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
            
            yield return new WaitForSeconds(shake_speed);
        }
        
        if (shake_event != null)
            shake_event.Invoke();
    }
}
