/*
 * Does the same answer check as the UILabel keyboard, but it reads and trims the uGUI Text itself
 * rather than a stored copy, so whatever the label shows is what gets judged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gimmic_Keyboard2 : MonoBehaviour
{
    /// <summary>
    /// ギミック用キーボードの処理を行うスクリプト
    /// </summary>
    public Text input_label;                        // 表示用のテキスト（カメラタッチの削除ギミック時の使用用）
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
        /// 決定ボタンのタッチ
        /// </summary>
		if (text != null){
            // The argument is only used as a null gate; the trim is applied to the label's current
            // text.
            input_label.text = input_label.text.TrimEnd( '\n', ' ', '　' );
        }
	}
    public void TextCheck(){
        /// <summary>
        /// 決定ボタンをタップしたとき
        /// ループで回して一致した場合
        /// </summary>
        if (input_label.text != null) {
            input_label.text = input_label.text.TrimEnd('\n', ' ', '　');
        }
        for (int i = 0; i < answer_text.Length; i++){
            if (input_label.text == answer_text[i] && clear != null) {
                clear.Invoke();
                return;
            }
        }
        if (faild != null){
            faild.Invoke();
            // On a miss the label is reset to init_text, so the next check compares init_text
            // unless new text is entered.
            input_label.text = init_text;
        }
    }
}
