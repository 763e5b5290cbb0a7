/*
 * Counts device shakes on the accelerometer's x axis and fires shake_event once shake_max of them
 * are seen. A shake is a swing above sensitivity followed by a swing below its negative, and
 * shake_check remembers the first half.
 */
using UnityEngine;
using UnityEngine.Events;

public class Shake : MonoBehaviour
{
    float katamuki_x;
    float katamuki_y;
    int shake_cnt;
    bool shake_check;
    bool shake_clear;

    [SerializeField]
    UnityEvent shake_event;

    //揺らす程度
    public float sensitivity;

    //何回振ればクリアか
    public int shake_max;

    void Update()
    {
        if(shake_clear == false)
        {
            katamuki_x = Input.acceleration.x;
            katamuki_y = Input.acceleration.x;

            if(sensitivity < katamuki_x)
            {
                shake_check = true;
            }
            else if(sensitivity * -1 > katamuki_x && shake_check == true)
            {
                shake_cnt += 1;
                shake_check = false;
            }

            if (shake_cnt >= shake_max)
            {
                // Latches so that Update stops sampling and the event fires only once.
                shake_clear = true;
                shake_event.Invoke();
            }
        }
    }
}
