/*
 * Collects digit presses from a keypad into a string, lights one sprite per entered digit, and
 * compares the string with answer_text to raise the clear or faild event. TenkeyInput routes each
 * press: two reserved codes run the check or the reset, and any other value is appended while the
 * count is below input_max. With autocheck on, reaching input_max runs the check at once, and a
 * failed check then empties the input.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class St08_Input_01 : MonoBehaviour {

    /// <summary>テンキーオブジェクト</summary>
    public GameObject[] tenkey_obj;
    /// <summary>表示数字オブジェクト</summary>
    public GameObject[] display_num;

    /// <summary>正解の値</summary>
	public string answer_text;

    /// <summary>入力の最大数</summary>
	public int input_max;

    /// <summary>自動で最大数から答え合わせする。</summary>
	public bool autocheck;

    /// <summary>入力された文字</summary>
    public string input_text { get; set; }

    /// <summary>現在の入力した数</summary>
	public int input_cnt { get; set; }

    /// <summary>クリア時に呼ばれるUnityActionを入れる</summary>
	[SerializeField]
	private UnityEvent clear;

	/// <summary>失敗時に呼ばれるUnityActionを入れる</summary>
	/// <remarks>失敗時に呼ばれるUnityActionを入れる</remarks>
    [SerializeField]
	private UnityEvent faild;

	/// <summary>表示したい番号のテキスト・UI</summary>
	/// <remarks>最大桁数と同数にしてください</remarks>
	/// <param name="num">入力番号</param>
	public void TenkeyInput(int num)
    {
        // Codes 100 and 101 are reserved for the check and reset keys, so they are never appended
        // as digits.
        if (num == 100)
        {
            TenkeyCheck();
        }
        else if (num == 101)
        {
            TenkeyReset();
        }
        else
        {
            if (input_cnt < input_max)
            {
                input_cnt++;
                // The number is appended in its decimal text form; with answer_text "123", presses
                // 1, 2, 3 build "123" and match.
                input_text = input_text + num;
                NumberDisplay();
            }

            if (autocheck && input_cnt == input_max)
            {
                TenkeyCheck();
            }
        }
    }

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
            if (autocheck)
            {
                TenkeyReset();
            }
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

            // Display entries are indexed by digit position, so display_num needs at least
            // input_max elements.
            for (int i = 0; i < input_cnt; i++)
            {
                int digit = int.Parse(input_text.Substring(i, 1));
                display_num[i].GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
}
