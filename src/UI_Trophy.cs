/*
 * Shows unlocked trophies. TrophyGet marks one and saves "get" under the PlayerPrefs key "Trophy_"
 * plus its index, and Start restores every saved one the same way.
 */
using UnityEngine;

public class UI_Trophy : MonoBehaviour {

	public GameObject obj;
	public GameObject[] trophy;
	public Parameter[] param;
	
	[System.Serializable]
	public struct Parameter {
		public string title;
		public string description;
	}

	void Start () {
		TrophyLoad();
	}
	
	/// <summary>
	/// num indexes both trophy and param, and each trophy needs children named Trophy_Mark and
	/// Trophy_Title.
	/// </summary>
	public void TrophyGet( int num ) {
		GameObject mark = trophy[num].transform.Find( "Trophy_Mark" ).gameObject;
		GameObject title = trophy[num].transform.Find( "Trophy_Title" ).gameObject;

		mark.GetComponent<UISprite>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		title.GetComponent<UILabel>().text = param[num].title;

		PlayerPrefs.SetString ( "Trophy_" + num, "get" );
	}
   
	public void TrophyChange( bool enable ){
		obj.SetActive( enable );
	}

    private void TrophyLoad(){
        for ( int i = 0; i < trophy.Length; i++ ) {
			// Unsaved keys read as "non", so only earlier TrophyGet calls unlock a trophy here.
			if ( PlayerPrefs.GetString ( "Trophy_" + i, "non") == "get" ) {
				GameObject mark = trophy[i].transform.Find( "Trophy_Mark" ).gameObject;
				GameObject title = trophy[i].transform.Find( "Trophy_Title" ).gameObject;

				mark.GetComponent<UISprite>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
				title.GetComponent<UILabel>().text = param[i].title;
			}
        }
    }
}
