/*
 * Manages a menu panel: it sets a stage-number sprite, switches between the before_rect and
 * after_rect layouts together with their banner and buttons, and shows or hides the whole menu
 * object.
 */
using UnityEngine;

/// <summary>
/// PAUSE設定
/// </summary>

public class UI_Menu : MonoBehaviour {

	public GameObject obj;
	public GameObject close;
	public UISprite st_num_01;
	public UILabel title_label;
	public GameObject before_rect;//広告前
	public GameObject after_rect;//広告後
	public GameObject iap_banner;//IAP
	public GameObject and_btns;
	public GameObject ios_btns;

	public void Init(){
		// Uses the same last-digit rule, so stage 7 and stage 17 both show stage_num_07.
		int scene = GameEngine.stage_num%10;
		
		st_num_01.spriteName = "stage_num_0"+scene;
	}
	
	/// <summary>
	/// IAPのUI表示切り替え
	/// </summary>
	public void IAPShow() {
		before_rect.SetActive(true);
		after_rect.SetActive (false);
		iap_banner.SetActive(true);
		and_btns.SetActive(true);
		ios_btns.SetActive(false);
	}
	
	public void IAPHide() {
		before_rect.SetActive(false);
		after_rect.SetActive (true);
		iap_banner.SetActive(false);
		and_btns.SetActive(false);
		ios_btns.SetActive(false);
	}
	

	
	/// <summary>
	/// Only obj's active state changes; the layout set by IAPShow or IAPHide is kept.
	/// </summary>
	public void MenuChange(bool enable) {
		obj.SetActive(enable);
	}

}
