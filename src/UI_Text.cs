/*
 * Shows a TextEvent's text in an NGUI label, either one character at a time or all at once.
 * TextRebuild first wraps each tag's target text in the tag's markup, TextLineSplit cuts the
 * result at newlines, and TextScroll writes each line with a per-character delay that wait markup
 * can change. The coroutine property holds the running line scroll so a new show or a skip can
 * stop it. text_completed is false while text is showing and is read by TextScroll, which stops as
 * soon as it turns true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class UI_Text : MonoBehaviour
{
	public UILabel text_labels;
	float default_wait = 0.01f;
	
	public string text_gimmic {get;set;}
	public TextEvent now_event {get;set;} 
	public System.Collections.IEnumerator coroutine {get;set;}
	public bool text_completed = true;

	public IEnumerator TextScrollShow(UILabel label,TextEvent text_event,int text_num)
	{
		List<string> temp_text = new List<string>();
		text_gimmic = string.Empty;
		string rebuild_text = TextRebuild(text_event.parameters[text_num]);
		temp_text = TextLineSplit(rebuild_text);
		label.text = string.Empty;
		text_completed = false;

		// Stops the line scroll left from an earlier show, which would otherwise keep appending to
		// the label.
		if(coroutine != null)
		{
			StopCoroutine(coroutine);
		}
		for(int i = 0;i < temp_text.Count;i++)
		{
			coroutine = TextScroll(label,temp_text[i]);
			// Each line finishes before the next starts, and a newline is added between lines but
			// not after the last.
			yield return StartCoroutine(coroutine);
			if(i != temp_text.Count -1)
			{
				label.text = label.text + "\n";
			}
		}
		text_completed = true;

	}

	/// <summary>
	/// スキップテキストを表示する。
	/// </summary>
	/// <param name="label">ラベル</param>
	/// <param name="text_event">テキスト情報</param>
	public void TextSkipShow(UILabel label,TextEvent text_event,int text_num)
	{
		//ギミック取得用
		text_gimmic = string.Empty;

		// With skip set, wait tags are dropped, so the whole text is written at once with no wait
		// markup in it.
		string rebuild_text = TextRebuild(text_event.parameters[text_num],true);

		label.text = string.Empty;

		text_completed = false;
		
		// Stopping the scroll first keeps it from appending characters after the full text is set.
		StopCoroutine(coroutine);

		label.text = rebuild_text;
		
		text_completed = true;
	}

	/// <summary>
	/// コルーチンを停止する。
	/// </summary>
	public void StopScroll()
	{
		StopCoroutine(coroutine);
	}

	/// <summary>
	/// テキスト情報からスプリクト用のテキストを生成する。
	/// </summary>
	/// <param name="param">パラメータ</param>
	/// <param name="skip">スキップモードかどうか</param>
	/// <returns>対象テキスト</returns>
	private string TextRebuild(TextParameter param,bool skip = false)
	{
		string rebuild_text = param.text;
		
		string before = string.Empty;
		string after = string.Empty;

		List<string> temp_text = new List<string >();
		List<string> temp_rebuild_text = new List<string >();

		for(int i = 0;i < param.tags.Count;i++)
		{
			
			// A target "a/b" marks a only where it stands inside b; without a slash both parts are
			// the same. For target "cat/black cat" and code "[ff0000]", "black cat" becomes "black
			// [ff0000]cat[-]".
			if(param.tags[i].target.Contains("/"))
			{
				int one_separate = param.tags[i].target.IndexOf("/");
				before = param.tags[i].target.Substring(0,one_separate);
				after = param.tags[i].target.Substring(one_separate + 1);
			}
			else
			{
				before = param.tags[i].target;
				after = param.tags[i].target;
			}

			//ギミックの場合

			if(!param.tags[i].tag_code.Contains("["))
			{
				// A code without '[' is not markup; it is kept in text_gimmic, and a later such
				// tag replaces an earlier one.
				text_gimmic = param.tags[i].tag_code;
			}
			else if(param.tags[i].tag_code.Contains("[w"))
			{
				if(!skip)
				{
					// The marked text becomes code + text + "[/w]", so TextScroll goes back to the
					// default wait after it.
					string waitcode = before.Insert(0,param.tags[i].tag_code);
					waitcode = waitcode.Insert(waitcode.Length,"[/w]");
					temp_text.Add(after);
					temp_rebuild_text.Add(after.Replace(before,waitcode));
				}
			}
			else
			{
				//コードを当てはめて書き換える。
				string codetext = before.Insert(0,param.tags[i].tag_code);
				codetext = codetext.Insert(codetext.Length,"[-]");
				temp_text.Add(after);
				temp_rebuild_text.Add(after.Replace(before,codetext));
			}
		}

		// Replacements run in tag order over the whole text, so every occurrence of each context
		// string is marked, and a later tag sees the markup of earlier ones.
		for(int i = 0;i < temp_rebuild_text.Count;i++)
		{
			if(temp_rebuild_text.Count != 0)
			{
				rebuild_text = rebuild_text.Replace(temp_text[i],temp_rebuild_text[i]);
			}
		}
		return rebuild_text;
	}

	/// <summary>
	/// テキストを切り分ける。
	/// </summary>
	/// <param name="split_text">切り分ける前テキスト</param>
	private List<string> TextLineSplit(string split_text)
	{

		List<string> temp_text = new List<string>();
		// Text with no newline gives one item, and a trailing newline gives an empty last item.
		while(split_text.IndexOf("\n") != -1)
		{
			int target = split_text.IndexOf("\n");
			temp_text.Add(split_text.Substring(0,target));

			split_text = split_text.Remove(0,target + 1);
		}
		temp_text.Add(split_text.Substring(0,split_text.Length));
		return temp_text;
	}

	/// <summary>
	/// テキストをスクロールさせる。
	/// </summary>
	/// <param name="label">ラベル</param>
	/// <param name="scroll_text">スクロール対象テキスト</param>
	/// <returns>コルーチン</returns>
	IEnumerator TextScroll(UILabel label,string scroll_text)
	{
		float wait_time = default_wait;

		for(int i = 0; i < scroll_text.Length ; i++)
		{
			if(!text_completed)
			{
				// A '[' with no later ']' is no tag, so it is written as a plain character.
				if(scroll_text[i] == '[' && scroll_text.IndexOf("]",i) != -1)
				{
					string remove_text = scroll_text.Remove(0,i);
					// Takes the tag up to its first ']' after i; the next line moves i to that ']'
					// so the loop resumes after the tag.
					string gimmic = remove_text.Substring(0,remove_text.IndexOf("]") + 1);

					i += gimmic.Length - 1;

					if(gimmic.Contains("[w"))
					{
						Regex removetext = new Regex(@"[^0-9.]");
						// Strips everything but digits and dots, so "[w0.05]" gives a wait of 0.05
						// seconds; if parsing fails, TryParse sets wait_time to 0.
						float.TryParse(removetext.Replace(gimmic,string.Empty),out wait_time);
					}
					else if(gimmic.Contains("[/w"))
					{
						wait_time = default_wait;
					}
					else
					{
						// Other tags, such as the "[-]" closers from TextRebuild, are appended
						// whole and without a wait, since only plain characters pause.
						label.text = label.text + gimmic;
					}
				}
				else
				{
					label.text = label.text + scroll_text[i];
					yield return new WaitForSeconds(wait_time);
				}
			}
			else
			{
				break;
			}
		}
	}

}
