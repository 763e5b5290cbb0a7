/*
 * Turns keypad presses into a weighted sum and checks the sum's decimal text against answer_text.
 * TenkeyInput treats code 100 as a check and 101 as a reset. Any other code counts a press up to
 * input_max, adds that key's weight and lights one marker per press. TenkeyCheck disables every
 * key collider and fires clear on a match; otherwise it fires faild, resetting first when
 * autocheck is on.
 */
using UnityEngine;
using UnityEngine.Events;

public class St04_Input : MonoBehaviour
{
    public string input_text { get; set; }
    public int math_input { get; set; }
    public int input_cnt { get; set; }

    public GameObject[] tenkey_obj;
    public GameObject[] display_num;

    public string answer_text;
    public int input_max;
    public bool autocheck;

    [SerializeField]
    private UnityEvent clear;
    [SerializeField]
    private UnityEvent faild;

    public void TenkeyInput(int num)
    {
        switch (num)
        {
            //3,5,7 = 10000 // 2,8 = 5
            case 100:
                TenkeyCheck();
                break;
            case 101:
                TenkeyReset();
                break;
            default:
                // A press is counted only while input_cnt is below input_max; NumberDisplay then
                // lights input_cnt markers.
                if (input_cnt < input_max)
                {
                    input_cnt++;
                    // For example, keys 3, 2, 0 give 10000+5+1 = 10006. Codes not listed here,
                    // such as 9, count as a press but add nothing.
                    if (num == 3 || num == 5 || num == 7)
                        math_input += 10000;
                    else if (num == 2 || num == 8)
                        math_input += 5;
                    else if (num == 0 || num == 1 || num == 4 || num == 6)
                        math_input += 1;
                    NumberDisplay();
                }
                // Once the count sits at input_max, each further press re-runs the check because
                // input_cnt stays equal.
                if (autocheck && input_cnt == input_max)
                {
                    TenkeyCheck();
                }
                break;
        }
    }

    public void TenkeyReset()
    {
        input_cnt = 0;
        input_text = string.Empty;
        math_input = 0;

        for (int i = 0; i < display_num.Length; i++)
        {
            display_num[i].GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void TenkeyCheck()
    {
        // The int turns into plain decimal text, so 10006 becomes "10006".
        input_text = string.Empty + math_input;
        if (input_text == answer_text)        //正解なら
        {
            for (int i = 0; i < tenkey_obj.Length; i++)
            {
                // On success the keys' colliders are disabled, so no more digits can be tapped.
                tenkey_obj[i].GetComponent<Collider>().enabled = false;
            }

            clear.Invoke();
        }
        else
        {
            // The reset runs before faild, so listeners see the count and sum already cleared.
            if (autocheck)
                TenkeyReset();
            faild.Invoke();
        }
    }

    private void NumberDisplay()
    {
        if (display_num.Length != 0)
        {
            for (int i = 0; i < display_num.Length; i++)
            {
                display_num[i].GetComponent<SpriteRenderer>().enabled = false;
            }

            // display_num needs at least input_max entries, since the index runs up to
            // input_cnt-1.
            for (int i = 0; i < input_cnt; i++)
            {
                display_num[i].GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
}
