/*
 * Collects digit taps into a string of up to input_max characters, shows one sprite for each
 * entered digit, and compares the string with answer_text on confirm. TenkeyInput sends codes 100
 * and 101 to TenkeyCheck and TenkeyReset, and appends every other code as a digit.
 */
using UnityEngine;

public class Gimmic_Tenkey : MonoBehaviour
{
	/// <summary>
	/// テンキー用なので、テンキーの数字5つ分までしか利用できない。
	/// </summary>
    public string input_text { get; set; }		// 決定用のテキスト
	public string answer_text;					// 判定する答えのテキスト
	public int input_max;						// テンキーの入力可能文字数
	public int input_cnt { get; set; }				// テンキー画面のボタンをタップするたびにカウント
	public GameObject[] tenkey_obj;				// テンキー用のボタン
	public GameObject[] display_num;			// ボタン入力後の表示確認用
	public bool autocheck;						// 入力した文字数で自動チェックを行うか
	[SerializeField]
	private UnityEngine.Events.UnityEvent clear;    // ギミック成功時の処理イベント
	[SerializeField]
	private UnityEngine.Events.UnityEvent faild;    // ギミック失敗時の処理イベント

	public void TenkeyInput( int num ) {
		/// <summary>
		/// テンキーの数字をタッチしたときの文字列
		/// </summary>
		if ( num == 100 ) {
			/// タップしたのが"決定"
			TenkeyCheck();
		} else if ( num == 101 ) {
			/// タップしたのが"消す"
			TenkeyReset();
		} else {
			/// タップしたのが数字
			if (input_cnt < input_max) {
				input_cnt += 1;
				// Appending an int to the string adds its decimal text, and a null starting string
				// acts as empty, so taps 4 then 7 give "47".
				input_text += num;
				NumberDisplay();
			}
			// With input_max 4, the fourth digit triggers the check at once, without a confirm
			// tap.
			if (autocheck && input_cnt == input_max) {
				TenkeyCheck();
			}
		}
	}
	public void TenkeyReset() {
		/// <summary>
		/// テンキー画面の"消す"をタッチした時
		/// カウントと表示もうんぬんもリセットする
		/// </summary>
		input_cnt = 0;
		input_text = string.Empty;
		for ( int j = 0; j < display_num.Length; j++ ) {
			display_num[j].GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	public void TenkeyCheck() {
		/// <summary>
		/// 決定をしたときの判定
		/// 判定で成功した場合は戻すボタンが出現(入力成功した場合はイベントトリガでブロック用のオブジェクトを消す)
		/// 失敗の場合は入力失敗の音を再生し、モードを通常に戻す
		/// </summary>
		if ( input_text == answer_text ) {
			clear.Invoke();
		} else {
			// Under autocheck a wrong entry is cleared before faild runs; otherwise the entry
			// stays until 101 is tapped.
			if ( autocheck ) {
				TenkeyReset();
			}
			faild.Invoke ();
		}
	}
	private void NumberDisplay() {
		/// <summary>
		/// 入力した文字を画像で表示する
		/// </summary>
		if (display_num.Length != 0)
		{
			for ( int j = 0; j < display_num.Length; j++ ) {
				display_num[j].GetComponent<SpriteRenderer>().enabled = false;
			}
			for ( int i = 0; i < input_cnt; i++ ) {
				int digit = int.Parse( input_text.Substring ( i, 1 ) );
				display_num[i].GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
