/*
 * Slides a map panel between two fixed local positions with a TweenPosition, using the arrow
 * sprite's flip state as the record of whether the map is open. MapChange reads that flip and
 * starts MapSlide, which animates the panel and briefly disables the map button. MapToggle sets
 * the same state instantly without playing the tween.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// MAP設定
/// </summary>

public class UI_Map : MonoBehaviour {

	public GameObject obj;
	public GameObject map_base;
	public GameObject btn_map;
	public UISprite btn_arrow;
	public GameObject[] move_btns;
	
	/// <summary>
	/// x -416 is the open position and x -6 is the closed one.
	/// </summary>
	private Vector3 show_pos = new Vector3(-416f,0f,0f);
	private Vector3 hide_pos = new Vector3(-6f,0f,0f);
	
	//UI切り替え
	public void MapChange(){
		//音楽
        AudioController.Play("comm_paper");

		// Flip.Nothing means the map is closed, so it slides open; any other flip slides it
		// closed.
		if(btn_arrow.flip==UIBasicSprite.Flip.Nothing){
			StartCoroutine(MapSlide(true));
		}else{
			StartCoroutine(MapSlide(false));
		}
		
	}
	
	public void MapToggle(bool show = false){
		TweenPosition tw_View = obj.GetComponent<TweenPosition>();
		btn_map.GetComponent<Collider2D>().enabled=false;

		if (!show) {
			btn_arrow.flip = UIBasicSprite.Flip.Nothing;
			map_base.SetActive(false);
			tw_View.from 	= show_pos;
			tw_View.to 		= hide_pos;
			tw_View.ResetToBeginning();
			// ResetToBeginning puts the tween at from, so the position is set directly afterwards
			// to land on the target without animating.
			obj.transform.localPosition = hide_pos;
		} else {
			btn_arrow.flip = UIBasicSprite.Flip.Horizontally;
			map_base.SetActive(true);
			tw_View.from 	= hide_pos;
			tw_View.to 		= show_pos;
			tw_View.ResetToBeginning();
			obj.transform.localPosition = show_pos;
		}
	}
	
	public IEnumerator MapSlide(bool slide) {
		TweenPosition tw_View = obj.GetComponent<TweenPosition>();
		btn_map.GetComponent<Collider2D>().enabled=false;

		if (slide==true) {
			btn_arrow.flip = UIBasicSprite.Flip.Horizontally;
			map_base.SetActive(true);
			tw_View.from 	= hide_pos;
			tw_View.to 		= show_pos;
			tw_View.ResetToBeginning();
			tw_View.PlayForward();			
		} else {
			btn_arrow.flip = UIBasicSprite.Flip.Nothing;
			map_base.SetActive(false);
			tw_View.from 	= show_pos;
			tw_View.to 		= hide_pos;
			tw_View.ResetToBeginning();
			tw_View.PlayForward();
		}
		// The button collider stays off for a fixed 0.5 seconds, regardless of tw_View.duration.
		yield return new WaitForSeconds(0.5f);
		btn_map.GetComponent<Collider2D>().enabled=true;
	}

}
