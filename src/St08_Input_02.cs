/*
 * Turns a row of input objects into a combination lock. Each press cycles one object's value from
 * 0 to input_max - 1 and shows it as a sprite number, colour, local position or local rotation,
 * depending on mode. The values are joined in object order and compared with answer_text. A match
 * disables every object's Collider, raises clear and sets clear_flg so later checks do nothing,
 * while a mismatch raises faild. Start must run before any input, since it sizes input_num to the
 * object count.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class St08_Input_02 : MonoBehaviour {

    public enum Mode
    {
        Sprite, Color, Position, Rotation
    }

    /// <summary>入力モード</summary>
    [SerializeField]
    private Mode mode;

    /// <summary>入力されるオブジェクト</summary>
    [SerializeField]
    private GameObject[] input_objs;

    /// <summary>SpriteRendererを操作する場合のテクスチャ切り替え時の対象Sprite</summary>
    [SerializeField]
    private SpriteController[] change_sprt;

    /// <summary>transform.localPosition or transform.localEulerAnglesを操作する場合のVector3</summary>
    [SerializeField]
    private Vector3[] change_transform;

    /// <summary>SpriteRendererを操作する場合のカラー切り替え時の対象カラー</summary>
    [SerializeField]
    private Color[] change_color;

    /// <summary>合致条件。「112」など</summary>
    public string answer_text;

    /// <summary>最大循環数</summary>
    public int input_max;

    /// <summary>自動能検査</summary>
    public bool autocheck;

    /// <summary>クリアフラグ。再実行しないハックのため</summary>
    private bool clear_flg;

    /// <summary>
    /// Current cycle value of each input object, in the same order as input_objs.
    /// </summary>
    public int[] input_num { get; set; }

    /// <summary>クリア時に呼ばれるUnityActionを入れる</summary>
    [SerializeField]
    private UnityEvent clear;

    /// <summary>失敗時に呼ばれるUnityActionを入れる</summary>
    [SerializeField]
    private UnityEvent faild;

    void Start()
    {
        input_num = new int[input_objs.Length];
    }

    /// <summary>
    /// トグルスイッチの入力
    /// </summary>
    /// <param name="num">管理番号と入力制限</param>
    public void ToggleInput(int num)
    {
        // 100 and 101 are reserved for check and reset; any other value is an index into
        // input_objs.
        if (num == 100)
        {
            ToggleCheck();
        }
        else if (num == 101)
        {
            TenkeyReset();
        }
        else
        {
            //MAXになったら戻す
            if (input_num[num] == input_max -1)
            {
                // Wrap around after the last value; with input_max 3 an object goes 0, 1, 2, 0.
                input_num[num] = 0;
            }
            else
            {
                input_num[num] += 1;   
            }
            ToggleElement(num);

            // With autocheck on, every toggle that leaves a non-matching combination raises faild.
            if (autocheck)
            {
                ToggleCheck();
            }
        }

    }

    private void ToggleElement(int num)
    {
        if (mode == Mode.Sprite)
        {
            SpriteController sprt = input_objs[num].GetComponent<SpriteController>();
            sprt.ChangeNum(input_num[num]);
        }
        else if (mode == Mode.Color)
        {
            SpriteRenderer color = input_objs[num].GetComponent<SpriteRenderer>();
            // change_color and change_transform are indexed by the cycle value, so they need at
            // least input_max entries.
            color.color = change_color[input_num[num]];
        }
        else if (mode == Mode.Position)
        {
            Transform pos = input_objs[num].transform;
            pos.localPosition = change_transform[input_num[num]];
        }
        else if (mode == Mode.Rotation)
        {
            Transform rot = input_objs[num].transform;
            rot.localEulerAngles = change_transform[input_num[num]];
        }
    }

    public void TenkeyReset()
    {
        for (int i = 0; i < input_num.Length; i++)
        {
            input_num[i] = 0;
        }

        //初期化
        for (int i = 0; i < input_objs.Length; i++)
        {
            // In Sprite mode only the counters are cleared and the objects keep their current
            // appearance; the other modes restore entry 0 of their array.
            if (mode == Mode.Sprite)
            {
                continue;
            }
            else if (mode == Mode.Color)
            {
                SpriteRenderer color = input_objs[i].GetComponent<SpriteRenderer>();
                color.color = change_color[0];
            }
            else if (mode == Mode.Position)
            {
                Transform pos = input_objs[i].transform;
                pos.localPosition = change_transform[0];
            }
            else if (mode == Mode.Rotation)
            {
                Transform rot = input_objs[i].transform;
                rot.localEulerAngles = change_transform[0];
            }
        }
    }

    public void ToggleCheck()
    {
        string input_text = string.Empty;

        // After a clear, checks return before building the text, so neither event fires again.
        if (clear_flg)
        {
            return;
        }

        for (int i = 0; i < input_num.Length; i++)
        {
            // Each value is appended as decimal text; values {1, 1, 2} give "112".
            input_text += input_num[i];
        }

        if (input_text == answer_text)
        {
            for (int i = 0; i < input_objs.Length; i++)
            {
                input_objs[i].GetComponent<Collider>().enabled = false;
            }
            clear.Invoke();
            clear_flg = true;
        }
        else
        {
            faild.Invoke();
        }
    }
}
