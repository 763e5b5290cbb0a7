/*
 * Checks a typed answer for a keyboard puzzle: TextInput stores the entered text, and TextCheck
 * compares it with each accepted answer, firing clear on a match or faild on a miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gimmic_Keyboard : MonoBehaviour
{
	/// <summary>
    /// ギミック用キーボードの処理を行うスクリプト
    /// </summary>
    public UILabel input_label;                     // 表示用のテキスト（カメラタッチコライダーでの使用用）
    private string input_text;                      // 決定用のテキスト
	public string init_text;                        // 初期値及び入力失敗時のテキスト
	public string[] answer_text;                    // 判定する答えのテキスト
	[SerializeField]
	private UnityEngine.Events.UnityEvent clear;	// ギミック成功時の処理イベント
	[SerializeField]
	private UnityEngine.Events.UnityEvent faild;    // ギミック失敗時の処理イベント

	public void InitInput(){
        /// <summary>
        /// アプリ起動時に一度だけ行う初期化処理
        /// 表示文字を空で初期化
        /// </summary>
        input_label.text = string.Empty;
	}
	public void TextInput( string text ){
        /// <summary>
        /// テキストの入力
        /// </summary>
        if (text != null){
            // Trailing newlines, half-width spaces and full-width spaces are stripped, so "abc \n"
            // is stored as "abc". A null argument leaves the previous entry in place.
            input_text = text.TrimEnd( '\n', ' ', '　' );
        }
	}
    public void TextCheck(){
        /// <summary>
        /// 決定ボタンをタップしたとき
        /// ループで回して一致した場合
        /// </summary>
        if (input_text != null){
            input_text = input_text.TrimEnd( '\n', ' ', '　' );
        }
        for (int i = 0; i < answer_text.Length; i++){
            // A match only counts when clear is assigned; otherwise the loop keeps going and the
            // fail branch is reached.
            if (input_text == answer_text[i] && clear != null) {
                clear.Invoke();
                return;
            }
        }
        if (faild != null){
            faild.Invoke();
            input_label.text = init_text;
            input_label.GetComponent<UIInput>().value = string.Empty;
        }
    }
}
