/*
 * Runs the same cycling-digit puzzle as St06_Input_01: per-object counters step through 0 to
 * input_max - 1, each object's sprite, colour, position or rotation follows its counter by mode,
 * and the joined counters are compared to answer_text. Unlike St06_Input_01, it plays no sound on
 * input. It also latches clear_flg after the first match, so later checks fire neither clear nor
 * faild.
 */
using UnityEngine;
using UnityEngine.Events;

public class St06_Input_02 : MonoBehaviour
{
    public int[] input_num { get; set; }

    [SerializeField] private Mode mode;
    [SerializeField] private GameObject[] input_objs;
    [SerializeField] private SpriteController[] change_sprt;
    [SerializeField] private Vector3[] change_transform;
    [SerializeField] private Color[] change_color;
    public string answer_text;
    public int input_max;
    public bool autocheck;
    /// <summary>
    /// Set once the answer matches and never cleared in this class, not even by TenkeyReset.
    /// </summary>
    private bool clear_flg;
    [SerializeField] private UnityEvent clear;
    [SerializeField] private UnityEvent faild;

    private void Start()
    {
        this.input_num = new int[input_objs.Length];
    }

    public void ToggleInput (int num)
    {
        // 100 runs the check and 101 resets; any other value indexes input_num and cycles that
        // counter.
        if (num == 100)
        {
            ToggleCheck();
        }
        else if (num == 101)
        {
            TenkeyReset();
        }
        else {
            // With input_max 4, a counter goes 0, 1, 2, 3 and then back to 0.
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
            // The counter value picks the entry directly, so the lookup arrays need at least
            // input_max entries.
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
                // Reset writes entry 0 of the lookup arrays, the look that matches a counter value
                // of 0.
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
        // Returns before building the string once solved, so autocheck calls after a clear do
        // nothing.
        if (clear_flg) { return; }
        for (int i = 0; i < input_num.Length; i++)
        {
            // Counters {2, 0, 1} concatenate to "201" for the comparison with answer_text.
            _result += input_num[i];
        }
      
        if (_result == answer_text)
        {
            for (int i = 0; i < input_objs.Length; i++)
            {
                input_objs[i].GetComponent<Collider>().enabled = false;
            }
            clear.Invoke();
            // Set after clear.Invoke, so a listener that calls ToggleCheck during the event still
            // passes the guard and re-runs the check.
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
