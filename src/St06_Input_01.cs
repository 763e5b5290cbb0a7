/*
 * Runs a cycling-digit puzzle. Each input object holds a counter that ToggleInput steps through 0
 * to input_max - 1, and the object's sprite number, colour, position or rotation is updated to
 * match, depending on mode. The codes 100 and 101 run the answer check and the reset instead. With
 * autocheck set, every step also runs the check, which joins the counters into a string, compares
 * it to answer_text, and fires clear or faild.
 */
using UnityEngine;
using UnityEngine.Events;

public class St06_Input_01 : MonoBehaviour
{
    /// <summary>
    /// Holds one counter per input object. It is allocated in Start, so it stays null until Start
    /// has run.
    /// </summary>
    public int[] input_num { get; set; }

    [SerializeField] private Mode mode;
    [SerializeField] private GameObject[] input_objs;
    [SerializeField] private SpriteController[] change_sprt;
    [SerializeField] private Vector3[] change_transform;
    [SerializeField] private Color[] change_color;
    public string answer_text;
    public int input_max;
    public bool autocheck;
    [SerializeField] private UnityEvent clear;
    [SerializeField] private UnityEvent faild;

    private void Start()
    {
        this.input_num = new int[input_objs.Length];
    }

    public void ToggleInput (int num)
    {
        AudioController.Play("comm_input_03");
        // Codes 100 and 101 are commands, not indices; any other value must be a valid index into
        // input_num.
        if (num == 100)
        {
            ToggleCheck();
        }
        else if (num == 101)
        {
            TenkeyReset();
        }
        else {
            // Wraps at input_max: with input_max 10, a counter at 9 steps back to 0.
            if (input_num[num] == input_max - 1) { input_num[num] = 0; }
            else { input_num[num]++; }

            ToggleElement(num);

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
            var sprt = input_objs[num].GetComponent<SpriteController>();
            sprt.ChangeNum(input_num[num]);
        }
        else if (mode == Mode.Color)
        {
            var sprite = input_objs[num].GetComponent<SpriteRenderer>();
            // The counter indexes the lookup array directly, so change_color and change_transform
            // need at least input_max entries in the modes that use them.
            sprite.color = change_color[input_num[num]];
        }
        else if (mode == Mode.Position)
        {
            var pos = input_objs[num].transform;
            pos.localPosition = change_transform[input_num[num]];
        }
        else if (mode == Mode.Rotation)
        {
            var rot = input_objs[num].transform;
            rot.localEulerAngles = change_transform[input_num[num]];
        }
    }

    public void TenkeyReset ()
    {
        for (int i = 0; i < input_num.Length; i++)
        {
            input_num[i] = 0;
        }

        for (int i = 0; i < input_objs.Length; i++)
        {
            if (mode == Mode.Sprite)
            {
                continue;
            }
            else if (mode == Mode.Color)
            {
                input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];
            }
            else if (mode == Mode.Position)
            {
                input_objs[i].transform.localPosition = change_transform[0];
            }
            else if (mode == Mode.Rotation)
            {
                input_objs[i].transform.localEulerAngles = change_transform[0];
            }
        }
    }
    
    public void ToggleCheck ()
    {
        string _result = string.Empty;
        for (int i = 0; i < input_num.Length; i++)
        {
            // Digits are appended with no separator, so counters {1, 0, 3} produce "103".
            _result += input_num[i];
        }
      
        if (_result == answer_text)
        {
            for (int i = 0; i < input_objs.Length; i++)
            {
                // Every input object must carry a Collider, since GetComponent returning null
                // would throw here.
                input_objs[i].GetComponent<Collider>().enabled = false;
            }
            clear.Invoke();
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
