/*
 * Turns mouse callbacks on this object's collider into inspector-set UnityEvents for press,
 * release, hold, exit and double click. state_flg records a press here that is still held.
 * dubclick_flg is set by a press and cleared by DubCheck after 0.1 seconds, and it decides whether
 * the next press counts as a double click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UnityEventTrigger : MonoBehaviour
{
	//押した時
    [SerializeField]
    UnityEngine.Events.UnityEvent On_Press;
    //離した時
    [SerializeField]
    UnityEngine.Events.UnityEvent On_Release;
    //ホールド中
    [SerializeField]
    UnityEngine.Events.UnityEvent On_Hold;
    //出た時
    [SerializeField]
    UnityEngine.Events.UnityEvent On_Exit;
    //ダブルクリック時
    [SerializeField]
    UnityEngine.Events.UnityEvent On_DubClick;

    //ホールド状態かどうか
    private bool state_flg;
    //ダブルクリックかどうか
    private bool dubclick_flg;    
    //ダブルクリック判定のタイマー
    private IEnumerator dub_check;
    
    void OnMouseDown()
    {
        if(!state_flg)
        {
            state_flg = true;
        }

        OnDubClick();
        // Each press restarts the timer, so an earlier press's timer can't clear the flag early.
        if(dub_check != null)
        {
            StopCoroutine(dub_check);
        }
        dub_check = DubCheck();
        StartCoroutine(dub_check);
    }

    void OnMouseUp()
    {
        if(state_flg)
        {
            state_flg = false;
        }
        On_Release.Invoke();
    }

    void OnMouseOver()
    {
        // OnMouseOver runs every frame the pointer is over the collider, so On_Hold fires on each
        // such frame while held.
        if(state_flg)
        {
            On_Hold.Invoke();
        }
    }

    void OnMouseExit()
    {
        // Leaving while held ends the hold, so moving back over the object does not resume
        // On_Hold.
        if(state_flg)
        {
            state_flg = false;
            On_Exit.Invoke();
        }
    }

    /// <summary>
    /// A press within 0.1 seconds of the one before fires On_DubClick instead of On_Press and
    /// clears the flag, so a third quick press counts as a single press again.
    /// </summary>
    void OnDubClick()
    {
        if(!dubclick_flg)
        {
            dubclick_flg = true;
            On_Press.Invoke();
        }
        else
        {
            dubclick_flg = false;
            On_DubClick.Invoke();
        } 

    }

    IEnumerator DubCheck()
    {
        yield return new WaitForSeconds(0.1f);
        dubclick_flg = false;
    }
}
