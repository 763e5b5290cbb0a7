/*
 * Places and hides characters in a left, right or center slot by re-anchoring each character's
 * UI2DSprite, using a serialized list of Character entries looked up by their SelectCharacter tag.
 * CharacterShow takes the first entry with the given tag, sets its anchors and activates it,
 * records the slot in now_position, and resets sprite tints through CharacterSpot. CharacterHide
 * later reads that recorded now_position to deactivate characters slot by slot, so the methods
 * share state only through the list entries. CharacterName is a plain lookup over the same list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Character : MonoBehaviour {

	public UI2DSprite chara_left;
	public UI2DSprite chara_right;
	public UI2DSprite chara_center;
	public GameObject chara_coins_body;
	public UILabel name_labels;
	
	public List<Character> setting;

	/// <summary>
	/// situation is a string code: "None" only resets tints, "TextOnly" changes nothing, and
	/// "Left", "Right" or "Center" place the character. Each handled case breaks out of the loop,
	/// so later entries with the same tag are not used.
	/// </summary>
	public void CharacterShow(SelectCharacter tag_name, string situation){
		for(int i=0; i < setting.Count; i++){
			if(setting[i].tag == tag_name){
				if(situation == "None"){
					CharacterSpot();//全員をわかす
					break;
				}

				if(situation == "TextOnly"){
					break;
				}
				
				// A slot is filled only while its reference sprite, chara_left here, has its
				// component disabled; otherwise this entry is skipped and the loop moves on.
				// Anchors hug the target's left edge, so a width of 200 gives a span from 0 to
				// 200.
				if(situation=="Left" && !chara_left.enabled){
					int width = (int)setting[i].sprite2d.localSize.x;
					setting[i].sprite2d.leftAnchor.relative = 0f;//左は0基準
					setting[i].sprite2d.rightAnchor.relative = 0f;
					setting[i].sprite2d.leftAnchor.absolute = 0;
					setting[i].sprite2d.rightAnchor.absolute = width;
					setting[i].sprite2d.gameObject.SetActive(true);

					//小銭なら親を表示
					if(setting[i].name.Contains("小銭")){setting[i].sprite2d.transform.parent.gameObject.SetActive(true);}
					
					// These lowercase slot strings must match the ones CharacterHide compares
					// against.
					setting[i].now_position = "left";
					CharacterSpot(setting[i].sprite2d);
					// A child named Face, when present, is passed the tag's enum name through its
					// NGUISpriteController.
					Transform tra_face = setting[i].sprite2d.transform.Find("Face");
					if(tra_face != null){tra_face.GetComponent<NGUISpriteController>().Change(tag_name.ToString());}
					break;
				}else if(situation=="Right" && !chara_right.enabled){
					int width = (int)setting[i].sprite2d.localSize.x;
					Debug.Log(width);
					// Right anchors measure from the target's right edge, so a width of 200 gives
					// a span from -200 to 0.
					setting[i].sprite2d.leftAnchor.relative = 1f;//右は１基準
					setting[i].sprite2d.rightAnchor.relative = 1f;
					setting[i].sprite2d.leftAnchor.absolute = -1*width;
					setting[i].sprite2d.rightAnchor.absolute = 0;
					setting[i].sprite2d.gameObject.SetActive(true);

					//小銭なら親を表示
					if(setting[i].name.Contains("小銭")){setting[i].sprite2d.transform.parent.gameObject.SetActive(true);}

					setting[i].now_position = "right";
					CharacterSpot(setting[i].sprite2d);
					Transform tra_face = setting[i].sprite2d.transform.Find("Face");
					if(tra_face != null){tra_face.GetComponent<NGUISpriteController>().Change(tag_name.ToString());}
					break;
				}else if(situation=="Center" && !chara_center.enabled){
					int width = (int)setting[i].sprite2d.localSize.x;
					// Center anchors are offset by half the width on each side; because of integer
					// division, a width of 201 gives a span from -100 to 100.
					setting[i].sprite2d.leftAnchor.relative = 0.5f;//左右0.5基準
					setting[i].sprite2d.rightAnchor.relative = 0.5f;
					setting[i].sprite2d.leftAnchor.absolute = -1*(width/2);
					setting[i].sprite2d.rightAnchor.absolute = (width/2);
					setting[i].sprite2d.gameObject.SetActive(true);

					//小銭なら親を表示
					if(setting[i].name.Contains("小銭")){setting[i].sprite2d.transform.parent.gameObject.SetActive(true);}

					setting[i].now_position = "center";
					CharacterSpot(setting[i].sprite2d);
					Transform tra_face = setting[i].sprite2d.transform.Find("Face");
					Debug.Log(tag_name.ToString());
					if(tra_face != null){tra_face.GetComponent<NGUISpriteController>().Change(tag_name.ToString());}
					break;
				}
			}
		}
	}

	/// <summary>
	/// tag_name is "all" or a slot name, and each block deactivates every entry whose recorded
	/// now_position matches. now_position is not cleared here, so a hidden character still counts
	/// for its last slot until CharacterShow places it elsewhere.
	/// </summary>
	public void CharacterHide(string tag_name){
		if(tag_name=="all" || tag_name=="left"){
			for(int i=0; i<setting.Count; i++){
				if(setting[i].now_position =="left"){
					setting[i].sprite2d.gameObject.SetActive(false);
				}
			}
		}

		if(tag_name=="all" || tag_name=="right"){
			for(int i=0; i<setting.Count; i++){
				if(setting[i].now_position =="right"){
					setting[i].sprite2d.gameObject.SetActive(false);
				}
			}
		}	
		
		if(tag_name=="all" || tag_name=="center"){
			for(int i=0; i<setting.Count; i++){
				if(setting[i].now_position =="center"){
					setting[i].sprite2d.gameObject.SetActive(false);
				}
			}
		}				
	}
	
	/// <summary>
	/// Sets every non-null sprite in the list, plus chara_sprt when it is given, to opaque white.
	/// </summary>
	public void CharacterSpot(UI2DSprite chara_sprt = null){
		for(int i=0; i<setting.Count; i++){
			if(setting[i].sprite2d!=null){
				setting[i].sprite2d.color = new Color(1f,1f,1f,1f);
			}
		}
		
        if(chara_sprt != null){
			chara_sprt.color = new Color(1f,1f,1f,1f);
        }
	}
	
/// <summary>
/// Returns the name of the first entry with a matching tag, or string.Empty if no entry matches.
/// </summary>
public string CharacterName(SelectCharacter tag_name){
		for(int i=0; i < setting.Count; i++){
			if(setting[i].tag == tag_name){
				return setting[i].name;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Serializable so the list can be filled in the Inspector; sprite2d is the sprite
	/// CharacterShow anchors, and now_position is the slot string it last wrote.
	/// </summary>
	[System.Serializable]
	public class Character{
		public string name;
		public string now_position;
		public UI2DSprite sprite2d;
		public SelectCharacter tag;
	}
}
