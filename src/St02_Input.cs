/*
 * Runs a combination-style puzzle where each input object holds a value that cycles from 0 to
 * input_max-1. ToggleInput advances one value, updates that object's sprite, color, position or
 * rotation according to mode, and may check the answer at once. ToggleCheck joins all values into
 * a string and compares it with answer_text. A match disables the colliders, fires clear and
 * latches clear_flg so later checks do nothing. Start must run first, because it allocates
 * input_num.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class St02_Input : MonoBehaviour
{
    [SerializeField]
    private Mode mode = Mode.Sprite;
    [SerializeField]
    private GameObject[] input_objs;
    [SerializeField]
    private SpriteController[] change_sprt;
    [SerializeField]
    private Vector3[] change_transform;
    [SerializeField]
    private Color[] change_color;
    public string answer_text;
    public int input_max;
    public bool autocheck = false;
    private bool clear_flg;
    [SerializeField]
    private UnityEvent clear;
    [SerializeField]
    private UnityEvent faild;
    public int[] input_num { get; set; }
    // Start is called before the first frame update
    void Start()
    {
        // One slot per input object, all starting at 0.
        input_num = new int[input_objs.Length];
        
    }
    public void ToggleInput(int num)
    {
        // 100 and 101 are reserved for check and reset. Any other num indexes input_num directly.
        if(num == 100)
        {
            ToggleCheck();
        }
        else if(num == 101)
        {
            TenkeyReset();
        }
        else
        { 
            // Wraps around, so with input_max 3 a value goes 0, 1, 2, 0.
            if (input_num[num] == input_max - 1)
            {
                input_num[num] = 0;
            }
            else
            {
                input_num[num]++;
            }
            ToggleElement(num);
            if(autocheck)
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
            SpriteRenderer sp = input_objs[num].GetComponent<SpriteRenderer>();
            // The current value indexes change_color, so that array needs at least input_max
            // entries, as change_transform does below.
            sp.color = change_color[input_num[num]];
        }
        else if(mode == Mode.Position)
        {
            Transform tf = input_objs[num].transform;
            tf.localPosition= change_transform[input_num[num]];
        }
        else if (mode == Mode.Rotation)
        {
            Transform tf = input_objs[num].transform;
            tf.localEulerAngles = change_transform[input_num[num]];
        }
    }

    public void TenkeyReset()
    {
        for(int i = 0; i < input_num.Length; i++)
        {
            input_num[i] = 0;
        }
        for(int i = 0; i < input_objs.Length; i++)
        {
            // In Sprite mode only the stored values are zeroed, and the sprites are left as they
            // are.
            if(mode == Mode.Sprite)
            {
                continue;
            }
            else if(mode == Mode.Color)
            {
                input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];
            }
            else if(mode==Mode.Position)
            {
                input_objs[i].transform.localPosition = change_transform[0];
            }
            else if (mode == Mode.Rotation)
            {
                input_objs[i].transform.localEulerAngles = change_transform[0];
            }
        }
    }

    public void ToggleCheck()
    {
        string inputtxt = string.Empty;
        if(clear_flg)
        {
            return;
        }
        for (int i = 0; i < input_num.Length; i++)
        {
            // Values join without separators, so {1, 0, 2} gives "102".
            inputtxt += input_num[i];
        }
        if (inputtxt == answer_text)
        {
            for(int i = 0; i < input_objs.Length; i++)
            {
               // GetComponent returns null here for any input object without a Collider.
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
    public enum Mode
    {
        Sprite,
        Color,
        Position,
        Rotation
    }
}
