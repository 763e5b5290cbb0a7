/*
 * Drives a combination puzzle made of tappable objects, each holding a value from 0 to input_max -
 * 1. A tap cycles one object's value and redraws it according to mode, and ToggleCheck joins all
 * the values into a digit string and compares it with answer_text. Start sizes input_num to match
 * input_objs, so it must run before any tap.
 */
using UnityEngine;

public class Gimmic_ToggleObject : MonoBehaviour
{
	public enum Mode {
		Sprite,
		Color,
		Position,
		Rotation
	}
	/// <summary>
	/// トグル用なので、トグルの数字5つ分までしか利用できない。
	/// </summary>
    public int[] input_num { get; set; }             // 決定用のテキスト
	public string answer_text;					// 判定する答えのテキスト
	public int input_max;						// トグルの入力可能文字数
	[SerializeField]
	private Mode mode;							// ギミックのモード
	[SerializeField]
	private GameObject[] input_objs;			// トグル用のボタン
	[SerializeField]
	private SpriteController[] change_sprt;		// スプライト情報を変更するもの
	[SerializeField]
	private Vector3[] change_transform;			// 座標情報を変更するもの
	[SerializeField]
	private Color[] change_color;				// 色情報を変更
	public bool autocheck;						// 入力した文字数で自動チェックを行うか
	[SerializeField]
	private UnityEngine.Events.UnityEvent clear;    // ギミック成功時の処理イベント

	private void Start() {
		input_num = new int[input_objs.Length];
	}

	public void ToggleInput( int num ) {
		/// <summary>
		/// トグルオブジェクトをタップしたときの数値変化処理
		/// </summary>
		/// タップ音
		AudioController.Play("common_btn02");

		if ( num == 100 ) {
			/// タップしたのが"決定"
			ToggleCheck();
		} else if ( num == 101 ) {
			/// タップしたのが"消す"
			TenkeyReset();
		} else {
			/// タップしたのが数字
			input_num[num] = (input_num[num] == input_max - 1) ? 0 : input_num[num] + 1;
			ToggleElement( num );
			if (autocheck) {
				ToggleCheck();
			}
		}
	}
	private void ToggleElement( int num ) {
		/// <summary>
		/// トグルのモードに合わせて情報を変更する
		/// </summary>
		if (mode == Mode.Sprite) {
			SpriteController sprite = input_objs[num].GetComponent<SpriteController>();
			sprite.ChangeNum(input_num[num]);
		} else if (mode == Mode.Color) {
			SpriteRenderer col = input_objs[num].GetComponent<SpriteRenderer>();
			col.color = change_color[input_num[num]];
		} else if (mode == Mode.Position) {
			Transform pos = input_objs[num].transform;
			pos.localPosition = change_transform[input_num[num]];
		} else if (mode == Mode.Rotation) {
			Transform rot = input_objs[num].transform;
			// Rotation mode reuses change_transform and reads its vectors as local Euler angles.
			rot.localEulerAngles = change_transform[input_num[num]];
		}
	}
	public void TenkeyReset() {
		/// <summary>
		/// テンキー画面の"消す"をタッチした時
		/// カウントと表示もうんぬんもリセットする
		/// </summary>
		for ( int i = 0; i < input_num.Length; i++ ) {
			input_num[i] = 0;
		}
		for (int j = 0; j < input_objs.Length; j++) {
			// In Sprite mode the values are zeroed but the sprites are not redrawn.
			if (mode == Mode.Sprite) {
			} else if (mode == Mode.Color) {
				SpriteRenderer col = input_objs[j].GetComponent<SpriteRenderer>();
				col.color = change_color[0];
			} else if (mode == Mode.Position) {
				Transform pos = input_objs[j].transform;
				pos.localPosition = change_transform[0];
			} else if (mode == Mode.Rotation) {
				Transform rot = input_objs[j].transform;
				rot.localEulerAngles = change_transform[0];
			}
		}
	}
	public void ToggleCheck() {
		/// <summary>
		/// 決定をしたときの判定
		/// 判定で成功した場合は戻すボタンが出現(入力成功した場合はイベントトリガでブロック用のオブジェクトを消す)
		/// 失敗の場合は入力失敗の音を再生し、モードを通常に戻す
		/// </summary>
		string str = string.Empty;
		for ( int i = 0; i < input_num.Length; i++ ){
			// Values [2, 0, 1] give "201". There is no fail event, so a mismatch leaves the puzzle
			// as it is.
			str += input_num[i];
		}
		if ( str == answer_text ) {
			for (int j = 0; j < input_objs.Length; j++) {
				// Colliders are turned off before clear runs, so the solved objects take no
				// further taps.
				input_objs[j].GetComponent<Collider>().enabled = false;
			}
			clear.Invoke();
		}
	}
}
