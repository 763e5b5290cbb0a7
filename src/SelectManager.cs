/*
 * Runs the stage select screen: Start unlocks buttons from the saved clear keys, may show an
 * interstitial ad, then fades in. A tap on the home button or a stage button plays a sound, starts
 * a scene move with a fade, and locks every button so that a second tap cannot start another move.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelectManager : GameManager {

	public GameObject btn_home;
	public GameObject[] btn_select;
	public List<GameObject> stage_clear;

   	protected override IEnumerator Start() {
		int show_rate = PlayerPrefs.GetInt("stselect_showrate", 100);
		ui.InitUI();
		SelectInit();
		// Random.Range with ints excludes the upper bound, so it yields 1 to 99. A show_rate of
		// 100 always shows the ad, 30 shows it for 29 of the 99 values, and 1 or less never does.
		if (Random.Range(1, 100) < show_rate) {
			AdInterstitial.Instance.StageSelectAdShow();
		}
		yield return StartCoroutine(ui.fade.FadeOut(1.5f, 1f, 0));
	}

	protected override void StageUpdate(){
	}

	//------------------------------------------------------------
	//プレーヤーのカメラを通して3Dオブジェをクリックした際のギミック
	//------------------------------------------------------------
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null){
		string obj3dname = string.Empty;
		string obj2dname = string.Empty;
		if (obj3d != null){
			obj3dname = obj3d.name;
			if (obj3dname != null){
				if (obj3dname == string.Empty){
					return;
				}
			}
		}
		if (obj2d != null){
			obj2dname = obj2d.name;
			if (obj2dname != null){
				string gimmic_text = ui.text.text_gimmic;
				switch (obj2dname){
					default:
						break;
				}
			}
		}
	}

	//------------------------------------------------------------
	//画面横にボタンもそのギミックの際のイベント
	//------------------------------------------------------------
	public override void TapBtnAction (){
		string gimmic_text = ui.text.text_gimmic;
		switch (gimmic_text){
			default:
				break;
		}
	}

	//------------------------------------------------------------
	//右にスワイプした際のイベント
	//------------------------------------------------------------
	public override void BackBtnAction(){
	}

	//------------------------------------------------------------
	//スワイプやフリック終了後に動く処理
	//------------------------------------------------------------
	public override void LocationEvent(int screen_num){
		switch (screen_num) {
			default:
				break;
		}
	}

	//ボタン押されたときの処理
	public void BtnHome(){
		if (!btn.system_limiter){
			AudioController.Play("btn_tap");
			StartCoroutine(SceneMove("Title", ui.fade.FadeIn(2,0,1)));
            btn.system_limiter = true;
			btn_home.GetComponent<Collider2D>().enabled = false;
			// Eight select buttons are assumed, so btn_select needs at least eight entries.
			for (int i = 0; i < 8; i++){
				btn_select[i].GetComponent<Collider2D>().enabled = false;
			}
		}
	}
	public void BtnSelect(GameObject obj){
		if (!btn.system_limiter){
			AudioController.Play("btn_tap");
			string sele_num = string.Empty;
			// The object name picks the scene: "BtnSelect_03" loads "Stage03".
			sele_num = obj.name.Replace("BtnSelect_", string.Empty);
			StartCoroutine(SceneMove("Stage" + sele_num, ui.fade.FadeIn(2,0,1)));
            btn.system_limiter = true;
			btn_home.GetComponent<Collider2D>().enabled = false;
			for (int i = 0; i < 8; i++){
				btn_select[i].GetComponent<Collider2D>().enabled = false;
			}
		}
	}
	private void SelectInit(){
		// Stage one is always open. Each saved key such as "ClearStage3" marks that stage as
		// cleared and opens the next button, and the i < 7 check keeps the index inside eight
		// buttons.
		btn_select[0].SetActive(true);
		for ( int i = 0; i < 8; i++ ){
			if (PlayerPrefs.HasKey("ClearStage" + (i+1))){
				stage_clear[i].SetActive(true);
				if (i < 7){
					btn_select[i+1].SetActive(true);
				}
			}
		}
	}
}
