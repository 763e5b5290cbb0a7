/*
 * Turns a two-finger pinch into zoom_value, a signed step clamped to -1..1 that is public for
 * other code to read. backdist holds the finger distance from the last handled frame, so each
 * frame where both fingers move measures only the change since then.
 */
using UnityEngine;

public class Pinch : MonoBehaviour
{
    public GameObject pinch_target;

    private float backdist; //1回前のフレームのタッチ距離を格納する
    private float newdist;  //最新のフレームのタッチ距離を格納する
    public float zoom_value;
    private float zoom_speed = 500f; //ピンチ倍率

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount >= 2)   // タッチしている指が2本なら
        {
            Touch t1 = Input.GetTouch(0);    //手前（0）のタッチを取得
            Touch t2 = Input.GetTouch(1);    //2本目（1）を取得

            if (t1.phase == TouchPhase.Began || t2.phase == TouchPhase.Began)    //どっちかが指が触れたなら
            {
                // バックアップに現在の２点間の距離をセット
                backdist = Vector2.Distance(t1.position, t2.position);
            }
            else if (t1.phase == TouchPhase.Moved && t2.phase == TouchPhase.Moved)   //両方の指が動いたら
            {
                // 今フレームの距離から前のフレームの距離を引いた値に
                // ピンチの大きさに応じた任意の値（speed）をかけて、
                // オブジェクトのスケールを変更する
                newdist = Vector2.Distance(t1.position, t2.position);
                // Spreading the fingers makes newdist larger, so the value is positive; a distance
                // going from 300 to 350 pixels gives (300 - 350) / 500 * -1 = 0.1.
                zoom_value = (backdist - newdist) / zoom_speed * -1;
                backdist = newdist;

                if(zoom_value >= 1)
                {
                    zoom_value = 1;
                }
                else if(zoom_value <= -1 )
                {
                    zoom_value = -1;
                }
            }
            else if (t1.phase == TouchPhase.Ended || t2.phase == TouchPhase.Ended)  //どっちかの指が離れたなら
            {
                // Between moving frames zoom_value keeps its last value; it only goes back to 0
                // here, when a finger lifts.
                zoom_value = 0;
            }
        }
    }
}
