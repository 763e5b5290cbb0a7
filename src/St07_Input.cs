/*
 * A keypad handler where buttons call TenkeyInput with a digit, 100 to submit or 101 to clear.
 * Digits append to input_text up to input_max and light one display sprite each. TenkeyCheck
 * compares the text with answer_text and fires clear or faild; with autocheck on, the last digit
 * triggers the check and a wrong entry resets first.
 */
using UnityEngine;
using UnityEngine.Events;

public class St07_Input : MonoBehaviour
{
    public GameObject[] tenkey_obj;
    public GameObject[] display_num;
    public string answer_text;
    public int input_max;
    public bool autocheck;

    //クリア表示イベント
    [SerializeField]
    private UnityEvent clear;
    //失敗イベント
    [SerializeField]
    private UnityEvent faild;

    //入力した番号
    public string input_text
    {
        get;set;
    }
    //入力した桁数
    public int input_cnt
    {
        get; set;
    }
    public void TenkeyInput(int num)
    {
        if (num == 100)
        {
            //決定ボタン
            TenkeyCheck();
        }
        else if(num==101)
        {
            //初期化
            TenkeyReset();
        }
        else
        {
            // Digits past input_max are dropped, so input_text stays at most input_max characters.
            if (input_cnt < input_max)
            {
                input_cnt++;
                // Appending an int adds its text form: "12" + 3 gives "123".
                input_text += num;
                NumberDisplay();
            }

            if (autocheck == true && input_cnt == input_max)
            {
                TenkeyCheck();
            }
        }
    }
    //初期化
    public void TenkeyReset()
    {
        input_cnt = 0;
        input_text = string.Empty;
        for (int i = 0; i < display_num.Length; i++)
        {
            display_num[i].GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void TenkeyCheck()
    {
        if (input_text == answer_text)
        {
            clear.Invoke();
        }
        else
        {
            // Resetting before faild runs means failure listeners see an empty input and hidden
            // sprites.
            if (autocheck == true)
            {
                TenkeyReset();
            }
            faild.Invoke();
        }
    }
    //数値表現
    void NumberDisplay()
    {
        if (display_num.Length != 0)
        {
            for (int i = 0; i < display_num.Length; i++)
            {
                display_num[i].GetComponent<SpriteRenderer>().enabled = false;
            }
            // The first input_cnt sprites are shown, so display_num needs at least input_max
            // entries.
            for (int i = 0; i < input_cnt; i++)
            {
                int num = int.Parse(input_text.Substring(i, 1));
                display_num[i].GetComponent<SpriteRenderer>().enabled = true;
            }
        }

    }
}
