/*
 * Opens share pages for a chosen network, with OnSNS dispatching on type. The Twitter and LINE
 * paths post type and field to a share/str.php endpoint, and SuccessFull puts the returned text
 * into that network's URL template and opens it. SuccessFull reads type only after the download
 * finishes, so the public overloads set type before they start the request. Share posts only field
 * and logs the reply.
 */
using UnityEngine;
using System.Collections;

public class Social : MonoBehaviour {

	public enum SNSType{
		Twitter,
		LINE,
		LINE_FRIENDS,
		FaceBook,
		All,
	}

	public SNSType type;
	/// <summary>
	/// Sent as the "com" form field whenever no explicit number is passed in.
	/// </summary>
	public int field;

	/// <summary>
	/// Templates whose {0} receives the URL-escaped server text; the empty ones make FaceBook open
	/// nothing.
	/// </summary>
	public struct URL{
		public const string Twitter = "https://twitter.com/intent/tweet?&text={0}";
		public const string LINE = "http://line.me/R/msg/text/?{0}";
		public const string LINE_FRIENDS = "";
		public const string FaceBook = "";

	}

	void Start()
	{
		Init();
	}

	void Init()
	{
	}

	/// <summary>
	/// Posts the network name as "type" and the number as "com"; on an error the message is logged
	/// and nothing is opened.
	/// </summary>
	IEnumerator IGetText(string downloadurl,int _field,string _type) {

		WWWForm form = new WWWForm();
		form.AddField("type", _type);
		form.AddField("com",_field);
		
		using (WWW www = new WWW(downloadurl,form)) {
			yield return www;
			
			try{
				if (www.isDone && string.IsNullOrEmpty(www.error)) {
					SuccessFull(www.text);
				} else {
					Debug.Log(www.error);
					yield break;
				}	
			}catch(System.Exception e){
				
				Debug.LogError(e.Message);
				yield break;
			}
		}
	}

	public void OnSNS()
	{
		// Both side effects run before the dispatch, whatever type is.
		AdInterstitial.IsExclusion=true;

		AudioController.Play("btn");
		
		switch (type) {
		case SNSType.Twitter:
			Twitter();
			break;
		case SNSType.LINE:
			LINE();
			break;
		case SNSType.LINE_FRIENDS:
			LINEFriends();
			break;
		case SNSType.FaceBook:
			FaceBook();
			break;

		case SNSType.All:
		Share();
			break;
		default:
			break;
		}
	}

	void Twitter()
	{
		string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "share/str.php");
		StartCoroutine(IGetText(texturl,field,"twitter"));
	}

	public void Twitter(int _field)
	{
		string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "share/str.php");
		type=SNSType.Twitter;
		StartCoroutine(IGetText(texturl,_field,"twitter"));
	}


	void LINE()
	{
		string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "share/str.php");
		StartCoroutine(IGetText(texturl,field,"line"));
	}

	public void LINE(int _field)
	{
		string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "share/str.php");
		type=SNSType.LINE;
		StartCoroutine(IGetText(texturl,_field,"line"));
	}

	void LINEFriends()
	{
		string url = "http://friends.example/line";
		Application.OpenURL(url);
	}

	void FaceBook()
	{
		if(!string.IsNullOrEmpty(URL.FaceBook))
		{
			Application.OpenURL(URL.FaceBook);
		}
	}

	void SuccessFull(string download_text)
	{
		string url = string.Empty;
		// Any other type leaves url empty, and that empty string is still passed to OpenURL.
		if(type==SNSType.Twitter)
		{
			url=string.Format(URL.Twitter,WWW.EscapeURL(download_text));
		}else if(type==SNSType.LINE){
			url=string.Format(URL.LINE,WWW.EscapeURL(download_text));
		}
		Application.OpenURL(url);
	}

	void Share()
	{
		StartCoroutine(IShareText());
	}

	IEnumerator IShareText() {
		WWWForm form = new WWWForm();
		// Unlike IGetText, no "type" field is sent.
		form.AddField("com",field);
		string texturl = PublicMethod.StringBuild(ServerExamination.BaseURL, "share/str.php");

		using (WWW www = new WWW(texturl,form)) {
	
			yield return www;
			
			try{
				if (www.isDone && string.IsNullOrEmpty(www.error)) {
					
					Debug.Log("www.text----------->"+www.text);
				} else {
					Debug.Log(www.error);
					yield break;
				}	
			}catch(System.Exception e){
				
				Debug.LogException(e);
				yield break;
			}
		}
	}
}
