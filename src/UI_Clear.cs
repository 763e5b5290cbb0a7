/*
 * Runs the stage-clear animation as coroutines over NGUI tweens on a dark backdrop, the clear
 * button and two side decorations. Init makes the backdrop and button transparent, and ClearShow
 * fades them in, opens the decorations and then enables the button's collider. ClearHide_A closes
 * the decorations and fades the button out using the from positions ClearShow stored, so it must
 * run after ClearShow. ClearHide_B then waits and resets the backdrop tween.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージクリアのスクリプト
/// </summary>
public class UI_Clear : MonoBehaviour {

	public GameObject obj;
	public GameObject bases;
	public GameObject btn_clear;
	public GameObject deco_left;
	public GameObject deco_right;

	public void Init(){
		bases.GetComponent<UI2DSprite>().color = new Color(0f,0f,0f,0f);
		btn_clear.GetComponent<UI2DSprite>().color = new Color(1f,1f,1f,0f);
	}

	public IEnumerator ClearShow(float time=-1){
		//初期化
		TweenAlpha clear_base = bases.GetComponent<TweenAlpha>();
		TweenAlpha clear_tween = btn_clear.GetComponent<TweenAlpha>();
		TweenPosition _left = deco_left.GetComponent<TweenPosition>();
		TweenPosition _right = deco_right.GetComponent<TweenPosition>();
		
		obj.SetActive(true);

		//黒背景
		clear_base.PlayForward();
		// Each of the next two waits uses the backdrop tween's duration.
		yield return new WaitForSeconds(clear_base.duration);
		
		//クリア文字
		AudioController.Play ("stage_clear");
		clear_tween.PlayForward();
		yield return new WaitForSeconds(clear_base.duration);


		//金銀飾りフルオープン
		_left.from = deco_left.transform.localPosition;
		_right.from = deco_right.transform.localPosition;
		_left.PlayForward();
		_right.PlayForward();
		
		//背景再表示
		_left.GetComponent<TweenAlpha>().PlayForward();
		_right.GetComponent<TweenAlpha>().PlayForward();
		
		//金表示固定されるまでウェイト
		yield return new WaitForSeconds(_left.duration);
		// The button's collider is switched on only after the decorations have finished moving.
		btn_clear.GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>
	/// クリアの飾り閉じ
	/// クリア文字のアルファ
	/// </summary>
	/// <param name="time">Time.</param>
	public IEnumerator ClearHide_A(float time=-1){
		//引数がない場合はランダムの秒数
		float min = PlayerPrefs.GetFloat("fade_min", 1.4f);
		float max = PlayerPrefs.GetFloat("fade_max", 2.0f);

		TweenPosition _left = deco_left.GetComponent<TweenPosition>();
		TweenPosition _right = deco_right.GetComponent<TweenPosition>();

		// The targets must be set before from is overwritten below, because they read the from
		// values ClearShow stored. For example, with left.from.x at -50 and right.from.x at 50,
		// left moves to x 50 and right moves to x -50.
		_left.to = new Vector3(_right.from.x, _left.from.y, _left.from.z);
		_right.to = new Vector3(_left.from.x, _right.from.y, _right.from.z);

		_left.from = _left.transform.localPosition;
		_right.from = _right.transform.localPosition;		
		_left.ResetToBeginning();
		_right.ResetToBeginning();
		
		_left.PlayForward();
		_right.PlayForward();
		
		//飾りのアルファを戻す
		_left.GetComponent<TweenAlpha>().PlayReverse();
		_right.GetComponent<TweenAlpha>().PlayReverse();

		//飾りが閉じるまでウェイト
		yield return new WaitForSeconds(_left.duration);
		
		// -1 is the sentinel for no argument, in which case the fade time is drawn from the
		// PlayerPrefs range, 1.4 to 2.0 seconds by default. Any other value, including 0, is used
		// as given.
		if(time == -1f){
			time = Random.Range(min,max);
			btn_clear.GetComponent<TweenAlpha>().duration = time;
		}else{
			btn_clear.GetComponent<TweenAlpha>().duration = time;
		}

		//クリア文字消す
		btn_clear.GetComponent<TweenAlpha>().from = 1f;
		btn_clear.GetComponent<TweenAlpha>().to = 0f;
		btn_clear.GetComponent<TweenAlpha>().ResetToBeginning();
		btn_clear.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(time);
	}

	/// <summary>
	/// ウェイト後に背景暗闇のアルファを初期化
	/// </summary>
	/// <param name="time">Time.</param>
	public IEnumerator ClearHide_B(float time=-1){
		//引数がない場合はランダムの秒数
		float min = PlayerPrefs.GetFloat("wait_min", 0.2f);
		float max = PlayerPrefs.GetFloat("wait_max", 0.4f);

		// Uses the same -1 sentinel as ClearHide_A, with a default range of 0.2 to 0.4 seconds.
		if(time == -1f){
			time = Random.Range(min,max);
		}

		yield return new WaitForSeconds(time);		
		// Returns the backdrop's alpha tween to its starting point, ready for the next ClearShow.
		bases.GetComponent<TweenAlpha>().ResetToBeginning();
	}
}
